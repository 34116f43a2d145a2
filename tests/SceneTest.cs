using System;
using Sfs2X.Entities.Data;
using Syrevia.Game;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in, the server registry and PlayerPrefs are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Opens the example's game-list scene: a fresh device, the server and the login, then what the
/// test sets up before the scene is built, then a few frames.
/// </summary>
public abstract class SceneTest
{
    protected GameListScene scene;
    protected King7GamesController c;

    protected void Open(Action beforeBuild = null)
    {
        scene = GameListScene.Start();
        if (beforeBuild != null)
        {
            beforeBuild();
        }
        scene.Build();
        GameListScene.Frames(5);
        c = scene.Controller;
    }

    protected static string ActiveScene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    protected string ModalMessage
    {
        get { return scene.Modal.modalPanelObject.activeSelf ? scene.Modal.txtMessage.text : null; }
    }

    // Pms("status", true, "message", "...") for a server reply.
    protected static ISFSObject Pms(params object[] pairs)
    {
        ISFSObject pms = SFSObject.NewInstance();
        for (int i = 0; i < pairs.Length; i += 2)
        {
            string key = (string)pairs[i];
            object value = pairs[i + 1];
            if (value is bool) pms.PutBool(key, (bool)value);
            else if (value is int) pms.PutInt(key, (int)value);
            else if (value is float) pms.PutFloat(key, (float)value);
            else if (value is string[]) pms.PutUtfStringArray(key, (string[])value);
            else if (value is int[]) pms.PutIntArray(key, (int[])value);
            else pms.PutUtfString(key, (string)value);
        }
        return pms;
    }
}
