/*
 * Runs the game-list screen after login. Awake takes the shared SmartFox client from
 * ConnectionManager, registers handlers and asks the server for game types, the unread mail count
 * and notices. Every extension reply reaches OnResponse, which branches on its "cmd" string to
 * update cash labels, friend and mail badges, the game carousel, the notice panel or pending
 * invitation data. Picking a game or accepting an invitation goes through JoinOtherZone, which
 * replaces the client and then follows the chain OnConnection, OnLogin, GetUserInfo and the
 * GET_USER_INFO reply to join a room or load another scene. The carousel is built once in
 * BindGameData, then wrapped and rescaled by ScrollGameListChange and UpdateGameList. The
 * invitation fields are shared by OnInvitation, OnConnection, OnLogin and InvitationJoinRoom, and
 * are reset after a join or a cancel.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Requests.Buddylist;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using Scripts;
using Scripts.Network;
using Sfs2X.Entities.Variables;
using UnityEngine.SceneManagement;
using Sfs2X;
using Sfs2X.Core;

#endregion

namespace Syrevia.Game
{
    /// <summary>
    /// Unity component for the game-list scene. It owns the current SmartFox client in sfs and
    /// pumps its events in FixedUpdate, so replaced clients keep being serviced through the same
    /// field.
    /// </summary>
    public class King7GamesController : MonoBehaviour
    {
        /// <summary>
        /// Dialog used for the daily login bonus, opened from Awake, and for the free-cash button.
        /// </summary>
        public King7FreeCash king7FreeCash;
        public Text txtPlayerName;
        public Button btnNapTienK;
        public Button btnNapTienS;
        public Button btnFreeSiling;
        public Button btnEmail;
        public Image imgEmailUnread;
        public Text txtEmailUnread;
        public Image imgFriendRequests;
        public Text txtFriendRequests;
        public Text txtVipName;
        public GameObject StarHolder;
        public Image avatarPlayer;
        public int currentGameZoom;
        /// <summary>
        /// Shared dialog used for every server error and confirmation. Awake sets it to overlay
        /// style at 0.9 opacity.
        /// </summary>
        private ModalPanel modalPanel;
        private DisplayManager displayManager;
        /// <summary>
        /// Current connection. Awake takes it from ConnectionManager, and JoinOtherZone replaces it
        /// with a new client.
        /// </summary>
        private SmartFox sfs;
        public GameObject gameEntity;
        /// <summary>
        /// Game entries in display order. Each index matches the same index in gameObj because both
        /// are filled in one pass in BindGameData.
        /// </summary>
        public List<GameListItem> gameList;
        /// <summary>
        /// Instantiated carousel items, parallel to gameList. ScrollGameListChange and
        /// UpdateGameList walk both by the same index.
        /// </summary>
        public List<GameObject> gameObj;
        public RectTransform gameListPanel;
        public ScrollRect m_ScrollRect;
        public Vector3 posNormal;

        private RectTransform m_RectTransform;
        private RectTransform m_ContentRectTransform;
        private RectTransform m_SelectedRectTransform;
        /// <summary>
        /// While false, a lost connection sends the player back to Login. It is set to true just
        /// before a zone switch or an invitation join.
        /// </summary>
        public bool isPlayGame;
        /// <summary>
        /// Seconds left before TryReconnect counts a failed attempt. Awake sets it to 30.
        /// </summary>
        float _timeReconnectCountDown;
        /// <summary>
        /// Failed attempts counted by TryReconnect. Once it reaches 1, the connection error dialog
        /// is shown.
        /// </summary>
        public int reconectTime;
        /// <summary>
        /// Set by the first GET_GAME_TYPES reply, whether or not it succeeded. It ends the
        /// TryReconnect loop.
        /// </summary>
        public bool isGetGameTypeSuccess;
        private SettingDialog settingDialog;
        private MenuDialog menuDialog;
        /// <summary>
        /// Set by OnLogin when no invitation is pending. It makes the GET_USER_INFO reply join the
        /// Tai Xiu room or load the lobby scene.
        /// </summary>
        public bool isJoinLobbyRoom;
        /// <summary>
        /// Handle of the TryReconnect coroutine, kept so the coroutine can stop itself.
        /// </summary>
        public Coroutine reconnectCoroutine;
        public GameObject panelDialogPhone;
        public InputField txtPhone;
        UserFriends userfriends;
        King7HopThu king7HopThu;
    

        public Image imgKing7Online;

        public Button btnDoiThuong;
        public TextRunnerLoop TextRunNotification;

        /// <summary>
        /// Notification in screen game
        /// </summary>
        [Header("Thong bao")]
        public List<NewsItem> lstThongBao;
        public GameObject panelThongBao;
        public Text txtThongBaoTitle;
        public Text txtThongBaoDate;
        public Text txtThongBaoContent;
        /// <summary>
        /// Id of the notice now on screen. HideThongBaoPanel stores it as hidden for the player.
        /// </summary>
        public int hideNewsId;
        public Toggle tlHideThongBao;
        /// <summary>
        /// Sent with GET_THONG_BAO. BindThongBao drops any reply whose priority differs from it.
        /// </summary>
        public int newsPrirorityNotification = 1; /// 1 la tin chay dong, 2: la bang tin

        /// <summary>
        /// Last unread count from a GET_COUNT_EMAIL_UNREAD reply, passed to the inbox dialog when
        /// it opens.
        /// </summary>
        public int countEmailUnread;
        public RectTransform panel;
        public RectTransform center;
        /// <summary>
        /// Absolute horizontal distance of each carousel item from the centre marker, rewritten by
        /// UpdateGameList.
        /// </summary>
        public float[] distance;
        /// <summary>
        /// Signed distance from the centre marker to each item. Positive means the item lies left
        /// of the centre.
        /// </summary>
        public float[] distReposition;
        /// <summary>
        /// Spacing between neighbouring items, measured from the first two items. It is the step
        /// used when an item wraps around.
        /// </summary>
        private int bttnDistance;
        private int minButtonNum;
        /// <summary>
        /// Number of carousel items. Wrapping moves an item by this many spacings.
        /// </summary>
        private int bttnLength;
        /// <summary>
        /// Panel position at the previous UpdateGameList call. Comparing it with the current
        /// position gives the scroll direction.
        /// </summary>
        private Vector3 oldCenterPosition;

        /// <summary>
        /// Pending invitation state. An empty invitationZone means nothing is pending, and -1 in
        /// invitationRoomID means no room.
        /// </summary>
        private string invitationGameName = string.Empty;
        private string invitationZone = string.Empty;
        private string invitationHost = string.Empty;
        private string invitationGameServerId = string.Empty;
        private int invitationPort = Utility.Config.SFS_DEFAULT_TCP_PORT;
        private int invitationRoomID = -1;
        private string invitationRoomPassword = string.Empty;
        public Sprite[] spriteResource = new Sprite[0];

        void Awake()
        {
            // Without an initialized connection the scene cannot work, so it goes straight back to
            // Login. The return skips all setup that would touch a null sfs.
            if (!ConnectionManager.IsInitialized)
            {
                AutoFade.LoadLevel("Login");
                return;
            }
            sfs = ConnectionManager.Connection;
            sfs.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnResponse);
            sfs.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
            sfs.AddEventListener(SFSEvent.INVITATION, OnInvitation);
            // Stops the device screen from dimming while this scene is open.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            modalPanel = ModalPanel.Instance();
            modalPanel.isCanvasOverlay = true;
            modalPanel.Opacity = 0.9f;
            modalPanel.Style = ModelStyle.DEFAULT;
            displayManager = DisplayManager.Instance();
            settingDialog = SettingDialog.Instance();
            menuDialog = MenuDialog.Instance();
            isJoinLobbyRoom = false;
            // Loads the avatar from the stored value at once. BindUserInfo later loads it again
            // from the server's user variable.
            StartCoroutine(Utility.Util.LoadAvatar(avatarPlayer, GameUserData.getUserAvatar()));
            // The spinner stays up until a reply reaches OnResponse, which always stops it at the
            // end, or until TryReconnect gives up.
            Waiting.Start();
            GetGameTypes();
            BindUserInfo();
            if(GameUserData.HasBonusLogin())
            {
                king7FreeCash.LoginDaily_Show();
            }
            // Notices are fetched only while the stored flag is set. Clearing it stops the fetch
            // from repeating the next time this scene loads.
            if (GameUserData.IsLoadNotification())
            {
                GetThongBaoNotification();
                GameUserData.SetLoadNotification(false);
            }
            // Starts a 30-second watchdog that waits for the GET_GAME_TYPES reply.
            _timeReconnectCountDown = 30;
            reconnectCoroutine = StartCoroutine(TryReconnect());

            // While app review is not finished, the free-cash and email buttons are hidden. The
            // scrolling ticker is widened by the email button's width and moved left by that same
            // width.
            if (GameUserData.IsAppReviewFinished() == false)
            {
                btnFreeSiling.gameObject.SetActive(false);
                btnEmail.gameObject.SetActive(false);
                float widthHide = btnEmail.GetComponent<RectTransform>().rect.width;
                TextRunNotification.GetComponent<RectTransform>().sizeDelta = new Vector2(TextRunNotification.GetComponent<RectTransform>().rect.width+ widthHide, TextRunNotification.GetComponent<RectTransform>().rect.height);
                TextRunNotification.GetComponent<RectTransform>().position = new Vector2(TextRunNotification.GetComponent<RectTransform>().position.x - widthHide, TextRunNotification.GetComponent<RectTransform>().position.y);
             }
            // Sets the friend-request badge from data already held. Later changes arrive through
            // the updateFriendRequest event subscribed below.
            UpdateFriendRequest();

            userfriends = (UserFriends)FindObjectOfType(typeof(UserFriends));
            userfriends.updateFriendRequest += UpdateFriendRequest;

            // Whenever the mail dialog raises updateEmailCount, the unread count is requested from
            // the server again.
            king7HopThu = (King7HopThu)FindObjectOfType(typeof(King7HopThu));
            king7HopThu.updateEmailCount += CheckEmailUnread;



            /// check xem co load chuc nang doi thuong web hay khong
            btnDoiThuong.gameObject.SetActive(!string.IsNullOrEmpty(GameUserData.GetWebDoiThuongUrl()));
            // Shows the online image only when no reward URL is set, so exactly one of the two
            // controls is visible.
            imgKing7Online.gameObject.SetActive(string.IsNullOrEmpty(GameUserData.GetWebDoiThuongUrl()));

            MiniGameManager.Show();
        }

        /// <summary>
        /// Counts friends whose relation is still awaiting acceptance. If there are any, it shows
        /// the badge with that count; otherwise it hides the badge and leaves the old text in
        /// place.
        /// </summary>
        public void UpdateFriendRequest()
        {
            if (UserFriends.GetFriendsByRelationType(UserFriends.RELATION_TYPE_ACCEPT_AWAIT).Count > 0)
            {
                if (imgFriendRequests != null)
                {
                    imgFriendRequests.gameObject.SetActive(true);
                }
                txtFriendRequests.text = UserFriends.GetFriendsByRelationType(UserFriends.RELATION_TYPE_ACCEPT_AWAIT).Count.ToString();
            }
            else
            {
                if (imgFriendRequests != null)
                {
                    imgFriendRequests.gameObject.SetActive(false);
                }
            }
        }
        // Use this for initialization
        void Start()
        {
            // Runs after Awake. It sets the ticker speed and direction and shows the notification
            // text stored for this screen.
            TextRunNotification.speed = 2f;
            TextRunNotification.runType = TextRunnerLoop.eRunType.BackWard;
            TextRunNotification.Text2Display = GameUserData.GetNotificationScreenGameList();
        }
        /// <summary>
        /// Sends the user token. The GET_GAME_TYPES branch of OnResponse fills the carousel from
        /// the reply.
        /// </summary>
        public void GetGameTypes()
        {
            ISFSObject pms = SFSObject.NewInstance();
            pms.PutUtfString("token", GameUserData.getUserToken());
            ConnectionManager.SendRequest("GET_GAME_TYPES", pms);
        }
        /// <summary>
        /// Reports the host and port that JoinOtherZone stored. The reply decides whether to join
        /// an invited room, join Tai Xiu or load the lobby.
        /// </summary>
        public void GetUserInfo()
        {
            ISFSObject pm = SFSObject.NewInstance();
            pm.PutUtfString("token", GameUserData.getUserToken());
            pm.PutUtfString("UserID", GameUserData.getUserID());
            pm.PutUtfString("gameHost", GameUserData.getSfsHost());
            pm.PutInt("gamePort", GameUserData.getSfsPort());
            ConnectionManager.SendRequest("GET_USER_INFO", pm);
        }
        void FixedUpdate()
        {
            // The client queues its events, and this call runs their handlers on the main thread.
            // Because sfs may be replaced, the pump always serves the current client.
            if (sfs != null)
            {
                sfs.ProcessEvents();
            }
        }
        /// <summary>
        /// Requests the unread mail count. GET_COUNT_EMAIL_UNREAD is the only branch of OnResponse
        /// that reads such a count.
        /// </summary>
        public void CheckEmailUnread()
        {
            ISFSObject pms = SFSObject.NewInstance();
            pms.PutUtfString("emailAction", "countunread");
            ConnectionManager.SendRequest("GET_EMAIL_LIST", pms);
        }
        void OnConnectionLost(BaseEvent evt)
        {
            Debug.Log("OnConnectionLost " + isPlayGame);
            if (sfs == null)
            {
                Debug.Log("isNull");
            }
            else
            {
                Debug.Log("notNull");
            }
            // During a zone switch (isPlayGame true) with a live client, nothing happens, so the
            // new connection can finish. Otherwise all listeners are removed and the player is
            // sent to Login.
            if (!isPlayGame || sfs == null)
            {
                if (sfs != null)
                {
                    sfs.RemoveAllEventListeners();
                }
                AutoFade.LoadLevel("Login");
            }
        }
        void OnResponse(BaseEvent evt)
        {
            // Every extension reply carries a command name and a params object, and the branches
            // below switch on the name.
            string cmd = (string)evt.Params["cmd"];
            var pms = (ISFSObject)evt.Params["params"];
            // Any failed reply has its command and message written to the log before the
            // branch-specific handling runs.
            if (!pms.GetBool("status")) { Debug.Log(cmd + ":" + pms.GetUtfString("message")); }
            if (cmd == "GET_GAME_TYPES")
            {
                // The first game-types reply also ends the TryReconnect loop and may open the
                // phone dialog for new members, even when the reply failed.
                Waiting.Stop();
                isGetGameTypeSuccess = true;
                ShowDialogPhone();
                if (pms.GetBool("status"))
                {
                    BindGameData(pms);
                }
                else
                {
                    string message = pms.GetUtfString("message");
                    modalPanel.Show(message);
                }
            }
            else if (cmd == "GET_USER_INFO")
            {
                Waiting.Stop();
                if (pms.GetBool("status"))
                {
                    // Replies only after a login on a new client. A pending invitation takes
                    // priority over the lobby path. When MySelf is null, nothing happens.
                    if (sfs.MySelf != null)
                    {
                        if (invitationZone != string.Empty)
                        {
                            InvitationJoinRoom();
                        }
                        else if (isJoinLobbyRoom)
                        {
                            if (sfs.CurrentZone == Utility.Config.SFS_ZONE_TAI_XIU)
                            {
                                JoinTaiXiuRoom();
                            }
                            else
                            {
                                // Listeners are removed before the client is handed back to
                                // ConnectionManager, so this controller gets no events meant for
                                // the next scene.
                                sfs.RemoveAllEventListeners();
                                ConnectionManager.Connection = sfs;
                                AutoFade.LoadLevel("Syrevia Lobby");
                            }
                        }
                    }

                }
                else
                {
                    string message = pms.GetUtfString("message");
                    modalPanel.Show(message);
                }
            }
            else if (cmd == "GET_USER_CASH")
            {
                if (pms.GetBool("status"))
                {
                    if (sfs.MySelf != null)
                    {
                        // The labels are read from the user variables on MySelf, not from the
                        // reply params.
                        btnNapTienK.GetComponentInChildren<Text>().text = Commons.GetFriendlyNumber(sfs.MySelf.GetVariable("UserCash").GetDoubleValue());
                        btnNapTienS.GetComponentInChildren<Text>().text = Commons.GetFriendlyNumber(sfs.MySelf.GetVariable("UserCash_S").GetDoubleValue());
                    }
                }
                else
                {
                    Waiting.Stop();
                    string message = pms.GetUtfString("message");
                    modalPanel.Show(message);
                }
            }
            else if (cmd == "SYREVIA_NOTIFICATION")
            {
                if (pms.GetBool("status"))
                {
                    TextRunNotification.AddNewMessage(pms.GetUtfString("message"));
                }
                else
                {
                    string message = pms.GetUtfString("message");
                    Waiting.Stop();
                    modalPanel.Show(message);
                }
            }
            else if (cmd == "PLAYER_CHANGE_CASH")
            {
                Waiting.Stop();
                if (pms.GetBool("status"))
                {
                    if (sfs.MySelf != null)
                    {
                        // The optional message is shown only when non-empty. The cash labels are
                        // refreshed from the user variables either way.
                        string userMessageAffect = pms.GetUtfString("userMessageAffect");
                        if (!string.IsNullOrEmpty(userMessageAffect))
                        {

                            modalPanel.Show(userMessageAffect);
                        }
                        btnNapTienK.GetComponentInChildren<Text>().text = Commons.GetFriendlyNumber(sfs.MySelf.GetVariable("UserCash").GetDoubleValue());
                        btnNapTienS.GetComponentInChildren<Text>().text = Commons.GetFriendlyNumber(sfs.MySelf.GetVariable("UserCash_S").GetDoubleValue());
                    }
                }
                else
                {
                    string message = pms.GetUtfString("message");
                    modalPanel.Show(message);
                }
            }
            else if (cmd == "USER_JOIN_ROOM")
            {
                if (pms.GetBool("status"))
                {
                    // After a room join succeeds, the client is handed over and the table scene
                    // for the current zone is loaded.
                    sfs.RemoveAllEventListeners();
                    ConnectionManager.Connection = sfs;
                    Utility.Util.LoadTableGame(sfs.CurrentZone);
                }
                else
                {
                    string message = pms.GetUtfString("message");
                    modalPanel.Show(message);
                }
            }
            else if (cmd == "GET_COUNT_EMAIL_UNREAD")
            {
                if (pms.GetBool("status"))
                {
                    // The stored count follows every result. A zero result hides the badge.
                    countEmailUnread = pms.GetInt("countEmailUnread");
                    if (countEmailUnread > 0)
                    {
                        imgEmailUnread.gameObject.SetActive(true);
                        txtEmailUnread.text = countEmailUnread.ToString();
                    }
                    else
                    {
                        imgEmailUnread.gameObject.SetActive(false);
                    }
                }
            }
            else if (cmd == "UPDATE_USER_INFO")
            {
                Waiting.Stop();
                if (pms.GetBool("status"))
                {
                    UpdateUserInfo_Success();

                }
                else
                {
                    string message = pms.GetUtfString("message");
                    modalPanel.Show(message);
                }
            }
            else if (cmd == "PLAYER_CHANGE_STATE")
            {
                if (pms.GetBool("status"))
                {
                    string userId = pms.GetUtfString("userId");
                    int state = pms.GetInt("state");
                    // Passes the friend's new online state to UserFriends.
                    UserFriends.UpdateFriendState(userId, state);
                }
            }
            else if (cmd == "FRIEND_REQUEST_NOTIFY")
            {
                if (pms.GetBool("status"))
                {
                    string userId = pms.GetUtfString("userId");
                    string username = pms.GetUtfString("username");
                    string displayName = pms.GetUtfString("displayName");
                    float star = pms.GetFloat("star");
                    string avatar = pms.GetUtfString("avatar");
                    int state = pms.GetInt("state");
                    // Passes the new request to UserFriends, including the star rating read as a
                    // float.
                    UserFriends.AddFriendRequest(userId, username, displayName, star, avatar, state);
                }
            }
            else if (cmd == "USER_RELATIONSHIP_UPDATE")
            {
                if (pms.GetBool("status"))
                {
                    string userId = pms.GetUtfString("userId");
                    int action = pms.GetInt("action");
                    UserFriends.ChangeUserRelation(userId, action);
                }
            }
            else if (cmd == "FRIEND_REQUEST_INVITE_GAME")
            {
                if (pms.GetBool("status"))
                {
                    // Same data as OnInvitation, but delivered as an extension reply. When invites
                    // are blocked, nothing is stored and no dialog opens. A new invitation
                    // overwrites any earlier pending one.
                    Waiting.Stop();
                    if (!GameUserData.IsBlockInvite())
                    {
                        string message = pms.GetUtfString("msg");
                        invitationZone = pms.GetUtfString("zone_name");
                        invitationGameName = pms.GetUtfString("gameName");
                        // Keys that are missing fall back to the configured default host or TCP
                        // port. The server id also falls back to the default host value.
                        invitationGameServerId = pms.ContainsKey("game_server_id") ? pms.GetUtfString("game_server_id") : Utility.Config.SFS_DEFAULT_HOST;
                        invitationHost = pms.ContainsKey("host") ? pms.GetUtfString("host") : Utility.Config.SFS_DEFAULT_HOST;
                        invitationPort = pms.ContainsKey("port") ? pms.GetInt("port") : Utility.Config.SFS_DEFAULT_TCP_PORT;
                        invitationRoomID = pms.GetInt("roomID");
                        invitationRoomPassword = pms.GetUtfString("password");

                        modalPanel.Show(message, string.Empty, false, "Ừ thì vào", "Cứ từ từ", InvitationOK, InvitationCancel);
                    }
                }

            }
            else if (cmd == "CHECK_JOIN_TAI_XIU") /// check join tai xiu zone
            {
                if (pms.GetBool("status"))
                {
                    // The server allowed Tai Xiu, so the matching game entry gives the host, port
                    // and server id for the zone switch. If the list holds no such entry, nothing
                    // happens.
                    foreach (var gameZone in gameList)
                    {
                        if (gameZone.gameZone == Utility.Config.SFS_ZONE_TAI_XIU)
                        {
                            isPlayGame = true;
                            GameUserData.setLastJoinZone(gameZone.gameZone);
                            GameUserData.setEnterGame(gameZone.name);
                            JoinOtherZone(gameZone.gameZone, gameZone.host, gameZone.port, gameZone.serverId);
                            break;
                        }
                    }

                }
                else
                {
                    // ShowGameTable disabled the chosen game's button, so a refusal enables every
                    // button again.
                    for (int i = 0; i < gameObj.Count; i++)
                    {
                        gameObj[i].gameObject.GetComponentInChildren<Button>().interactable = true;
                    }
                    string message = pms.GetUtfString("message");
                    modalPanel.Show(message);
                }
            }
            else if (cmd == "GET_THONG_BAO") /// thong bao notification
            {
                if (pms.GetBool("status"))
                {
                    BindThongBao(pms);
                }
            }
            else if (cmd == "SYREVIA_MESSAGE")
            {
                if (pms.GetBool("status"))
                {
                    string title = pms.GetUtfString("title");
                    string message = pms.GetUtfString("message");

                    // Server-pushed message shown with its own title and a single close button.
                    modalPanel.Show(message, title, false, "Đóng", null);
                }
            }
            else if (cmd == "GET_PROMOTION") /// GET_PROMOTION
            {
                Waiting.Stop();
                if (pms.GetBool("status"))
                {
                    if (sfs.MySelf != null)
                    {
                        // Same handling as PLAYER_CHANGE_CASH, except that the optional text is
                        // read from "message".
                        string userMessageAffect = pms.GetUtfString("message");
                        Debug.Log("message " + userMessageAffect);
                        if (!string.IsNullOrEmpty(userMessageAffect))
                        {

                            modalPanel.Show(userMessageAffect);
                        }
                        btnNapTienK.GetComponentInChildren<Text>().text = Commons.GetFriendlyNumber(sfs.MySelf.GetVariable("UserCash").GetDoubleValue());
                        btnNapTienS.GetComponentInChildren<Text>().text = Commons.GetFriendlyNumber(sfs.MySelf.GetVariable("UserCash_S").GetDoubleValue());
                    }
                }
                else
                {
                    string message = pms.GetUtfString("message");
                    modalPanel.Show(message);
                }
            }

            // Runs for every reply, including commands that have no branch, so any reply closes
            // the spinner.
            Waiting.Stop();
        }

        private void BindUserInfo()
        {
            // Every value below comes from user variables on MySelf. Star is the only one with a
            // null check, and it falls back to 0.
            spriteResource = Resources.LoadAll<Sprite>("Sprites/Lobby/number_person");
            txtPlayerName.text = sfs.MySelf.GetVariable("DisplayName").GetStringValue();
            StartCoroutine(Utility.Util.LoadAvatar(avatarPlayer, sfs.MySelf.GetVariable("UserAvatar").GetStringValue()));
            btnNapTienK.GetComponentInChildren<Text>().text = Commons.GetFriendlyNumber(sfs.MySelf.GetVariable("UserCash").GetDoubleValue());
            btnNapTienS.GetComponentInChildren<Text>().text = Commons.GetFriendlyNumber(sfs.MySelf.GetVariable("UserCash_S").GetDoubleValue());
            // If no currency was chosen yet, "KMK" is picked when UserCash is above zero,
            // otherwise "KMS".
            if (string.IsNullOrEmpty(GameUserData.getSelectedCurrency()))
            {
                GameUserData.setSelectedCurrency(sfs.MySelf.GetVariable("UserCash").GetDoubleValue() > 0 ? "KMK" : "KMS");
            }
            double star = sfs.MySelf.GetVariable("Star") == null ? 0 : sfs.MySelf.GetVariable("Star").GetDoubleValue();

            txtVipName.text = sfs.MySelf.GetVariable("UserVipName").GetStringValue();
            // Fills five star images from the rating. For 3.5, stars 0 to 2 are full, star 3 is
            // half full (floor 3, ceil 4) and star 4 is empty. For exactly 3, star 3 fails the
            // ceil test and stays empty. Any rating of 5 or more fills all five.
            for (int i = 0; i < 5; i++)
            {
                if (i + 1 <= star)
                {
                    StarHolder.transform.GetChild(i).GetChild(0).GetComponent<Image>().fillAmount = 1;
                }
                else if (i == Math.Floor(star) && i + 1 == Math.Ceiling(star))
                {
                    StarHolder.transform.GetChild(i).GetChild(0).GetComponent<Image>().fillAmount = (float)(star - Math.Floor(star));
                }
                else
                {
                    StarHolder.transform.GetChild(i).GetChild(0).GetComponent<Image>().fillAmount = 0;
                }
            }
            CheckEmailUnread();
      
        }
        private void BindGameData(ISFSObject pms)
        {
            // The reply holds parallel arrays read at the same index. The id, name and icon arrays
            // must match in length. Server id, host and port may be empty, and then defaults are
            // used.
            gameList.Clear();
            var gameTypeID = pms.GetUtfStringArray("gameTypeID");
            var gameTypeName = pms.GetUtfStringArray("gameTypeName");
            var gameTypeIcon = pms.GetUtfStringArray("gameTypeIcon");
            var gameServerId = pms.GetUtfStringArray("gameServerId");
            var gameHost = pms.GetUtfStringArray("gameHost");
            var gamePort = pms.GetIntArray("gamePort");
            var indexLeft = 0;
            // Finds the last id that ends with the last joined zone, so that game can be placed
            // first. If there is no match, the order stays unchanged.
            if (!string.IsNullOrEmpty(GameUserData.getLastJoinZone()))
            {
                for (int i = 0; i < gameTypeID.Length; i++)
                {
                    if (gameTypeID[i].EndsWith(GameUserData.getLastJoinZone()))
                    {
                        indexLeft = i;
                    }
                }
            }
            // Rotates the list to start at indexLeft. With 5 games and indexLeft 3, the source
            // order is 3, 4, 0, 1, 2.
            for (int i = 0; i < gameTypeName.Length; i++)
            {
                int index = i + indexLeft;
                if (index < 0)
                {
                    index = gameTypeName.Length + index;
                }
                if (index >= gameTypeName.Length)
                {
                    index -= gameTypeName.Length;
                }
                GameListItem gItem = new GameListItem();
                gItem.icon = Resources.Load<Sprite>("Sprites/IconKing7Games/" + gameTypeIcon[index]);
                gItem.iconActive = Resources.Load<Sprite>("Sprites/IconKing7Games/" + gameTypeIcon[index] + "_active");
                gItem.name = gameTypeName[index];
                gItem.serverId = gameServerId.Length > 0 ? gameServerId[index] : Utility.Config.SFS_DEFAULT_HOST;
                gItem.host = gameHost.Length > 0 ? gameHost[index] : Utility.Config.SFS_DEFAULT_HOST;
                gItem.port = gamePort.Length > 0 ? gamePort[index] : Utility.Config.SFS_DEFAULT_TCP_PORT;
                gItem.gameZone = gameTypeID[index];
                gItem.showTableGame = new Button.ButtonClickedEvent();
                // gItem is a new local in each pass, so each click handler captures its own entry.
                gItem.showTableGame.AddListener(() =>
                {
                    ShowGameTable(gItem.gameZone, gItem.name, gItem.host, gItem.port, gItem.serverId);
                });
                gameList.Add(gItem);
            }


            // Three or fewer games are clamped. A longer list scrolls unrestricted, so
            // UpdateGameList can wrap items endlessly.
            if (gameList.Count <= 3) /// vo hieu hoa kex nang slider khi ko con ket qua tra ve
            {
                m_ScrollRect.movementType = ScrollRect.MovementType.Clamped;
            }
            else /// con do du lieu thi kex nang tu do
            {
                m_ScrollRect.movementType = ScrollRect.MovementType.Unrestricted;
            }
            // slot lays the items out around the first one, 220 units apart. Once it passes Count /
            // 2 it jumps to the negative side. With 5 items the x positions are 0, 220, 440, -440
            // and -220, so the first game sits at the centre with neighbours on both sides.
            int slot = 0;
            foreach (var item in gameList)
            {
                GameObject myGameObject = Instantiate(gameEntity);
                GameEntity gameEntityComponent = myGameObject.GetComponent<GameEntity>();
                gameEntityComponent.gamezone = item.gameZone;
                gameEntityComponent.button = myGameObject.GetComponent<Button>();
                gameEntityComponent.button.onClick = item.showTableGame;
                gameEntityComponent.imgIcon.sprite = item.icon;
                myGameObject.name = item.gameZone;
                myGameObject.transform.SetParent(gameListPanel);
                myGameObject.transform.localPosition = new Vector3(220 * slot, 0);
                // The z scale is 0 here and in every later scale update, so only x and y carry the
                // size.
                myGameObject.transform.localScale = new Vector3(1, 1, 0);
                gameObj.Add(myGameObject);
                slot++;
                if (slot > gameList.Count / 2)
                {
                    slot -= gameList.Count;
                }
            }
            bttnLength = gameObj.Count;
            distance = new float[bttnLength];
            distReposition = new float[bttnLength];
            // With the slot layout, the first two items sit at x 0 and 220, so the spacing is 220.
            // The game list needs at least two items for this index.
            bttnDistance = (int)Mathf.Abs(gameObj[1].GetComponent<RectTransform>().anchoredPosition.x - gameObj[0].GetComponent<RectTransform>().anchoredPosition.x);
            // Records the starting panel position so the first UpdateGameList call has no scroll
            // direction.
            oldCenterPosition = panel.position;
            ScrollGameListChange();
        }
        public void ShowGameTable(string gameZone, string gameName, string host, int port, string serverId)
        {
            Waiting.Start();

            // Only the chosen game's button is disabled, which stops repeated taps while the zone
            // switch runs.
            for (int i = 0; i < gameObj.Count; i++)
            {
                if (gameObj[i].name == gameZone)
                {
                    gameObj[i].gameObject.GetComponentInChildren<Button>().interactable = false;
                }
                else
                {
                    gameObj[i].gameObject.GetComponentInChildren<Button>().interactable = true;
                }
            }
            // Tai Xiu needs server approval first. The CHECK_JOIN_TAI_XIU reply does the switch or
            // enables the buttons again.
            if (gameZone == Utility.Config.SFS_ZONE_TAI_XIU)
            {
                CheckJoinTaiXiuZone();
                return;
            }
            // Set before the switch so that the loss of the old connection does not return the
            // player to Login.
            isPlayGame = true;
            JoinOtherZone(gameZone, host, port, serverId);
            GameUserData.setLastJoinZone(gameZone);
            GameUserData.setEnterGame(gameName);
        }
        private void OnConnection(BaseEvent evt)
        {
            // With an invitation pending, it logs into the invited zone with extra params: the
            // login type, the social id and name for any type other than "login", and an MD5 hash
            // of the stored password.
            if (invitationZone != string.Empty && (bool)evt.Params["success"])
            {
                ConnectionManager.Connection = sfs;
                String hash = Utility.Util.CalculateMD5Hash(GameUserData.getPassword());
                ISFSObject param = SFSObject.NewInstance();
                param.PutUtfString("type", GameUserData.getLoginType());
                if (GameUserData.getLoginType() != "login")
                {
                    param.PutUtfString("socialID", GameUserData.getSocialID());
                    param.PutUtfString("displayName", GameUserData.getSocialName());
                }
                param.PutUtfString("pass", hash);
                var zone = invitationZone == string.Empty ? Utility.Config.SFS_DEFAULT_ZONE : invitationZone;
                sfs.Send(new LoginRequest(GameUserData.getUserName(), GameUserData.getPassword(), zone, param));
            }
            else if ((bool)evt.Params["success"])
            {
                ConnectionManager.Connection = sfs;
                if (GameUserData.isLoginSocial())
                {
                    sfs.Send(new LoginRequest(GameUserData.getSocialID(), GameUserData.getPassword()));
                }
                else
                {
                    sfs.Send(new LoginRequest(GameUserData.getUserName(), GameUserData.getPassword()));
                }
            }
            else
            {
                // A failed connection shows an error dialog whose button runs BackLoginScreen.
                Waiting.Stop();
                modalPanel.Show("Có lỗi trong quá trình chơi game. Bạn vui lòng tải lại.", "Lỗi đăng nhập game", false, "Tải lại", BackLoginScreen);
            }
        }
        private void OnLogin(BaseEvent evt)
        {
            // An invitation login keeps the invited game name. Any other login marks the lobby
            // path for the GET_USER_INFO reply.
            if (invitationZone != string.Empty)
            {
                GameUserData.setEnterGame(invitationGameName);
            }
            else
            {
                isJoinLobbyRoom = true;
            }
            // Reports the player as online with the stored server id, then requests user info. Its
            // reply chooses the next step.
            StartCoroutine(UserFriends.ChangeState(UserFriends.USER_STATE_ONLINE, GameUserData.getGameServerId()));
            GetUserInfo();
        }
        private void OnLoginError(BaseEvent evt)
        {
            // Drops the new client and offers a reload through BackLoginScreen.
            sfs.Disconnect();
            Waiting.Stop();
            modalPanel.Show("Có lỗi trong quá trình chơi game. Bạn vui lòng tải lại.", "Lỗi đăng nhập game", false, "Tải lại", BackLoginScreen);
        }
        /// <summary>
        /// Wraps items first, then scales each one by its screen x. With width 1280, half is 640.
        /// At x 640 the scale is 1.2, which is above 1.15, so the active icon shows at 1 + 0.05 ×
        /// 0.11 / 0.05 = 1.11. At x 480 the scale is exactly 1.15, so the plain icon shows at 0.99.
        /// Items at x 110 or less, or off the right edge, return to scale 1.
        /// </summary>
        public void ScrollGameListChange()
        {
            
            UpdateGameList();
            float maxScale = 1.2f;
            float maxIconScale = 1.11f;
            float minScale = 1.15f;
            for (int i = 0; i < gameObj.Count; i++)
            {
                float iconX = gameObj[i].GetComponent<RectTransform>().position.x;
                GameEntity gameEntityComponent = gameObj[i].GetComponent<GameEntity>();
                // Screen.width / 2 is integer division, so an odd width such as 1281 gives 640.
                float halfScreenWidth = Screen.width / 2;
                if (iconX > 110 && iconX < Screen.width)
                {
                    float scale = maxScale - Math.Abs(halfScreenWidth - iconX) * (maxScale - 1f) / halfScreenWidth;

                    if (scale < 1)
                    {
                        scale = 1;
                    }
                    if (scale > minScale)
                    {
                        gameEntityComponent.imgIcon.sprite = gameList[i].iconActive;
                        float bigIconScale = 1 + (scale - minScale) * (maxIconScale - 1) / (maxScale - minScale);

                        gameEntityComponent.imgIcon.transform.localScale = new Vector3(bigIconScale, bigIconScale);
                    }
                    else
                    {
                        gameEntityComponent.imgIcon.sprite = gameList[i].icon;
                        gameEntityComponent.imgIcon.transform.localScale = new Vector3(0.99f, 0.99f);
                    }

                    gameObj[i].transform.localScale = new Vector3(scale, scale, 0);
                    
                }
                else
                {
                    gameObj[i].transform.localScale = new Vector3(1, 1, 0);
                    

                }
            }
        }
        /// <summary>
        /// An index of 1 opens the dialog for "KMK". Any other index opens it for "KMS". The dialog
        /// is found by its tag.
        /// </summary>
        public void btnNapTien_Click(int index)
        {

            King7NapTien napTienDialog = GameObject.FindGameObjectWithTag("NapTienDialog").GetComponent<King7NapTien>();
            napTienDialog.isCanvasOverlay = true;
            napTienDialog.Show(index==1? "KMK" : "KMS");
        }
        public void btnInbox_Click()
        {

            King7HopThu inboxDialog = GameObject.FindGameObjectWithTag("InboxDialog").GetComponent<King7HopThu>();
            inboxDialog.isCanvasOverlay = true;
            // Passes the cached unread count, so the dialog shows the value from the last count
            // reply.
            inboxDialog.Show(countEmailUnread);
        }

        public void btnSetting_Click()
        {
            settingDialog.isCanvasOverlay = true;
            settingDialog.Show();
        }

        public void btnMenu_Click()
        {
            menuDialog.Show();
        }
        public void QuitGame()
        {
            modalPanel.Show("Bạn có muốn thoát đăng nhập?", string.Empty, false, "Đồng ý", "Hủy", modalPanelOkClick, modalPanelCancelClick);
        }
        /// <summary>
        /// Removes this scene's listeners but keeps the connection open, then loads the profile
        /// scene.
        /// </summary>
        public void profile_Click()
        {

            Waiting.Start();
            sfs.RemoveAllEventListeners();
            AutoFade.LoadLevel("Syrevia ThongTin");
        }

        public void btnLeaderBoard_Click()
        {

            King7XepHang king7XepHang = GameObject.FindGameObjectWithTag("XepHangDialog").GetComponent<King7XepHang>();
            king7XepHang.Show();
        }
        /// <summary>
        /// Disconnects, turns off auto-login so the Login scene waits for input, and returns to
        /// Login.
        /// </summary>
        void modalPanelOkClick()
        {
            if (sfs != null)
            {
                sfs.RemoveAllEventListeners();
                sfs.Disconnect();
            }
            GameUserData.setIsAutoLogin(false);
            AutoFade.LoadLevel("Login");
        }
        void modalPanelCancelClick()
        {

        }
        /// <summary>
        /// Wraps carousel items across the ends. With 5 items spaced 220, the threshold is 220 × 5
        /// / 2 = 550. When the panel moved left and an item lies more than 550 left of the centre
        /// (say 560), it jumps 1100 to the right and lands 540 right of the centre. The mirror case
        /// handles rightward scrolling.
        /// </summary>
        public void UpdateGameList()
        {
            for (int i = 0; i < gameObj.Count; i++)
            {
                distReposition[i] = center.GetComponent<RectTransform>().position.x - gameObj[i].GetComponent<RectTransform>().position.x;
                distance[i] = Mathf.Abs(distReposition[i]);
                if (oldCenterPosition.x > panel.position.x && distReposition[i] > 220 * bttnLength / 2)
                {
                    float curX = gameObj[i].GetComponent<RectTransform>().anchoredPosition.x;
                    float curY = gameObj[i].GetComponent<RectTransform>().anchoredPosition.y;

                    Vector2 newAnchoredPos = new Vector2(curX + (bttnLength * bttnDistance), curY);
                    gameObj[i].GetComponent<RectTransform>().anchoredPosition = newAnchoredPos;
                }
                else if (oldCenterPosition.x < panel.position.x && distReposition[i] < -220 * bttnLength / 2)
                {
                    float curX = gameObj[i].GetComponent<RectTransform>().anchoredPosition.x;
                    float curY = gameObj[i].GetComponent<RectTransform>().anchoredPosition.y;

                    Vector2 newAnchoredPos = new Vector2(curX - (bttnLength * bttnDistance), curY);
                    gameObj[i].GetComponent<RectTransform>().anchoredPosition = newAnchoredPos;
                }
            }
            // Stores the current panel position as the base for the next direction test.
            oldCenterPosition = panel.position;

        }
        /// <summary>
        /// Each call closes a Time.deltaTime share of the gap between the panel's x and the target.
        /// At 60 fps that is about a sixtieth of the remaining distance, so repeated calls ease in.
        /// </summary>
        private void LerpToBttn(float position)
        {
            float newX = Mathf.Lerp(panel.anchoredPosition.x, position, Time.deltaTime * 1f);
            Vector2 newPosition = new Vector2(newX, panel.anchoredPosition.y);

            panel.anchoredPosition = newPosition;
        }

        #region XU LY INVITATION
        /// <summary>
        /// Handles a SmartFox invitation event by storing its params. It works the same way as the
        /// FRIEND_REQUEST_INVITE_GAME reply and is ignored while invites are blocked.
        /// </summary>
        private void OnInvitation(BaseEvent evt)
        {
            Waiting.Stop();
            if (!GameUserData.IsBlockInvite())
            {
                Sfs2X.Entities.Invitation.Invitation invitation = (Sfs2X.Entities.Invitation.Invitation)evt.Params["invitation"];
                string message = invitation.Params.GetUtfString("msg");
                invitationZone = invitation.Params.GetUtfString("zone_name");
                invitationGameName = invitation.Params.GetUtfString("gameName");
                invitationGameServerId = invitation.Params.ContainsKey("game_server_id") ? invitation.Params.GetUtfString("game_server_id") : Utility.Config.SFS_DEFAULT_HOST;
                invitationHost = invitation.Params.ContainsKey("host") ? invitation.Params.GetUtfString("host") : Utility.Config.SFS_DEFAULT_HOST;
                invitationPort = invitation.Params.ContainsKey("port") ? invitation.Params.GetInt("port") : Utility.Config.SFS_DEFAULT_TCP_PORT;
                invitationRoomID = invitation.Params.GetInt("roomID");
                invitationRoomPassword = invitation.Params.GetUtfString("password");

                modalPanel.Show(message, string.Empty, false, "Ừ thì vào", "Cứ từ từ", InvitationOK, InvitationCancel);
            }
        }
        void InvitationOK()
        {
            Waiting.Start();
            isPlayGame = true;
            // For an invitation to another zone, the client is replaced first, and the
            // GET_USER_INFO reply later calls InvitationJoinRoom. In the same zone, the join
            // request goes out at once.
            if (invitationZone != string.Empty && invitationZone != sfs.CurrentZone)
            {
                JoinOtherZone(invitationZone, invitationHost, invitationPort, invitationGameServerId);
            }
            else
            {
                InvitationJoinRoom();
            }
        }
        /// <summary>
        /// Sends the join for the invited room in the current zone. The password is added only when
        /// non-empty. Clearing the fields afterwards makes later logins take the lobby path.
        /// </summary>
        private void InvitationJoinRoom()
        {
            ISFSObject sfsObject = SFSObject.NewInstance();
            sfsObject.PutUtfString("zonename", sfs.CurrentZone);
            sfsObject.PutInt("roomid", invitationRoomID);
            sfsObject.PutUtfString("userID", GameUserData.getUserID());
            if (!string.IsNullOrEmpty(invitationRoomPassword))
            {
                sfsObject.PutUtfString("password", invitationRoomPassword);
            }
            ConnectionManager.SendRequest("USER_JOIN_ROOM", sfsObject);
            modalPanel.ClosePanel();
            invitationRoomPassword = string.Empty;
            invitationRoomID = -1;
            invitationZone = string.Empty;
            invitationGameName = string.Empty;
        }
        /// <summary>
        /// Clears the same invitation fields as InvitationJoinRoom, without joining anything.
        /// </summary>
        void InvitationCancel()
        {
            modalPanel.ClosePanel();
            invitationRoomPassword = string.Empty;
            invitationRoomID = -1;
            invitationZone = string.Empty;
            invitationGameName = string.Empty;
        }
        #endregion

        public void JoinOtherZone(string otherZone, string host, int port, string serverId)
        {
            // Listeners come off before the disconnect, so the old client's loss event never
            // reaches this controller.
            if (sfs != null)
            {
                sfs.RemoveAllEventListeners();
                sfs.Disconnect();
            }
            // A fresh client with thread-safe mode queues its events until FixedUpdate calls
            // ProcessEvents. It reuses the same response and invitation handlers and adds
            // connection and login handlers.
            sfs = new SmartFox();
            sfs.ThreadSafeMode = true;
            sfs.AddEventListener(SFSEvent.CONNECTION, OnConnection);
            sfs.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
            sfs.AddEventListener(SFSEvent.LOGIN, OnLogin);
            sfs.AddEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);
            sfs.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnResponse);
            sfs.AddEventListener(SFSEvent.INVITATION, OnInvitation);
            Sfs2X.Util.ConfigData cData = new Sfs2X.Util.ConfigData();
            // Connects with the configured default host, the given port and the zone. The stored
            // host, port and server id are later read by GetUserInfo and OnLogin.
            cData.Host = Utility.Config.SFS_DEFAULT_HOST;
            cData.Port = port;
            cData.Zone = otherZone;
            GameUserData.setSfsHost(Utility.Config.SFS_DEFAULT_HOST);
            GameUserData.setSfsPort(port);
            GameUserData.setGameServerId(serverId);
            sfs.Connect(cData);
        }
        public void ShowDialogPhone()
        {
            // Opens at most once: the new-member flag is cleared before the panel is popped from
            // scale 0 to 1 over 0.3 seconds.
            if (GameUserData.IsNewMember())
            {
                GameUserData.SetIsNewMember(false);
               
                    panelDialogPhone.SetActive(true);
                    panelDialogPhone.transform.GetChild(0).localScale = Vector3.zero;
                    StartCoroutine(Commons.MoveObjectToPos(panelDialogPhone.transform.GetChild(0).gameObject, panelDialogPhone.transform.GetChild(0).position, Vector3.one, 0.3f, true));
               
            }
        }
        public void HideDialogPhone()
        {
            // Closes only when the pointer is outside the inner content rect. World corners 0 and
            // 2 are the bottom-left and top-right of that rect.
            RectTransform rect = panelDialogPhone.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<RectTransform>();
            Vector2 mousePos = Input.mousePosition;
            var corners = new Vector3[4];
            rect.GetWorldCorners(corners);
            if (mousePos.x < corners[0].x || mousePos.x > corners[2].x || mousePos.y < corners[0].y || mousePos.y > corners[2].y)
            {
                StartCoroutine(AutoHideDialogPhone());
            }
        }
        public void SubmitPhone()
        {
            // Blank input and input that is not digits only each show a message and stop before
            // anything is sent.
            if (string.IsNullOrEmpty(txtPhone.text.Trim()))
            {
                modalPanel.Show("Chưa nhập số điện thoại", "Đóng", null);
                return;
            }
            var match = Regex.Match(txtPhone.text.Trim(), "^[0-9]+$", RegexOptions.IgnoreCase);
            if (!match.Success)
            {
                modalPanel.Show("Số điện thoại không đúng định dạng");
                return;
            }
            Waiting.Start();
            // Sends the update straight to the last joined room with an empty email and sex 0. The
            // UPDATE_USER_INFO reply shows the success message.
            CloseDialogPhone();
            ISFSObject sfsObject = SFSObject.NewInstance();
            sfsObject.PutUtfString("displayName", sfs.MySelf.GetVariable("DisplayName").GetStringValue());
            sfsObject.PutUtfString("mobile", txtPhone.text.Trim());
            sfsObject.PutUtfString("email", string.Empty);
            sfsObject.PutInt("sex", 0);
            sfs.Send(new ExtensionRequest("UPDATE_USER_INFO", sfsObject, sfs.LastJoinedRoom));
        }
        public void CloseDialogPhone()
        {
            StartCoroutine(AutoHideDialogPhone());
        }

        public IEnumerator AutoHideDialogPhone()
        {
            // Shrinks the panel's child to zero over 0.3 seconds and waits 0.4 seconds so the
            // shrink ends before the panel is turned off.
            panelDialogPhone.transform.localScale = Vector3.one;
            StartCoroutine(Commons.MoveObjectToPos(panelDialogPhone.transform.GetChild(0).gameObject, panelDialogPhone.transform.GetChild(0).position, Vector3.zero, 0.3f, true));
            yield return new WaitForSeconds(0.4f);
            panelDialogPhone.SetActive(false);
        }
        public void UpdateUserInfo_Success()
        {
             modalPanel.Show("Cập nhật số điện thoại thành công");
        }

        /// <summary>
        /// Runs once per frame until a game-types reply arrives. After about 30 seconds the
        /// countdown reaches zero and the failure count becomes 1. On the next frame the error
        /// dialog opens and the coroutine stops itself through the stored handle.
        /// </summary>
        private IEnumerator TryReconnect()
        {
            while (!isGetGameTypeSuccess)
            {
                _timeReconnectCountDown -= Time.deltaTime;
                
                if (reconectTime >= 1)
                {
                    Waiting.Stop();
                    if (reconnectCoroutine != null)
                    {
                        StopCoroutine(reconnectCoroutine);
                    }
                    modalPanel.Show("Không thể kết nối tới server. Bạn vui lòng kiểm tra lại thiết bị.", "Lỗi đăng nhập", false, "Đóng", BackLoginScreen);
                }
                else if (_timeReconnectCountDown <= 0)
                {
                    reconectTime++;
                }

                yield return null;
            }
        }
        /// <summary>
        /// Disconnects, stores the closed client in ConnectionManager and returns to Login.
        /// </summary>
        void BackLoginScreen()
        {
            Waiting.Start();
            sfs.RemoveAllEventListeners();
            sfs.Disconnect();
            ConnectionManager.Connection = sfs;
            AutoFade.LoadLevel("Login");
        }

        public void btnFriends_Click()
        {
            King7Friends friendsDialog = GameObject.FindGameObjectWithTag("FriendsDialog").GetComponent<King7Friends>();
            friendsDialog.isCanvasOverlay = true;
            friendsDialog.Show();
        }
        public void btnDoiThuong_Click()
        {
            // Opens the reward page only when its URL is set, the same test Awake uses to show the
            // button.
            if(!string.IsNullOrEmpty(GameUserData.GetWebDoiThuongUrl()))
            {
                Application.OpenURL(GameUserData.GetWebDoiThuongUrl());
            }
           
        }
        public void btnFreeSiling_Click()
        {
            king7FreeCash.FreeSiling_Show();
        }
        public void CheckJoinTaiXiuZone()
        {
            ISFSObject pms = SFSObject.NewInstance();
            // Asks the server whether the player may enter the named Tai Xiu room. The reply is
            // handled in the CHECK_JOIN_TAI_XIU branch.
            pms.PutUtfString("taiXiuRoomName", "05U0BA1X");
            ConnectionManager.SendRequest("CHECK_JOIN_TAI_XIU", pms);
        }
        /// <summary>
        /// Called on the Tai Xiu zone after login. It sends room id -1 with the room name and
        /// currency "KMK", and the USER_JOIN_ROOM reply loads the table scene.
        /// </summary>
        public void JoinTaiXiuRoom()
        {
            Waiting.Start();
            ISFSObject sfso = SFSObject.NewInstance();
            sfso.PutUtfString("zonename", sfs.CurrentZone);
            sfso.PutInt("roomid", -1);
            sfso.PutUtfString("taiXiuRoomName", "05U0BA1X");
            sfso.PutUtfString("currencyCode", "KMK");
            ConnectionManager.SendRequest("USER_JOIN_ROOM", sfso);

        }

        #region THONG BAO CHO MAN HINH CHO TAO QUAN
        /// <summary>
        /// Requests notices at the configured priority. BindThongBao takes only replies that carry
        /// the same priority.
        /// </summary>
        public void GetThongBaoNotification()
        {
            ISFSObject pms = SFSObject.NewInstance();
            pms.PutInt("newsType", 0);/// 0: thong bao; 1: game
            pms.PutInt("newsPriority", newsPrirorityNotification);
            ConnectionManager.SendRequest("GET_THONG_BAO", pms);

        }
        public void BindThongBao(ISFSObject pms)
        {
            // Replies with no priority or a different priority return early, so they never replace
            // the current list.
            if (!pms.ContainsKey("newsPriority"))
            {
                return;
            }
            if (pms.GetInt("newsPriority") != newsPrirorityNotification)
            {
                return;
            }
            lstThongBao.Clear();
            var arrNewsId = pms.GetIntArray("arrNewsId");
            var arrNewsTitle = pms.GetUtfStringArray("arrNewsTitle");
            var arrNewsDes = pms.GetUtfStringArray("arrNewsDes");
            var arrNewsDate = pms.GetUtfStringArray("arrNewsDate");

            // The title array sets the count. The id, description and date arrays must be at least
            // that long.
            for (int i = 0; i < arrNewsTitle.Length; i++)
            {
                NewsItem newsItem = new NewsItem();
                newsItem.id = arrNewsId[i];
                newsItem.title = arrNewsTitle[i];
                newsItem.des = arrNewsDes[i];
                newsItem.date = arrNewsDate[i];
                lstThongBao.Add(newsItem);
            }
            ShowThongBaoPanel();
        }
        public void ShowThongBaoPanel()
        {
            // No notice is shown while app review is unfinished.
            if (GameUserData.IsAppReviewFinished() ==  false)
            {
                return;
            }
            if (lstThongBao.Count == 0)
            {
                return;
            }
            // Shows the first notice not yet shown this session and not hidden by the player. With
            // three notices and the second hidden, the first shows now and the third after it
            // closes.
            for (int i = 0; i < lstThongBao.Count; i++)
            {
                if (!lstThongBao[i].isShowed && !GameUserData.IsHideNew(lstThongBao[i].id))
                {
                    hideNewsId = lstThongBao[i].id;
                    lstThongBao[i].isShowed = true;
                    txtThongBaoTitle.text = lstThongBao[i].title;
                    txtThongBaoContent.text = lstThongBao[i].des;
                    txtThongBaoDate.text = lstThongBao[i].date;
                    // Clearing the new-member flag here means ShowDialogPhone, which checks that
                    // flag, will not open afterwards.
                    GameUserData.SetIsNewMember(false);
                    panelThongBao.SetActive(true);
                    panelThongBao.transform.GetChild(0).localScale = Vector3.zero;
                    StartCoroutine(Commons.MoveObjectToPos(panelThongBao.transform.GetChild(0).gameObject, panelThongBao.transform.GetChild(0).position, Vector3.one, 0.3f, true));
                    return;
                }
            }
        }
        /// <summary>
        /// Saves the current notice as hidden, resets the toggle for the next notice, then closes
        /// the panel.
        /// </summary>
        public void HideThongBaoPanel()
        {
            GameUserData.SetHideThongBao(hideNewsId);
            tlHideThongBao.isOn = false;
            StartCoroutine(AutoHideThongBaoPanel());
        }
        public void CloseThongBaoPanel()
        {
            StartCoroutine(AutoHideThongBaoPanel());
        }

        /// <summary>
        /// Shrinks the panel over 0.3 seconds and turns it off after 0.4 seconds. It then calls
        /// ShowThongBaoPanel, so notices appear one after another until none is left.
        /// </summary>
        public IEnumerator AutoHideThongBaoPanel()
        {
            panelThongBao.transform.localScale = Vector3.one;
            StartCoroutine(Commons.MoveObjectToPos(panelThongBao.transform.GetChild(0).gameObject, panelThongBao.transform.GetChild(0).position, Vector3.zero, 0.3f, true));
            yield return new WaitForSeconds(0.4f);
            panelThongBao.SetActive(false);
            ShowThongBaoPanel();
        }
        #endregion
    }
}
