/*
 * Shows and hides a pop-up menu panel whose buttons load another scene, open another dialog, or
 * log out. Show toggles the panel. A call while it is open closes it at once. An opening call
 * rewires every button and animates the first child of dialogObject up from zero scale. Before
 * each scene load, all event listeners on the shared connection are cleared, and logout also
 * disconnects. Hide and HideMenu close the panel with a shrink animation, and HideMenu does so
 * only when the pointer lies outside the panel's rectangle.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Sfs2X;
using Sfs2X.Entities;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Scripts.Network;

public class MenuDialog : MonoBehaviour
{
    public Button btnThongBao;
    public Button btnGopY;
    public Button btnHopThu;
    public Button btnCaiDat;
    public Button btnProfile;
    public Button btnLuatChoi;
    public Button btnDangXuat;
    public Button btnXepHang;
    public GameObject dialogObject;
    private static MenuDialog dialog;
	
	/// <summary>
	/// Looks up the first MenuDialog in the scene on first use and caches it in the static field.
	/// Unity's overloaded bool test treats a destroyed object as false, so a stale reference after
	/// a scene change triggers a fresh lookup.
	/// </summary>
	public static MenuDialog Instance()
	{
		if ( !dialog)
		{
			dialog = FindObjectOfType(typeof (MenuDialog)) as MenuDialog;
		} 
		 
		return dialog;
	}
	
	public void Show(){
		if (dialogObject.activeSelf) {
			dialogObject.SetActive(false);
		}else{
		 
		// Listeners are cleared before being added so that opening the menu repeatedly never
		// stacks duplicate handlers on one button.
		btnThongBao.onClick.RemoveAllListeners();
	    btnGopY.onClick.RemoveAllListeners();
	    btnHopThu.onClick.RemoveAllListeners();
	    btnCaiDat.onClick.RemoveAllListeners();
	    btnProfile.onClick.RemoveAllListeners();
	    btnLuatChoi.onClick.RemoveAllListeners();
	    btnDangXuat.onClick.RemoveAllListeners();
		btnXepHang.onClick.RemoveAllListeners();
		
		btnThongBao.onClick.AddListener(() => {BtnThongBaoClick();});
	    btnGopY.onClick.AddListener(() => {BtnGopYClick();});
	    btnHopThu.onClick.AddListener(() => {BtnHopThuClick();});
	    btnCaiDat.onClick.AddListener(() => {BtnCaiDatClick();});
	    btnProfile.onClick.AddListener(() => {BtnProfileClick();});
	    btnLuatChoi.onClick.AddListener(() => {BtnLuatChoiClick();});
	    btnDangXuat.onClick.AddListener(() => {BtnDangXuatClick();});
		btnXepHang.onClick.AddListener(() => {BtnXepHangClick();});
		
		dialogObject.SetActive(true);
		// The panel starts at zero scale and is handed to MoveObjectToPos with a Vector3.one
		// target and 0.3f.
		dialogObject.transform.GetChild (0).localScale = Vector3.zero;
		StartCoroutine(Syrevia.Commons.MoveObjectToPos(dialogObject.transform.GetChild (0).gameObject, dialogObject.transform.GetChild (0).position, Vector3.one, 0.3f, true, false, 0));
		}
	}
	
	void Start() {
		
	}
	
	void Update() {
		
	}
	
	void BtnThongBaoClick(){
		// Connection listeners are dropped before the scene changes, so handlers registered by
		// objects in this scene are not called after the load.
		ConnectionManager.Connection.RemoveAllEventListeners ();
		AutoFade.LoadLevel("Syrevia ThongBao");
		dialogObject.SetActive(false);
	}
	 
	void BtnGopYClick(){
		// Throws NullReferenceException if no object carries the GopYDialog tag.
		GopYDialog gopY = GameObject.FindGameObjectWithTag("GopYDialog").GetComponent<GopYDialog>();
		gopY.Show();
		GameObject child = gopY.transform.GetChild (0).gameObject;
		child.SetActive(true);
		dialogObject.SetActive(false);
	}
	
	void BtnHopThuClick(){
		ConnectionManager.Connection.RemoveAllEventListeners ();
		AutoFade.LoadLevel("Syrevia HopThu");
		dialogObject.SetActive(false);
	}
	
	void BtnCaiDatClick(){
		 
		SettingDialog settingDialog = GameObject.FindGameObjectWithTag("SettingControl").GetComponent<SettingDialog>();
		settingDialog.Show();
		GameObject child = settingDialog.transform.GetChild (0).gameObject;
		child.SetActive(true);
		dialogObject.SetActive(false);
	}
	
	void BtnProfileClick(){
		ConnectionManager.Connection.RemoveAllEventListeners ();
		AutoFade.LoadLevel("Syrevia ThongTin");
		dialogObject.SetActive(false);
	}
	
	void BtnLuatChoiClick(){
		ConnectionManager.Connection.RemoveAllEventListeners ();
		AutoFade.LoadLevel("Syrevia LuatChoi");
		dialogObject.SetActive(false);
	}
	
	/// <summary>
	/// Clears listeners, then closes the server connection, and only then returns to the Login
	/// scene.
	/// </summary>
	void BtnDangXuatClick(){
		ConnectionManager.Connection.RemoveAllEventListeners ();
		ConnectionManager.Connection.Disconnect ();
		AutoFade.LoadLevel("Login");
		dialogObject.SetActive(false);
	}
	
	void BtnXepHangClick(){
		ConnectionManager.Connection.RemoveAllEventListeners ();
		AutoFade.LoadLevel("Syrevia XepHang");
		dialogObject.SetActive(false);
	}
	
	/// <summary>
	/// As an iterator this runs only through StartCoroutine, and a plain call does nothing. The 0.4
	/// s wait outlasts the 0.3 s shrink, so the panel is deactivated only after the animation has
	/// run.
	/// </summary>
	public IEnumerator Hide(){
		dialogObject.transform.GetChild (0).localScale = Vector3.one;
		StartCoroutine(Syrevia.Commons.MoveObjectToPos(dialogObject.transform.GetChild (0).gameObject, dialogObject.transform.GetChild (0).position, Vector3.zero, 0.3f, true, false, 0));
		
		yield return new WaitForSeconds(0.4f);
		 
		dialogObject.SetActive(false);
	}
	
	public void HideMenu() {
		RectTransform rt = dialogObject.transform.GetChild (0).GetComponent<RectTransform> ();
		// Input.mousePosition is in screen pixels and is compared directly with world corners. For
		// a Screen Space - Overlay canvas these coincide.
		Vector2 mousePos = Input.mousePosition;
		 
		Vector3[] corners = new Vector3[4];
		// Corners come bottom-left, top-left, top-right, bottom-right, so corners[0] holds the
		// minimum and corners[2] the maximum.
		rt.GetWorldCorners(corners);
		
		// Example: with corners (100,200) and (500,700), a click at (50,300) fails x >= 100, so
		// the menu hides. A click at (300,400) is inside, and nothing happens.
		if(mousePos.x < corners[0].x || mousePos.x > corners[2].x || mousePos.y < corners[0].y || mousePos.y > corners[2].y){
			StartCoroutine(Hide());
		}
	}
}
