/*
 * Stores each bool as the int 1 or 0 through GetBool and SetBool. The toggles for sound, vibration
 * and invites read the current value, then write its opposite. Host, port and the settings fall
 * back to defaults when no value is stored. The login values that the Login scene writes are read
 * back under the same keys.
 */
using UnityEngine;

/// <summary>
/// The player's stored data, kept in PlayerPrefs. The login values are written by the Login scene
/// under the keys read here.
/// </summary>
public static class GameUserData
{
    static bool GetBool(string key, bool defaultValue)
    {
        // Once a value is stored, only 1 reads as true and the default no longer applies. A stored
        // 2 reads as false even where the default is true.
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    // Settings: sound and vibration start on, invites start allowed. Each Set...() flips its value.
    public static bool IsSoundOn()
    {
        return GetBool("sound", true);
    }

    public static void SetSound()
    {
        // The current value is read and then its opposite is written, so two calls return to the
        // starting value.
        SetBool("sound", !IsSoundOn());
    }

    public static bool IsVibrateOn()
    {
        return GetBool("vibrate", true);
    }

    public static void SetVibrate()
    {
        SetBool("vibrate", !IsVibrateOn());
    }

    public static bool IsBlockInvite()
    {
        return GetBool("blockInvite", false);
    }

    public static void SetBlockInvite()
    {
        SetBool("blockInvite", !IsBlockInvite());
    }

    public static bool IsHideNew(int newsId)
    {
        // Each news item has its own key: id 3 uses hideNews3. Nothing in this class sets the key
        // back to false.
        return GetBool("hideNews" + newsId, false);
    }

    public static void SetHideThongBao(int newsId)
    {
        SetBool("hideNews" + newsId, true);
    }

    public static bool IsLoadNotification()
    {
        return GetBool("loadNotification", true);
    }

    public static void SetLoadNotification(bool value)
    {
        SetBool("loadNotification", value);
    }

    public static bool IsNewMember()
    {
        return GetBool("isNewMember", false);
    }

    public static void SetIsNewMember(bool value)
    {
        SetBool("isNewMember", value);
    }

    public static string getSfsHost()
    {
        // When nothing is stored, the host and port below come from Config's defaults, so
        // setSfsHost and setSfsPort override them only after a call.
        return PlayerPrefs.GetString("sfsHost", Utility.Config.SFS_DEFAULT_HOST);
    }

    public static void setSfsHost(string host)
    {
        PlayerPrefs.SetString("sfsHost", host);
    }

    public static int getSfsPort()
    {
        return PlayerPrefs.GetInt("sfsPort", Utility.Config.SFS_DEFAULT_TCP_PORT);
    }

    public static void setSfsPort(int port)
    {
        PlayerPrefs.SetInt("sfsPort", port);
    }

    public static string getGameServerId()
    {
        return PlayerPrefs.GetString("gameServerId");
    }

    public static void setGameServerId(string serverId)
    {
        PlayerPrefs.SetString("gameServerId", serverId);
    }

    public static string getLastJoinZone()
    {
        return PlayerPrefs.GetString("lastJoinZone");
    }

    public static void setLastJoinZone(string zone)
    {
        PlayerPrefs.SetString("lastJoinZone", zone);
    }

    public static string getSelectedCurrency()
    {
        return PlayerPrefs.GetString("selectedCurrency");
    }

    public static void setSelectedCurrency(string currency)
    {
        PlayerPrefs.SetString("selectedCurrency", currency);
    }

    public static string GetFanPage()
    {
        return PlayerPrefs.GetString("fanPage");
    }

    public static void SetFanPage(string url)
    {
        PlayerPrefs.SetString("fanPage", url);
    }

    public static void setEnterGame(string gameName)
    {
        PlayerPrefs.SetString("enterGame", gameName);
    }

    public static void setIsAutoLogin(bool value)
    {
        SetBool("isAutoLogin", value);
    }

    // Stored by the Login scene.
    public static string getUserName()
    {
        return PlayerPrefs.GetString("userName");
    }

    public static string getPassword()
    {
        return PlayerPrefs.GetString("password");
    }

    public static string getUserToken()
    {
        return PlayerPrefs.GetString("userToken");
    }

    public static string getUserID()
    {
        return PlayerPrefs.GetString("userID");
    }

    public static string getUserAvatar()
    {
        return PlayerPrefs.GetString("userAvatar");
    }

    public static string getLoginType()
    {
        return PlayerPrefs.GetString("loginType");
    }

    public static string getSocialID()
    {
        return PlayerPrefs.GetString("socialID");
    }

    public static string getSocialName()
    {
        return PlayerPrefs.GetString("socialName");
    }

    public static string GetCSKHNumber()
    {
        return PlayerPrefs.GetString("cskhNumber");
    }

    public static string GetWebDoiThuongUrl()
    {
        return PlayerPrefs.GetString("webDoiThuongUrl");
    }

    public static string GetNotificationScreenGameList()
    {
        return PlayerPrefs.GetString("notificationScreenGameList");
    }

    public static bool isLoginSocial()
    {
        // Any login type other than "login", including one never stored, counts as a social login.
        return getLoginType() != "login";
    }

    public static bool HasBonusLogin()
    {
        return GetBool("hasBonusLogin", false);
    }

    public static bool IsAppReviewFinished()
    {
        // This is true only where 1 is stored, as GameListScene.Start does.
        return GetBool("appReviewFinished", false);
    }
}
