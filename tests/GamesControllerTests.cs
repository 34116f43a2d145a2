/*
 * Covers the game-list controller c from end to end: the player header filled on open and the
 * carousel of game tiles. It also covers joining a zone by tapping a tile or accepting an
 * invitation, the reactions to messages the scene's server pushes, the phone and news panels, the
 * open timeout and quitting. Open builds the screen after an optional setup action that seeds
 * PlayerPrefs, GameUserData or server answers, so that seed is in place before the controller
 * sends its first requests. Server.Received lists the command names the client sent, in order.
 * Push queues a server message, and GameListScene.Frames runs frames so that queued events and
 * animations take effect before the assertions.
 */
using System.Collections.Generic;
using Scripts.Network;
using Syrevia.Game;
using UnityEngine;
using UnityEngine.UI;
using Utility;
using Xunit;

public class GamesControllerTests : SceneTest
{
    /// <summary>
    /// Lists the tiles in gameObj order as name@x, for example TaiXiu@220, so both the order and
    /// the horizontal placement are checked at once.
    /// </summary>
    List<string> Tiles()
    {
        return c.gameObj.ConvertAll(tile => tile.name + "@" + tile.transform.localPosition.x);
    }

    /// <summary>
    /// Tile objects are named after their zones. A name that is not in gameObj makes Find return
    /// null, and the tap then throws.
    /// </summary>
    void Tap(string zone)
    {
        c.gameObj.Find(tile => tile.name == zone).GetComponent<Button>().onClick.Invoke();
    }

    [Fact]
    public void OpenShowsThePlayerAndAsksForGamesMailAndNewsOnce()
    {
        Open();
        Assert.Equal("Hiệp Sĩ", c.txtPlayerName.text);
        Assert.Equal("VIP Vàng", c.txtVipName.text);
        // Five star images are filled left to right: full ones, then one partial, then empty ones.
        // The comparison uses three decimals because 0.4f is not exact.
        float[] stars = { 1, 1, 1, 0.4f, 0 };
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(stars[i], c.StarHolder.transform.GetChild(i).GetChild(0).GetComponent<Image>().fillAmount, 3);
        }
        // Cash is shown with comma thousands separators, so 1234567 reads 1,234,567.
        Assert.Equal("1,234,567", c.btnNapTienK.GetComponentInChildren<Text>().text);
        Assert.Equal("5,000", c.btnNapTienS.GetComponentInChildren<Text>().text);
        Assert.Equal("number_person", c.avatarPlayer.sprite.name);
        Assert.Equal("3", c.txtEmailUnread.text);
        Assert.True(c.imgEmailUnread.gameObject.activeSelf);
        Assert.Equal("Khuyến mãi", c.txtThongBaoTitle.text);
        Assert.True(scene.MiniGameLauncher.activeSelf);
        Assert.False(scene.FreeCash.panelLoginDaily.activeSelf);
        Assert.False(c.btnDoiThuong.gameObject.activeSelf);
        Assert.True(c.imgKing7Online.gameObject.activeSelf);
        // Assert.Equal on the whole list means opening sends exactly these three requests, in this
        // order, and nothing more.
        Assert.Equal(new[] { "GET_GAME_TYPES", "GET_EMAIL_LIST", "GET_THONG_BAO" }, scene.Server.Received);

        // Leaving for the profile scene and building the game list again must not ask for the news
        // a second time. The request is remembered across the rebuild, not per scene object.
        c.profile_Click();
        scene.Build();
        GameListScene.Frames(5);
        Assert.Single(scene.Server.Received.FindAll(cmd => cmd == "GET_THONG_BAO"));
    }

    [Fact]
    public void OpenBeforeAppReviewShowsBonusHidesFreeCashMailAndNewsAndShowsDoiThuong()
    {
        Open(() =>
        {
            // Before the app review is finished, the daily-bonus panel appears, free cash, mail
            // and the news panel are hidden, and the exchange button shows because a URL is
            // stored.
            PlayerPrefs.SetInt("appReviewFinished", 0);
            PlayerPrefs.SetInt("hasBonusLogin", 1);
            PlayerPrefs.SetString("webDoiThuongUrl", "http://doithuong.example/");
        });
        Assert.True(scene.FreeCash.panelLoginDaily.activeSelf);
        Assert.False(c.btnFreeSiling.gameObject.activeSelf);
        Assert.False(c.btnEmail.gameObject.activeSelf);
        RectTransform ticker = c.TextRunNotification.GetComponent<RectTransform>();
        // With those buttons hidden the ticker is laid out at width 620 and x = 440 - 120 = 320.
        Assert.Equal(620, ticker.sizeDelta.x);
        Assert.Equal(440 - 120, ticker.position.x);
        Assert.False(c.panelThongBao.activeSelf);
        Assert.True(c.btnDoiThuong.gameObject.activeSelf);
        Assert.False(c.imgKing7Online.gameObject.activeSelf);
    }

    [Fact]
    public void OpenWithoutConnectionLoadsLogin()
    {
        // Disconnecting in the setup means the controller starts without a connection and goes
        // straight to Login.
        Open(() => ConnectionManager.Connection.Disconnect());
        Assert.Equal("Login", ActiveScene);
    }

    [Fact]
    public void CarouselStartsFromLastZoneAroundTheCentreAndRecyclesOnScroll()
    {
        Open();
        // Five tiles sit 220 apart around the centre. Tile i goes to 220·i while that stays at or
        // below 440; otherwise it wraps to 220·(i − 5), giving 0, 220, 440, −440, −220.
        Assert.Equal(new[] { "Syrevia_Phom@0", "TaiXiu@220", "Syrevia_MauBinh@440", "Syrevia_XiTo@-440", "Syrevia_TienLen@-220" }, Tiles());
        // With five games the scroll is unrestricted so the ring can wrap. With three (below) it
        // is clamped.
        Assert.Equal(ScrollRect.MovementType.Unrestricted, c.m_ScrollRect.movementType);
        Assert.Equal("phom_active", c.gameObj[0].GetComponent<GameEntity>().imgIcon.sprite.name);
        // The centred tile shows its _active icon and is scaled to 1.2.
        Assert.Equal(1.2f, c.gameObj[0].transform.localScale.x, 3);

        // Moving the panel by 240 sends XiTo from the left end to the right end: −440 + 5·220 =
        // 660. The highlight also moves from Phom, whose icon loses _active, to TaiXiu.
        c.panel.anchoredPosition = new Vector2(240, 1000);
        c.ScrollGameListChange();
        Assert.Equal("Syrevia_XiTo@660", Tiles()[3]);
        Assert.Equal("phom", c.gameObj[0].GetComponent<GameEntity>().imgIcon.sprite.name);
        Assert.Equal("taixiu_active", c.gameObj[1].GetComponent<GameEntity>().imgIcon.sprite.name);
    }

    [Fact]
    public void ThreeGamesClampTheScroll()
    {
        // Three games with empty server lists still build tiles, laid out at 0, 220 and −220.
        Open(() => scene.Server.Answers["GET_GAME_TYPES"] = Pms("status", true, "gameTypeID", new[] { "A", "B", "C" },
            "gameTypeName", new[] { "A", "B", "C" }, "gameTypeIcon", new[] { "phom", "xito", "taixiu" },
            "gameServerId", new string[0], "gameHost", new string[0], "gamePort", new int[0]));
        Assert.Equal(new[] { "A@0", "B@220", "C@-220" }, Tiles());
        Assert.Equal(ScrollRect.MovementType.Clamped, c.m_ScrollRect.movementType);
    }

    [Fact]
    public void FailedGameListShowsItsMessage()
    {
        // A failed game list shows the server's own message in an OK-only dialog, with Cancel
        // hidden.
        Open(() => scene.Server.Answers["GET_GAME_TYPES"] = Pms("status", false, "message", "Hệ thống bận"));
        Assert.Equal("Hệ thống bận", ModalMessage);
        Assert.False(scene.Modal.btnCancel.gameObject.activeSelf);
    }

    [Fact]
    public void TappingATileSwitchesZoneLogsInAndLoadsTheLobby()
    {
        Open();
        // A tap shows the waiting indicator and disables only the tapped tile (index 2, MauBinh,
        // from the layout above) while the zone is entered.
        Assert.False(scene.WaitingIndicator.activeSelf);
        Tap("Syrevia_MauBinh");
        Assert.True(scene.WaitingIndicator.activeSelf);
        Assert.False(c.gameObj[2].GetComponent<Button>().interactable);
        Assert.True(c.gameObj[0].GetComponent<Button>().interactable);
        // Five frames give the zone switch and login time to finish before the lobby scene is
        // checked.
        GameListScene.Frames(5);
        Assert.Equal("Syrevia Lobby", ActiveScene);
        Assert.Equal("Syrevia_MauBinh", ConnectionManager.Connection.CurrentZone);
        // The stored port is the default TCP port plus 3 for this zone, and the zone is saved as
        // the last one joined.
        Assert.Equal(Config.SFS_DEFAULT_TCP_PORT + 3, GameUserData.getSfsPort());
        Assert.Equal("Syrevia_MauBinh", GameUserData.getLastJoinZone());
        Assert.Contains("GET_USER_INFO", scene.Server.Received);
    }

    [Theory]
    [InlineData("no server")]
    [InlineData("wrong password")]
    public void FailedConnectionOrLoginShowsTheErrorAndGoesBackToLogin(string fault)
    {
        Open(() =>
        {
            // Lieng is added on port 9999, where nothing answers, so connecting fails. The
            // wrong-password case instead taps the working MauBinh zone with a bad stored
            // password.
            scene.Server.AddGame("Syrevia_Lieng", "Liêng", "xito", "sv3", Config.SFS_DEFAULT_HOST, 9999);
            if (fault == "wrong password")
            {
                PlayerPrefs.SetString("password", "sai");
            }
        });
        Tap(fault == "wrong password" ? "Syrevia_MauBinh" : "Syrevia_Lieng");
        GameListScene.Frames(5);
        // Both failures give the same message and keep the game list until OK is pressed; only
        // then is Login loaded.
        Assert.Equal("Có lỗi trong quá trình chơi game. Bạn vui lòng tải lại.", ModalMessage);
        Assert.Equal("Syrevia GameList", ActiveScene);
        scene.Modal.btnOk.onClick.Invoke();
        Assert.Equal("Login", ActiveScene);
    }

    [Fact]
    public void TaiXiuAsksTheServerThenJoinsItsRoom()
    {
        Open();
        Tap(Config.SFS_ZONE_TAI_XIU);
        // Tài xỉu is checked with the server first, so CHECK_JOIN_TAI_XIU is the last command sent
        // right after the tap.
        Assert.Equal("CHECK_JOIN_TAI_XIU", scene.Server.Received[^1]);
        GameListScene.Frames(5);
        Assert.Equal(Config.SFS_ZONE_TAI_XIU, ActiveScene);
        Assert.Contains("USER_JOIN_ROOM", scene.Server.Received);
    }

    [Fact]
    public void RefusedTaiXiuEnablesTheTilesAndShowsWhy()
    {
        Open(() => scene.Server.Answers["CHECK_JOIN_TAI_XIU"] = Pms("status", false, "message", "Chưa đủ cấp"));
        Tap(Config.SFS_ZONE_TAI_XIU);
        GameListScene.Frames(2);
        // A refusal re-enables every tile, not just the tapped one, and shows the server's reason
        // without leaving the screen.
        Assert.True(c.gameObj.TrueForAll(tile => tile.GetComponent<Button>().interactable));
        Assert.Equal("Chưa đủ cấp", ModalMessage);
        Assert.Equal("Syrevia GameList", ActiveScene);
    }

    [Fact]
    public void InvitationInThisZoneJoinsTheRoomAtOnce()
    {
        Open();
        // An invitation to the current zone opens a confirm dialog whose OK button is relabelled.
        // Accepting joins the room and loads the scene named after the zone, with no login step.
        scene.Server.Push("FRIEND_REQUEST_INVITE_GAME", Pms("status", true, "msg", "Vào chơi không?", "zone_name", Config.SFS_DEFAULT_ZONE, "roomID", 7));
        GameListScene.Frames(1);
        Assert.Equal("Vào chơi không?", ModalMessage);
        Assert.Equal("Ừ thì vào", scene.Modal.btnOk.GetComponentInChildren<Text>().text);
        scene.Modal.btnOk.onClick.Invoke();
        GameListScene.Frames(2);
        Assert.Equal(Config.SFS_DEFAULT_ZONE, ActiveScene);
    }

    [Fact]
    public void InvitationToAnotherZoneSwitchesAndLogsInFirst()
    {
        Open(() =>
        {
            PlayerPrefs.SetString("loginType", "facebook");
            PlayerPrefs.SetString("socialID", "fb-1001");
        });
        // The invitation names another zone and its port (default + 1). Accepting first switches
        // zone and logs in again, which takes more frames than joining in place.
        scene.Server.Invite(Pms("msg", "Mời vào Phỏm", "zone_name", "Syrevia_Phom", "port", Config.SFS_DEFAULT_TCP_PORT + 1, "roomID", 3));
        GameListScene.Frames(1);
        scene.Modal.btnOk.onClick.Invoke();
        GameListScene.Frames(6);
        Assert.Equal("Syrevia_Phom", ActiveScene);
        Assert.Equal("Syrevia_Phom", ConnectionManager.Connection.CurrentZone);
        // The new login must carry the social ID stored for a social login type, taken from the
        // last login the server saw.
        Assert.Equal("fb-1001", scene.Server.Logins[scene.Server.Logins.Count - 1].Parameters.GetUtfString("socialID"));
    }

    [Fact]
    public void DeclinedOrBlockedInvitationJoinsNothing()
    {
        Open();
        // After the first invitation is declined, invites are blocked. Neither a pushed invitation
        // nor an Invite call may then open a dialog.
        scene.Server.Invite(Pms("msg", "Mời", "zone_name", Config.SFS_DEFAULT_ZONE, "roomID", 3));
        GameListScene.Frames(1);
        scene.Modal.btnCancel.onClick.Invoke();
        GameUserData.SetBlockInvite();
        scene.Server.Push("FRIEND_REQUEST_INVITE_GAME", Pms("status", true, "msg", "Mời lại", "zone_name", Config.SFS_DEFAULT_ZONE, "roomID", 3));
        scene.Server.Invite(Pms("msg", "Mời lại", "zone_name", Config.SFS_DEFAULT_ZONE, "roomID", 3));
        GameListScene.Frames(3);
        Assert.Null(ModalMessage);
        // Declined and blocked invitations leave nothing pending, so a normal tile tap still
        // reaches the lobby.
        Tap("Syrevia_MauBinh");
        GameListScene.Frames(5);
        Assert.Equal("Syrevia Lobby", ActiveScene);
    }

    [Fact]
    public void ServerMessagesUpdateTickerCashMailAndMessages()
    {
        Open();
        RectTransform tickerText = c.TextRunNotification.txtContent.GetComponent<RectTransform>();
        // The ticker text starts at x −10 and is moved each frame, reaching 400 after 196 frames.
        Assert.Equal(-10, tickerText.anchoredPosition.x);
        GameListScene.Frames(196);
        Assert.Equal(400, tickerText.anchoredPosition.x);
        scene.Server.Push("SYREVIA_NOTIFICATION", Pms("status", true, "message", "Sự kiện mới"));
        // The new cash comes from the server-side user variable, not the pushed message, which
        // only carries the text shown in the dialog.
        scene.Server.UserVariables[GameListScene.UserName]["UserCash"] = 2000000.0;
        scene.Server.Push("PLAYER_CHANGE_CASH", Pms("status", true, "userMessageAffect", "Bạn được cộng tiền"));
        scene.Server.Push("GET_COUNT_EMAIL_UNREAD", Pms("status", true, "countEmailUnread", 0));
        GameListScene.Frames(2);
        // A notification is added to the end of the ticker text, after the welcome text, instead
        // of replacing it.
        Assert.Matches("^Chào mừng.*Sự kiện mới$", c.TextRunNotification.txtContent.text);
        Assert.Equal("2,000,000", c.btnNapTienK.GetComponentInChildren<Text>().text);
        Assert.Equal("Bạn được cộng tiền", ModalMessage);
        Assert.False(c.imgEmailUnread.gameObject.activeSelf);

        // The S balance is likewise read from a user variable, and here it is refreshed when a
        // promotion message arrives.
        scene.Server.UserVariables[GameListScene.UserName]["UserCash_S"] = 7000.0;
        scene.Server.Push("GET_PROMOTION", Pms("status", true, "message", "Khuyến mãi 10%"));
        GameListScene.Frames(1);
        Assert.Equal("7,000", c.btnNapTienS.GetComponentInChildren<Text>().text);
        Assert.Equal("Khuyến mãi 10%", ModalMessage);

        scene.Server.Push("SYREVIA_MESSAGE", Pms("status", true, "title", "Hệ thống", "message", "Bảo trì"));
        GameListScene.Frames(1);
        Assert.Equal("Hệ thống", scene.Modal.txtTitle.text);
        Assert.Equal("Bảo trì", ModalMessage);
    }

    [Fact]
    public void FriendRequestsDriveTheBadge()
    {
        Open();
        Assert.False(c.imgFriendRequests.gameObject.activeSelf);
        // A pending friend request raises the badge. A later state change for the same user ID
        // updates that request's entry in the accept-await list.
        scene.Server.Push("FRIEND_REQUEST_NOTIFY", Pms("status", true, "userId", "77", "username", "ban", "displayName", "Bạn", "star", 2f, "state", UserFriends.USER_STATE_OFFLINE));
        scene.Server.Push("PLAYER_CHANGE_STATE", Pms("status", true, "userId", "77", "state", UserFriends.USER_STATE_ONLINE));
        GameListScene.Frames(1);
        Assert.True(c.imgFriendRequests.gameObject.activeSelf);
        Assert.Equal("1", c.txtFriendRequests.text);
        Assert.Equal(UserFriends.USER_STATE_ONLINE, UserFriends.GetFriendsByRelationType(UserFriends.RELATION_TYPE_ACCEPT_AWAIT)[0].state);

        // Action 1 on the relationship removes the request, and the count drops back so the badge
        // hides.
        scene.Server.Push("USER_RELATIONSHIP_UPDATE", Pms("status", true, "userId", "77", "action", 1));
        GameListScene.Frames(1);
        Assert.False(c.imgFriendRequests.gameObject.activeSelf);
    }

    [Fact]
    public void PhonePromptRefusesBadNumbersAndSendsAGoodOne()
    {
        // A new member sees the phone prompt on open, and the new-member flag is cleared as soon
        // as it is shown.
        Open(() => GameUserData.SetIsNewMember(true));
        Assert.True(c.panelDialogPhone.activeSelf);
        Assert.False(GameUserData.IsNewMember());
        // A blank number (only a space) is refused as missing, and "09 12" as wrongly formed. Only
        // the ten-digit number is sent, as UPDATE_USER_INFO.
        c.txtPhone.text = " ";
        c.SubmitPhone();
        Assert.Equal("Chưa nhập số điện thoại", ModalMessage);
        c.txtPhone.text = "09 12";
        c.SubmitPhone();
        Assert.Equal("Số điện thoại không đúng định dạng", ModalMessage);
        c.txtPhone.text = "0912345678";
        c.SubmitPhone();
        GameListScene.Frames(30);
        Assert.Equal("UPDATE_USER_INFO", scene.Server.Received[^1]);
        Assert.Equal("Cập nhật số điện thoại thành công", ModalMessage);
        Assert.False(c.panelDialogPhone.activeSelf);
    }

    [Fact]
    public void PhonePromptClosesOnATapOutsideOnly()
    {
        Open(() => GameUserData.SetIsNewMember(true));
        // 540,960 is inside the phone panel, so this HideDialogPhone leaves it open; 100,100 is
        // outside and closes it within 30 frames.
        Input.mousePosition = new Vector3(540, 960);
        c.HideDialogPhone();
        GameListScene.Frames(30);
        Assert.True(c.panelDialogPhone.activeSelf);
        Input.mousePosition = new Vector3(100, 100);
        c.HideDialogPhone();
        GameListScene.Frames(30);
        Assert.False(c.panelDialogPhone.activeSelf);
    }

    [Fact]
    public void NewsShowOneAtATimeAndStayHiddenWhenAsked()
    {
        Open();
        // With "hide" ticked, closing marks news 1 as hidden and the panel moves on to the next
        // item, Bảo trì.
        c.tlHideThongBao.isOn = true;
        c.HideThongBaoPanel();
        GameListScene.Frames(30);
        Assert.True(GameUserData.IsHideNew(1));
        Assert.Equal("Bảo trì", c.txtThongBaoTitle.text);
        // A later push of lower priority (2) does not replace the news already on screen.
        scene.Server.Push("GET_THONG_BAO", Pms("status", true, "newsPriority", 2, "arrNewsId", new[] { 3 }, "arrNewsTitle", new[] { "Bảng tin" },
            "arrNewsDes", new[] { "" }, "arrNewsDate", new[] { "" }));
        GameListScene.Frames(1);
        Assert.Equal("Bảo trì", c.txtThongBaoTitle.text);
        c.CloseThongBaoPanel();
        GameListScene.Frames(30);
        Assert.False(c.panelThongBao.activeSelf);

        // In a fresh priority-1 list, news 1 is skipped because it was hidden, so news 2 is shown.
        scene.Server.Push("GET_THONG_BAO", Pms("status", true, "newsPriority", 1, "arrNewsId", new[] { 1, 2 }, "arrNewsTitle", new[] { "Khuyến mãi", "Bảo trì" },
            "arrNewsDes", new[] { "", "" }, "arrNewsDate", new[] { "", "" }));
        GameListScene.Frames(1);
        Assert.Equal("Bảo trì", c.txtThongBaoTitle.text);
    }

    [Fact]
    public void NoGameListIn30SecondsShowsTheErrorAndGoesToLogin()
    {
        Open(() => scene.Server.Answers["GET_GAME_TYPES"] = null);
        // Each frame here steps one second. At 29 seconds no error is shown yet; by 32 seconds the
        // timeout message appears, and OK leads to Login.
        GameListScene.Frames(29, 1f);
        Assert.Null(ModalMessage);
        GameListScene.Frames(3, 1f);
        Assert.Equal("Không thể kết nối tới server. Bạn vui lòng kiểm tra lại thiết bị.", ModalMessage);
        scene.Modal.btnOk.onClick.Invoke();
        Assert.Equal("Login", ActiveScene);
    }

    [Fact]
    public void LostConnectionGoesToLoginUnlessAGameIsBeingEntered()
    {
        Open();
        // While a zone is being entered, losing the connection keeps the game list. On a screen
        // opened afresh the same loss goes to Login.
        Tap("Syrevia_MauBinh");
        scene.Server.Stop();
        GameListScene.Frames(2);
        Assert.Equal("Syrevia GameList", ActiveScene);

        Open();
        scene.Server.Stop();
        GameListScene.Frames(1);
        Assert.Equal("Login", ActiveScene);
    }

    [Fact]
    public void HeaderButtonsOpenTheirDialogs()
    {
        Open(() => PlayerPrefs.SetString("webDoiThuongUrl", "http://doithuong.example/"));
        // Every header button opens its own dialog, and all of them stay active together.
        c.btnFriends_Click();
        c.btnLeaderBoard_Click();
        c.btnFreeSiling.onClick.Invoke();
        c.btnSetting_Click();
        c.btnMenu_Click();
        Assert.True(scene.Dialogs["FriendsDialog"].dialogObject.activeSelf);
        Assert.True(scene.Dialogs["XepHangDialog"].dialogObject.activeSelf);
        Assert.True(scene.FreeCash.panelFreeSiling.activeSelf);
        Assert.True(scene.Setting.settingDialogObject.activeSelf);
        Assert.True(scene.Menu.dialogObject.activeSelf);
        // The top-up dialog is shared; its title tells which balance the button opened it for.
        c.btnNapTienS.onClick.Invoke();
        Assert.Equal("KMS", ((King7NapTien)scene.Dialogs["NapTienDialog"]).txtTitle.text);
        c.btnNapTienK.onClick.Invoke();
        Assert.Equal("KMK", ((King7NapTien)scene.Dialogs["NapTienDialog"]).txtTitle.text);
        c.btnDoiThuong.onClick.Invoke();
        Assert.Equal("http://doithuong.example/", Application.lastOpenedURL);

        King7HopThu inbox = (King7HopThu)scene.Dialogs["InboxDialog"];
        c.btnEmail.onClick.Invoke();
        Assert.Equal("3", inbox.txtUnread.text);
        // The badge follows the server's unread count, read again after the inbox closes: with 0
        // it is hidden.
        scene.Server.UnreadMail = 0;
        inbox.Close();
        GameListScene.Frames(1);
        Assert.False(c.imgEmailUnread.gameObject.activeSelf);

        c.profile_Click();
        Assert.Equal("Syrevia ThongTin", ActiveScene);
    }

    [Fact]
    public void QuitAsksThenLogsOutOrStays()
    {
        // Cancel keeps the session and closes the dialog. Confirming logs out, loads Login and
        // turns auto-login off, stored as 0.
        Open(() => GameUserData.setIsAutoLogin(true));
        c.QuitGame();
        scene.Modal.btnCancel.onClick.Invoke();
        Assert.Null(ModalMessage);
        Assert.Equal("Syrevia GameList", ActiveScene);
        Assert.True(ConnectionManager.IsInitialized);
        c.QuitGame();
        Assert.Equal("Bạn có muốn thoát đăng nhập?", ModalMessage);
        scene.Modal.btnOk.onClick.Invoke();
        Assert.Equal("Login", ActiveScene);
        Assert.False(ConnectionManager.IsInitialized);
        Assert.Equal(0, PlayerPrefs.GetInt("isAutoLogin"));
    }
}
