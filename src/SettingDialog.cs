/*
 * Runs a settings panel that toggles sound, vibration and invite blocking, opens help, forum,
 * feedback and rules, and confirms logout. Show closes the panel if it is open. Otherwise it
 * refreshes the three toggle icons from GameUserData, rebinds every button, moves this object to
 * the end of its siblings and scales the panel in. Sound state is pushed to a static list of
 * AudioSources shared by all instances. ClosePanel and Hide shrink the panel away when a click
 * lands outside it. Awake sends the player to the Login scene when no connection has been
 * initialized.
 */
using UnityEngine;
using System.Collections;
using Sfs2X;
using Sfs2X.Entities;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine.UI;
 
using Scripts.Network;
using System.Collections.Generic;
using Syrevia.Game;
using System;

public class SettingDialog : MonoBehaviour
{
    public Button btnSound;
    public Button btnVibrate;
	public Button btnBlockInvite;
    public Button btnLuatChoi;
    public Button btnTroGiup;
    public Button btnLogout;
    public Button btnDienDan;
    public Button btnGopY;
    public Image iconSound, iconVibrate, iconBlockInvite;
    public GameObject settingDialogObject;
    public ModelStyle Style;
    public GameObject background, bgTitle;
	private static SettingDialog settingDialog;
    private SmartFox sfs;
    private ModalPanel modalPanel;
	
	/// <summary>
	/// A static list shared across scenes and instances. Assigning a new list sets each source's
	/// volume to 1 or 0 from the stored sound setting. Adding to the list returned by the getter
	/// does not.
	/// </summary>
	private static List<AudioSource> _audioSourceList = new List<AudioSource> ();
	public static List<AudioSource> audioSourceList{
		get{ 
			return _audioSourceList; 
		}
		set{
			_audioSourceList = value;
			
			for(int i=0;i<_audioSourceList.Count;i++){
				_audioSourceList[i].volume = (GameUserData.IsSoundOn() ? 1 : 0);
			}
		}
	}
	
	public static SettingDialog Instance()
	{
		if ( !settingDialog)
		{
			settingDialog = FindObjectOfType(typeof (SettingDialog)) as SettingDialog;
		} 
		 
		return settingDialog;
	}
	
    /// <summary>
    /// The connection is cached only if ConnectionManager is initialized. Otherwise the Login scene
    /// is loaded and the method returns before sfs is set.
    /// </summary>
    void Awake()
    {
       
		if(ConnectionManager.IsInitialized){
			sfs=ConnectionManager.Connection;
		}else{
			AutoFade.LoadLevel("Login");
			return;
		}
    }
	
	/// <summary>
	/// Passed on to the feedback and rules dialogs. ClosePanel uses it to choose the space in which
	/// the mouse position is measured.
	/// </summary>
	public bool isCanvasOverlay;
	
	public void Show(){
		if (settingDialogObject.activeSelf) {
			settingDialogObject.SetActive(false);
		}else{
		// modalPanel is fetched here, so the logout and forum handlers, which are wired only by
		// Show, always have it set.
		modalPanel = ModalPanel.Instance();

        iconSound.sprite = (GameUserData.IsSoundOn())
                               ? Resources.Load<Sprite>("Sprites/Game/setting_on")
                               : Resources.Load<Sprite>("Sprites/Game/setting_off");
				
		iconVibrate.sprite = (GameUserData.IsVibrateOn())
                               ? Resources.Load<Sprite>("Sprites/Game/setting_on")
                               : Resources.Load<Sprite>("Sprites/Game/setting_off");
							   
		// Invite blocking is shown inverted: the "on" sprite means invites are allowed.
		iconBlockInvite.sprite = (GameUserData.IsBlockInvite())
                               ? Resources.Load<Sprite>("Sprites/Game/setting_off")
                               : Resources.Load<Sprite>("Sprites/Game/setting_on"); 
		
		 
		btnSound.onClick.RemoveAllListeners();
	    btnVibrate.onClick.RemoveAllListeners();
		btnBlockInvite.onClick.RemoveAllListeners();
	    btnLogout.onClick.RemoveAllListeners();
	    btnGopY.onClick.RemoveAllListeners();
	    btnLuatChoi.onClick.RemoveAllListeners();
	    btnTroGiup.onClick.RemoveAllListeners();
	    btnDienDan.onClick.RemoveAllListeners();
	 
		btnSound.onClick.AddListener(() => {BtnSoundClick();});
	    btnVibrate.onClick.AddListener(() => {BtnVibrateClick();});
		btnBlockInvite.onClick.AddListener(() => {BtnBlockInviteClick();});
        btnLogout.onClick.AddListener(() => {BtnLogoutClick();});
	    btnGopY.onClick.AddListener(() => {BtnGopYClick();});
	    btnLuatChoi.onClick.AddListener(() => {BtnLuatChoiClick();});
	    btnTroGiup.onClick.AddListener(() => {BtnTroGiupClick();});
	    btnDienDan.onClick.AddListener(() => {BtnDienDanClick();});
	 
		settingDialogObject.SetActive(true);
		settingDialogObject.transform.GetChild (0).localScale = Vector3.zero;
		
        // This is the component's own transform, not settingDialogObject. Becoming the last
        // sibling makes it draw above its sibling UI elements.
        transform.SetAsLastSibling();
		
			 StartCoroutine(Syrevia.Commons.MoveObjectToPos(settingDialogObject.transform.GetChild (0).gameObject, settingDialogObject.transform.GetChild (0).position, Vector3.one, 0.3f, true, false, 0));
		}
	}
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    
	void BtnBlockInviteClick(){
		GameUserData.SetBlockInvite();
		// Re-reads the setting after the change and uses the same inverted icon mapping as Show.
		iconBlockInvite.sprite = (GameUserData.IsBlockInvite())
                               ? Resources.Load<Sprite>("Sprites/Game/setting_off")
                               : Resources.Load<Sprite>("Sprites/Game/setting_on");
	}
	
    void BtnSoundClick()
    {
		GameUserData.SetSound();
        iconSound.sprite = (GameUserData.IsSoundOn())
                               ? Resources.Load<Sprite>("Sprites/Game/setting_on")
                               : Resources.Load<Sprite>("Sprites/Game/setting_off");
		// Applies the new volume to every registered source right away, so sound stops or resumes
		// without reloading the scene.
		for(int i=0;i<_audioSourceList.Count;i++){
				_audioSourceList[i].volume = (GameUserData.IsSoundOn() ? 1 : 0);
		}
    }

    void BtnVibrateClick()
    {
		GameUserData.SetVibrate();
        iconVibrate.sprite = (GameUserData.IsVibrateOn())
                               ? Resources.Load<Sprite>("Sprites/Game/setting_on")
                               : Resources.Load<Sprite>("Sprites/Game/setting_off");
    }

    void BtnLogoutClick()
    {
        // LogoutConfirm is passed to the modal as its callback.
        modalPanel.Show("Bạn chắc chắn muốn thoát game ?", string.Empty, false, "Thoát thôi", "Nghĩ đã", LogoutConfirm);
    }
	
	void BtnGopYClick()
    {
		GopYDialog gopY = GameObject.FindGameObjectWithTag("GopYDialog").GetComponent<GopYDialog>();
		gopY.isCanvasOverlay = isCanvasOverlay;
		gopY.Show();
    }
	
	void BtnLuatChoiClick()
    {
		King7LuatChoi luatChoi = GameObject.FindGameObjectWithTag("LuatChoiDialog").GetComponent<King7LuatChoi>();
		luatChoi.isCanvasOverlay = isCanvasOverlay;
		luatChoi.Show();
    }
	
	void BtnTroGiupClick()
    {
		if (!String.IsNullOrEmpty(GameUserData.GetCSKHNumber())) {
			Application.OpenURL("tel://" + GameUserData.GetCSKHNumber());
		}
    }

    void BtnDienDanClick()
    {
		if(String.IsNullOrEmpty(GameUserData.GetFanPage()))
		{
			modalPanel.Show("Diễn đàn đang được nâng cấp. Mời bạn ghé thăm sau.", "Thông Báo", false, "Đóng");
		}else{
			Application.OpenURL(GameUserData.GetFanPage());
		}
            
    }

    void LogoutConfirm()
    {
		// Starts the offline-state coroutine on this object, then clears listeners and disconnects
		// before quitting. Application.Quit has no effect inside the editor.
		StartCoroutine(UserFriends.ChangeState(UserFriends.USER_STATE_OFFLINE, GameUserData.getSfsHost()));
		ConnectionManager.Connection.RemoveAllEventListeners ();
		ConnectionManager.Connection.Disconnect();
		Application.Quit();
    }
	
	public void ClosePanel() {  

		// The hit-test rectangle is the RectTransform three levels below settingDialogObject, not
		// its first child.
		RectTransform rt = settingDialogObject.transform.GetChild (0).GetChild (0).GetChild (0).GetComponent<RectTransform> ();
		// With a camera-rendered canvas the pointer is converted through Camera.main into world
		// space. The assignment to Vector2 drops z, so only x and y are compared with the corners.
		Vector2 mousePos = isCanvasOverlay?Input.mousePosition
            				: Camera.main.ScreenToWorldPoint(Input.mousePosition);
		 
		Vector3[] corners = new Vector3[4];
		rt.GetWorldCorners(corners);
		
		if(mousePos.x < corners[0].x || mousePos.x > corners[2].x || mousePos.y < corners[0].y || mousePos.y > corners[2].y){
			StartCoroutine(Hide());
		}
	}
	
	public IEnumerator Hide(){
		
		settingDialogObject.transform.GetChild (0).localScale = Vector3.one;
		StartCoroutine(Syrevia.Commons.MoveObjectToPos(settingDialogObject.transform.GetChild (0).gameObject, settingDialogObject.transform.GetChild (0).position, Vector3.zero, 0.3f, true, false, 0));
		
		// The 0.4 s wait lets the 0.3 s shrink finish before deactivation. This method must be run
		// with StartCoroutine.
		yield return new WaitForSeconds(0.4f);
		settingDialogObject.SetActive(false);
	}
	
	IEnumerator LoadConfig(){
		WWW www = new WWW("http://gameinfo.example/static/info");
		
        // Yields until the request completes, then passes the raw response text on.
        yield return www;
        LoadConfigSuccess(www.text);
	}

private void LoadConfigSuccess(string json){
		try{
			JSONObject jsonObject = new JSONObject(json, -2, false, false);
			if(jsonObject.HasField("fanpage")){
				if(!String.IsNullOrEmpty(jsonObject["fanpage"].ToString())){
					// The double quotes in the serialized value are stripped. For example,
					// {"fanpage":"abc"} yields abc.
					GameUserData.SetFanPage(jsonObject["fanpage"].ToString().Replace("\"",""));
					Application.OpenURL(GameUserData.GetFanPage());
				}
			}
		}catch(Exception){
			
		}
}
}
