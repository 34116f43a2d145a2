// The start's scene: what the Login scene leaves behind (the game server stand-in, a logged-in
// client, the stored login values) and the game-list scene's objects with their fields and tags, as
// Unity and the scene file would set them up. The tests build the same scene through this class.
using System;
using System.Collections.Generic;
using System.IO;
using Scripts;
using Scripts.Network;
using Sfs2X;
using Sfs2X.Requests;
using Sfs2X.Util;
using Syrevia.Game;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Utility;

/// <summary>
/// Start must run before Build. Start loads the scene, resets PlayerPrefs and logs the client in.
/// Build then creates the objects the controller reads. The public fields let callers reach those
/// objects afterwards.
/// </summary>
public class GameListScene
{
    /// <summary>
    /// These three values go both to the server's user account and to PlayerPrefs, so the stored
    /// login matches an account the server knows.
    /// </summary>
    public const string UserName = "hiepsi";
    public const string Password = "matkhau";
    public const string UserId = "1001";
    public GameServer Server;
    public King7GamesController Controller;
    public ModalPanel Modal;
    public MenuDialog Menu;
    public SettingDialog Setting;
    /// <summary>
    /// Dialogs are keyed by tag and added by Dialog&lt;T&gt;. A second dialog with the same tag
    /// would replace the first entry.
    /// </summary>
    public Dictionary<string, PopupDialog> Dialogs = new Dictionary<string, PopupDialog>();
    public King7FreeCash FreeCash;
    public GameObject WaitingIndicator, MiniGameLauncher;
    /// <summary>
    /// This is the root of everything Build creates. Dialog&lt;T&gt; adds under it, so it must be
    /// set before any Dialog&lt;T&gt; call.
    /// </summary>
    private GameObject canvas;

    /// <summary>
    /// A fresh device and Login scene: the server listens at Config's host on the games' ports, the
    /// client is logged in and handed to ConnectionManager, the login values are stored.
    /// </summary>
    public static GameListScene Start()
    {
        SceneManager.LoadScene("Syrevia GameList");
        // Clearing all stored values first keeps settings and hidden-news flags from an earlier
        // run out of this one. The login values are written again below.
        PlayerPrefs.DeleteAll();
        // The width 1080 matches the positions Build uses, where an x of 540 is the screen's
        // centre.
        Screen.width = 1080;
        GameListScene scene = new GameListScene();
        scene.Server = new GameServer();
        // The sprite's path under the program's directory becomes an absolute file URI, stored as
        // the user's avatar property.
        string avatar = new Uri(Path.Combine(AppContext.BaseDirectory, "Resources/Sprites/Lobby/number_person.png")).AbsoluteUri;
        scene.Server.AddUser(UserName, Password, new Dictionary<string, object>
        {
            { "DisplayName", "Hiệp Sĩ" }, { "UserAvatar", avatar }, { "UserCash", 1234567.0 },
            { "UserCash_S", 5000.0 }, { "Star", 3.4 }, { "UserVipName", "VIP Vàng" }
        });
        // The five games take consecutive ports from the default one, port to port + 4, and the
        // loop below listens on that same range. Adding a game therefore needs both an AddGame
        // call and a larger loop count.
        int port = Config.SFS_DEFAULT_TCP_PORT;
        scene.Server.AddGame("Syrevia_TienLen", "Tiến Lên", "tienlen", "sv1", Config.SFS_DEFAULT_HOST, port);
        scene.Server.AddGame("Syrevia_Phom", "Phỏm", "phom", "sv1", Config.SFS_DEFAULT_HOST, port + 1);
        scene.Server.AddGame(Config.SFS_ZONE_TAI_XIU, "Tài Xỉu", "taixiu", "sv2", Config.SFS_DEFAULT_HOST, port + 2);
        scene.Server.AddGame("Syrevia_MauBinh", "Mậu Binh", "maubinh", "sv2", Config.SFS_DEFAULT_HOST, port + 3);
        scene.Server.AddGame("Syrevia_XiTo", "Xì Tố", "xito", "sv2", Config.SFS_DEFAULT_HOST, port + 4);
        for (int i = 0; i < 5; i++)
        {
            scene.Server.Listen(Config.SFS_DEFAULT_HOST, port + i);
        }
        scene.Server.AddNews(1, "Khuyến mãi", "Nạp thẻ nhận thêm 50%", "13/12/2026", 1);
        scene.Server.AddNews(2, "Bảo trì", "Máy chủ bảo trì lúc 2 giờ", "14/12/2026", 1);
        scene.Server.AddNews(3, "Bảng tin", "Tin trên bảng tin", "14/12/2026", 2);
        scene.Server.UnreadMail = 3;

        // Each key here is one that GameUserData reads. loginType "login" makes isLoginSocial
        // false, and appReviewFinished 1 makes IsAppReviewFinished true, since GetBool compares
        // with 1.
        PlayerPrefs.SetString("userName", UserName);
        PlayerPrefs.SetString("password", Password);
        PlayerPrefs.SetString("userToken", "token-" + UserId);
        PlayerPrefs.SetString("userID", UserId);
        PlayerPrefs.SetString("loginType", "login");
        PlayerPrefs.SetString("lastJoinZone", "Phom");
        PlayerPrefs.SetInt("appReviewFinished", 1);
        PlayerPrefs.SetString("cskhNumber", "19001234");
        PlayerPrefs.SetString("notificationScreenGameList", "Chào mừng bạn đến với Syrevia");
        SmartFox sfs = new SmartFox();
        // In thread-safe mode the client queues its events, so the connection and login events are
        // dispatched on this thread by the ProcessEvents call below.
        sfs.ThreadSafeMode = true;
        // The client connects on the first game's port with the default zone.
        sfs.Connect(new ConfigData { Host = Config.SFS_DEFAULT_HOST, Port = port, Zone = Config.SFS_DEFAULT_ZONE });
        sfs.Send(new LoginRequest(UserName, Password));
        sfs.ProcessEvents();
        // IsInitialized reads true only for a connected client, so the client is handed over after
        // Connect.
        ConnectionManager.Connection = sfs;
        return scene;
    }

    /// <summary>
    /// Builds the scene's objects inactive, sets their fields, then activates them: the controller,
    /// the last child, wakes last.
    /// </summary>
    public void Build()
    {
        canvas = new GameObject("Canvas");
        // With the root inactive, no component wakes while its fields are still null.
        canvas.SetActive(false);
        GameObject prefabs = Node(canvas, "Prefabs");
        // Prefabs stays inactive even after the canvas is activated, so the tile template kept
        // under it never shows or runs.
        prefabs.SetActive(false);

        Waiting waiting = Add<Waiting>(canvas, "Waiting");
        // The chained assignment stores the same spinner in Waiting and in the field that tests
        // read. The spinner starts hidden.
        WaitingIndicator = waiting.waitingObject = Node(waiting.gameObject, "Spinner");
        WaitingIndicator.SetActive(false);

        Modal = Add<ModalPanel>(canvas, "ModalPanel");
        Modal.modalPanelObject = Node(Modal.gameObject, "Panel");
        Modal.txtTitle = Add<Text>(Modal.modalPanelObject, "Title");
        Modal.txtMessage = Add<Text>(Modal.modalPanelObject, "Message");
        Modal.btnOk = NewButton(Modal.modalPanelObject, "Ok");
        Modal.btnCancel = NewButton(Modal.modalPanelObject, "Cancel");
        Modal.modalPanelObject.SetActive(false);

        Menu = Add<MenuDialog>(canvas, "MenuDialog");
        Menu.dialogObject = Panel(Menu.gameObject, "Menu");
        // Child 0 of the pop-up is its Panel node. The buttons are added after Frame, so Frame
        // stays child 0 and the Box under it keeps its place.
        GameObject menuBox = Menu.dialogObject.transform.GetChild(0).gameObject;
        Menu.btnThongBao = NewButton(menuBox, "ThongBao");
        Menu.btnGopY = NewButton(menuBox, "GopY");
        Menu.btnHopThu = NewButton(menuBox, "HopThu");
        Menu.btnCaiDat = NewButton(menuBox, "CaiDat");
        Menu.btnProfile = NewButton(menuBox, "Profile");
        Menu.btnLuatChoi = NewButton(menuBox, "LuatChoi");
        Menu.btnDangXuat = NewButton(menuBox, "DangXuat");
        Menu.btnXepHang = NewButton(menuBox, "XepHang");

        Setting = Add<SettingDialog>(canvas, "SettingDialog");
        Setting.gameObject.tag = "SettingControl";
        Setting.settingDialogObject = Panel(Setting.gameObject, "Setting");
        GameObject settingBox = Setting.settingDialogObject.transform.GetChild(0).gameObject;
        Setting.btnSound = NewButton(settingBox, "Sound");
        Setting.btnVibrate = NewButton(settingBox, "Vibrate");
        Setting.btnBlockInvite = NewButton(settingBox, "BlockInvite");
        Setting.btnLuatChoi = NewButton(settingBox, "LuatChoi");
        Setting.btnTroGiup = NewButton(settingBox, "TroGiup");
        Setting.btnLogout = NewButton(settingBox, "Logout");
        Setting.btnDienDan = NewButton(settingBox, "DienDan");
        Setting.btnGopY = NewButton(settingBox, "GopY");
        Setting.iconSound = Add<Image>(settingBox, "IconSound");
        Setting.iconVibrate = Add<Image>(settingBox, "IconVibrate");
        Setting.iconBlockInvite = Add<Image>(settingBox, "IconBlockInvite");

        // UserFriends and DisplayManager only need to exist, because each is reached by a scene
        // search rather than through a field.
        Add<UserFriends>(canvas, "UserFriends");
        Add<DisplayManager>(canvas, "DisplayManager");
        Dialog<GopYDialog>("GopYDialog");
        Dialog<King7LuatChoi>("LuatChoiDialog");
        Dialog<King7Friends>("FriendsDialog");
        Dialog<King7XepHang>("XepHangDialog");
        King7NapTien napTien = Dialog<King7NapTien>("NapTienDialog");
        // The top-up and inbox dialogs need these Text fields for their Show overloads. Because
        // they are added after the Panel node, that node stays child 0, which PopupDialog.Show
        // scales.
        napTien.txtTitle = Add<Text>(napTien.dialogObject, "Title");
        King7HopThu hopThu = Dialog<King7HopThu>("InboxDialog");
        hopThu.txtUnread = Add<Text>(hopThu.dialogObject, "Unread");

        FreeCash = Add<King7FreeCash>(canvas, "FreeCash");
        FreeCash.panelLoginDaily = Node(FreeCash.gameObject, "LoginDaily");
        FreeCash.panelFreeSiling = Node(FreeCash.gameObject, "FreeSiling");
        // Both panels start hidden, and King7FreeCash's Show methods only turn them on.
        FreeCash.panelLoginDaily.SetActive(false);
        FreeCash.panelFreeSiling.SetActive(false);
        MiniGameManager miniGame = Add<MiniGameManager>(canvas, "MiniGame");
        // MiniGameManager.Show finds this manager by scene search and activates the launcher
        // stored here.
        MiniGameLauncher = miniGame.launcher = Node(miniGame.gameObject, "Launcher");
        MiniGameLauncher.SetActive(false);

        // The controller is created before the header and the other objects, so it is not the last
        // child until the move at the end of Build.
        King7GamesController c = Controller = Add<King7GamesController>(canvas, "GamesController");
        // The header is a bar 1080 wide and 140 high, centred across the screen at x 540.
        GameObject header = Node(canvas, "Header", 540, 1850, 1080, 140);
        c.king7FreeCash = FreeCash;
        c.txtPlayerName = Add<Text>(header, "PlayerName");
        c.txtVipName = Add<Text>(header, "VipName");
        c.avatarPlayer = Add<Image>(header, "Avatar");
        c.btnNapTienK = NewButton(header, "NapTienK");
        c.btnNapTienS = NewButton(header, "NapTienS");
        c.btnFreeSiling = NewButton(header, "FreeSiling");
        c.btnEmail = NewButton(header, "Email");
        c.btnEmail.GetComponent<RectTransform>().sizeDelta = new Vector2(120, 100);
        // The badge and its count sit inside the mail button and start hidden. Program prints
        // "none" while the badge stays inactive.
        c.imgEmailUnread = Add<Image>(c.btnEmail.gameObject, "Unread");
        c.txtEmailUnread = Add<Text>(c.imgEmailUnread.gameObject, "Count");
        c.imgEmailUnread.gameObject.SetActive(false);
        c.imgFriendRequests = Add<Image>(header, "FriendRequests");
        c.txtFriendRequests = Add<Text>(c.imgFriendRequests.gameObject, "Count");
        // There are five Star nodes, each with one Fill image as child 0. Program reads each fill
        // through GetChild(i).GetChild(0), so this order and nesting must stay.
        c.StarHolder = Node(header, "Stars");
        for (int i = 0; i < 5; i++)
        {
            Add<Image>(Node(c.StarHolder, "Star" + i), "Fill");
        }
        c.btnDoiThuong = NewButton(header, "DoiThuong");
        c.imgKing7Online = Add<Image>(header, "Online");
        // The ticker is 500 wide and its text 300, so TextRunnerLoop's limit is (500 + 300) / 2 =
        // 400. Moving forward, the text's x grows until it passes 400, then restarts at -400.
        c.TextRunNotification = Add<TextRunnerLoop>(header, "Ticker", -100, 0, 500, 40);
        c.TextRunNotification.txtContent = Add<Text>(c.TextRunNotification.gameObject, "Text", 0, 0, 300, 40);

        c.m_ScrollRect = Add<ScrollRect>(canvas, "GameList");
        // gameListPanel and panel share one RectTransform, the scroll view's Content, centred at
        // 540, 1000 like the Center node below.
        c.gameListPanel = c.panel = Node(c.m_ScrollRect.gameObject, "Content", 540, 1000, 1080, 300).GetComponent<RectTransform>();
        c.center = Node(canvas, "Center", 540, 1000).GetComponent<RectTransform>();
        // This is the tile template: a 200-by-200 node with a Button and a GameEntity whose icon
        // is its Icon child, kept under the inactive Prefabs.
        GameObject tile = Node(prefabs, "GameEntity", 0, 0, 200, 200);
        tile.AddComponent<Button>();
        tile.AddComponent<GameEntity>().imgIcon = Add<Image>(tile, "Icon");
        c.gameEntity = tile;

        c.panelDialogPhone = Panel(canvas, "DialogPhone");
        // Child 0 of the pop-up is its Panel node, so the input field lands beside Frame rather
        // than in the Box.
        c.txtPhone = Add<InputField>(c.panelDialogPhone.transform.GetChild(0).gameObject, "Phone");
        c.panelThongBao = Panel(canvas, "ThongBao");
        GameObject newsBox = c.panelThongBao.transform.GetChild(0).gameObject;
        c.txtThongBaoTitle = Add<Text>(newsBox, "Title");
        c.txtThongBaoDate = Add<Text>(newsBox, "Date");
        c.txtThongBaoContent = Add<Text>(newsBox, "Content");
        c.tlHideThongBao = Add<Toggle>(newsBox, "HideAgain");

        // The header buttons' On Click (), as the scene file wires them.
        c.btnNapTienK.onClick.AddListener(() => c.btnNapTien_Click(1));
        c.btnNapTienS.onClick.AddListener(() => c.btnNapTien_Click(2));
        c.btnFreeSiling.onClick.AddListener(c.btnFreeSiling_Click);
        c.btnEmail.onClick.AddListener(c.btnInbox_Click);
        c.btnDoiThuong.onClick.AddListener(c.btnDoiThuong_Click);

        // Without this move, DialogPhone and ThongBao would come after the controller, since they
        // were added later.
        Controller.transform.SetAsLastSibling();
        // Activating the root wakes every child that is still active. Prefabs and each object
        // turned off above stay inactive.
        canvas.SetActive(true);
    }

    /// <summary>
    /// This advances the engine by count frames of seconds each. For example, 30 frames at the
    /// default 0.02 is 0.6 s, longer than the 0.3 s grow in PopupDialog.Show.
    /// </summary>
    public static void Frames(int count, float seconds = 0.02f)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.RunFrame(seconds);
        }
    }

    /// <summary>
    /// The tag serves as the object's name, its Unity tag and its Dialogs key.
    /// </summary>
    T Dialog<T>(string tag) where T : PopupDialog, new()
    {
        T dialog = Add<T>(canvas, tag);
        dialog.gameObject.tag = tag;
        dialog.dialogObject = Panel(dialog.gameObject, "Panel");
        Dialogs[tag] = dialog;
        return dialog;
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent. With the
    /// defaults, the node is 100 by 100 at the parent's origin.
    /// </summary>
    static GameObject Node(GameObject parent, string name, float x = 0, float y = 0, float width = 100, float height = 100)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, y);
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        return go;
    }

    static T Add<T>(GameObject parent, string name, float x = 0, float y = 0, float width = 100, float height = 100) where T : Component, new()
    {
        return Node(parent, name, x, y, width, height).AddComponent<T>();
    }

    /// <summary>
    /// ModalPanel and Program find this Label child through GetComponentInChildren&lt;Text&gt; when
    /// they set or read a button's text.
    /// </summary>
    static Button NewButton(GameObject parent, string name)
    {
        Button button = Add<Button>(parent, name);
        Add<Text>(button.gameObject, "Label");
        return button;
    }

    /// <summary>
    /// An inactive pop-up over the screen: the panel (child 0) that grows, and in it the box
    /// (child 0 of child 0 of the panel) 600 by 400 at the screen's centre, outside which a tap
    /// closes it.
    /// </summary>
    static GameObject Panel(GameObject parent, string name)
    {
        // The pop-up covers the whole 1080 by 1920 screen, centred at local 540, 960.
        GameObject popup = Node(parent, name, 540, 960, 1080, 1920);
        Node(Node(Node(popup, "Panel"), "Frame"), "Box", 0, 0, 600, 400);
        popup.SetActive(false);
        return popup;
    }
}
