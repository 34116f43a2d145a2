/*
 * Drives the menu and settings dialogs of the game-list screen through the shared SceneTest base.
 * Each test calls Open and taps buttons, either by invoking their onClick events or by calling the
 * controller c's handlers. It then checks the active scene, dialog visibility, stored preferences
 * and the commands the scene's server received. A tap outside a dialog is simulated by setting the
 * static Input.mousePosition before calling the close handler, and GameListScene.Frames then
 * advances the animation that follows. Static stub fields such as Application.hasQuit and
 * Application.lastOpenedURL are reset inside a test before it asserts on them.
 */
using System.Collections.Generic;
using Scripts.Network;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuDialogTests : SceneTest
{
    [Fact]
    public void TapOpensSecondTapCloses()
    {
        Open();
        c.btnMenu_Click();
        Assert.True(scene.Menu.dialogObject.activeSelf);
        c.btnMenu_Click();
        Assert.False(scene.Menu.dialogObject.activeSelf);
    }

    [Theory]
    [InlineData("ThongBao", "Syrevia ThongBao")]
    [InlineData("HopThu", "Syrevia HopThu")]
    [InlineData("Profile", "Syrevia ThongTin")]
    [InlineData("LuatChoi", "Syrevia LuatChoi")]
    [InlineData("XepHang", "Syrevia XepHang")]
    [InlineData("DangXuat", "Login")]
    public void SceneEntriesLoadTheirScene(string entry, string expected)
    {
        Open();
        c.btnMenu_Click();
        // Each menu entry is looked up as a public MenuDialog field named btn plus the entry, such
        // as btnXepHang. A missing field makes GetField return null, and the test then fails with
        // a NullReferenceException.
        Button button = (Button)typeof(MenuDialog).GetField("btn" + entry).GetValue(scene.Menu);
        button.onClick.Invoke();
        Assert.Equal(expected, ActiveScene);
        // Only logging out (DangXuat, which lands on Login) tears down the connection; every other
        // entry keeps it for the scene it opens.
        Assert.Equal(entry != "DangXuat", ConnectionManager.IsInitialized);
        // The left screen's handlers no longer act: a lost connection leaves the new scene as it is.
        scene.Server.Stop();
        ConnectionManager.Connection.ProcessEvents();
        Assert.Equal(expected, ActiveScene);
    }

    [Fact]
    public void DialogEntriesOpenTheirDialogAndCloseTheMenu()
    {
        Open();
        c.btnMenu_Click();
        scene.Menu.btnGopY.onClick.Invoke();
        Assert.True(scene.Dialogs["GopYDialog"].dialogObject.activeSelf);
        Assert.False(scene.Menu.dialogObject.activeSelf);
        // The GopY entry closed the menu, so the menu is reopened before the settings entry can be
        // tapped.
        c.btnMenu_Click();
        scene.Menu.btnCaiDat.onClick.Invoke();
        Assert.True(scene.Setting.settingDialogObject.activeSelf);
        Assert.False(scene.Menu.dialogObject.activeSelf);
    }

    [Fact]
    public void TapOutsideClosesAfterTheShrinkTapInsideDoesNot()
    {
        Open();
        c.btnMenu_Click();
        // 540,960 counts as inside the menu, so this HideMenu leaves the menu open even after 30
        // frames; 100,100 below is outside.
        Input.mousePosition = new Vector3(540, 960);
        scene.Menu.HideMenu();
        GameListScene.Frames(30);
        Assert.True(scene.Menu.dialogObject.activeSelf);
        Input.mousePosition = new Vector3(100, 100);
        scene.Menu.HideMenu();
        GameListScene.Frames(18);
        Assert.True(scene.Menu.dialogObject.activeSelf);
        // After 18 frames the first child has shrunk to zero scale while the dialog is still
        // active, and within the next 5 frames it is deactivated, so the close lands between frame
        // 19 and frame 23 after the tap.
        Assert.Equal(0, scene.Menu.dialogObject.transform.GetChild(0).localScale.x);
        GameListScene.Frames(5);
        Assert.False(scene.Menu.dialogObject.activeSelf);
    }
}

public class SettingDialogTests : SceneTest
{
    /// <summary>
    /// The order is sound, vibrate, block invite, matching the expected sprite-name arrays below.
    /// </summary>
    Image[] Icons()
    {
        return new[] { scene.Setting.iconSound, scene.Setting.iconVibrate, scene.Setting.iconBlockInvite };
    }

    [Fact]
    public void SwitchesFlipTheStoredSettingsAndTheirIcons()
    {
        Open(() => GameUserData.SetVibrate());
        AudioSource source = new GameObject("Music").AddComponent<AudioSource>();
        SettingDialog.audioSourceList = new List<AudioSource> { source };
        Assert.Equal(1, source.volume);
        c.btnSetting_Click();
        // After the seeding call in Open, the vibrate switch starts off while sound and block
        // invite start with setting_on.
        Assert.Equal(new[] { "setting_on", "setting_off", "setting_on" }, System.Array.ConvertAll(Icons(), icon => icon.sprite.name));

        scene.Setting.btnSound.onClick.Invoke();
        scene.Setting.btnVibrate.onClick.Invoke();
        scene.Setting.btnBlockInvite.onClick.Invoke();
        Assert.False(GameUserData.IsSoundOn());
        Assert.True(GameUserData.IsVibrateOn());
        Assert.True(GameUserData.IsBlockInvite());
        // Each tap flips its setting. The block-invite icon reads the other way round: it shows
        // setting_off once invites are blocked.
        Assert.Equal(new[] { "setting_off", "setting_on", "setting_off" }, System.Array.ConvertAll(Icons(), icon => icon.sprite.name));
        Assert.Equal(0, source.volume);

        // Assigning a new list applies the current sound setting straight away, so a source added
        // after sound was switched off starts at volume 0.
        AudioSource other = new GameObject("Effects").AddComponent<AudioSource>();
        SettingDialog.audioSourceList = new List<AudioSource> { other };
        Assert.Equal(0, other.volume);
    }

    [Fact]
    public void LinksOpenDialogsHotlineAndForum()
    {
        Open();
        c.btnSetting_Click();
        scene.Setting.btnLuatChoi.onClick.Invoke();
        scene.Setting.btnGopY.onClick.Invoke();
        Assert.True(scene.Dialogs["LuatChoiDialog"].dialogObject.activeSelf);
        Assert.True(scene.Dialogs["GopYDialog"].dialogObject.activeSelf);
        scene.Setting.btnTroGiup.onClick.Invoke();
        Assert.Equal("tel://19001234", Application.lastOpenedURL);

        Application.lastOpenedURL = null;
        // With an empty hotline number the help button opens nothing. With no fan page stored, the
        // forum button shows the upgrade notice instead of opening a URL.
        PlayerPrefs.SetString("cskhNumber", "");
        scene.Setting.btnTroGiup.onClick.Invoke();
        scene.Setting.btnDienDan.onClick.Invoke();
        Assert.Null(Application.lastOpenedURL);
        Assert.Equal("Diễn đàn đang được nâng cấp. Mời bạn ghé thăm sau.", ModalMessage);
        GameUserData.SetFanPage("http://forum.example/");
        scene.Setting.btnDienDan.onClick.Invoke();
        Assert.Equal("http://forum.example/", Application.lastOpenedURL);
    }

    [Fact]
    public void QuitConfirmedSendsOfflineDisconnectsAndQuits()
    {
        Open();
        c.btnSetting_Click();
        // hasQuit is static and may still be set, so it is cleared before the cancel path is
        // checked.
        Application.hasQuit = false;
        scene.Setting.btnLogout.onClick.Invoke();
        scene.Modal.btnCancel.onClick.Invoke();
        Assert.False(Application.hasQuit);
        scene.Setting.btnLogout.onClick.Invoke();
        scene.Modal.btnOk.onClick.Invoke();
        // A confirmed quit sends PLAYER_CHANGE_STATE as its last command, then drops the
        // connection and quits.
        Assert.Equal("PLAYER_CHANGE_STATE", scene.Server.Received[^1]);
        Assert.False(ConnectionManager.IsInitialized);
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void TapOutsideCloses()
    {
        Open();
        c.btnSetting_Click();
        // With isCanvasOverlay false, 540,960 counts as inside the panel and 900,960 as outside.
        scene.Setting.isCanvasOverlay = false;
        Input.mousePosition = new Vector3(540, 960);
        scene.Setting.ClosePanel();
        GameListScene.Frames(30);
        Assert.True(scene.Setting.settingDialogObject.activeSelf);
        Input.mousePosition = new Vector3(900, 960);
        scene.Setting.ClosePanel();
        GameListScene.Frames(30);
        Assert.False(scene.Setting.settingDialogObject.activeSelf);
    }

    [Fact]
    public void AwakeWithoutConnectionLoadsLogin()
    {
        GameListScene.Start();
        ConnectionManager.Connection.Disconnect();
        // The assert follows AddComponent directly, so the missing connection must be noticed
        // while the component is being created, and Login must be loaded at that point.
        new GameObject("Setting").AddComponent<SettingDialog>();
        Assert.Equal("Login", ActiveScene);
    }
}
