// The start: Unity's part for the game-list scene on the stand-ins in stubs/. Prints what the screen
// shows, then taps the first tile and prints the scene it ends in.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        GameListScene scene = GameListScene.Start();
        scene.Build();
        // Thirty frames of 0.02 s, 0.6 s in all, let the scene run and any pop-up finish growing
        // before the screen is read.
        GameListScene.Frames(30);
        Syrevia.Game.King7GamesController c = scene.Controller;
        List<string> stars = new List<string>();
        for (int i = 0; i < 5; i++)
        {
            // Each Star node's child 0 is its Fill image. fillAmount prints with at most two
            // decimals, so 0.4 gives 0.4 and 1 gives 1.
            stars.Add(c.StarHolder.transform.GetChild(i).GetChild(0).GetComponent<Image>().fillAmount.ToString("0.##"));
        }
        List<string> tiles = new List<string>();
        foreach (GameObject tile in c.gameObj)
        {
            // Each tile prints with its local x, in the order gameObj holds the tiles.
            tiles.Add(tile.name + " (x " + tile.transform.localPosition.x + ")");
        }
        Console.WriteLine("Player: " + c.txtPlayerName.text + ", VIP: " + c.txtVipName.text + ", stars: " + string.Join(" ", stars));
        Console.WriteLine("KMK: " + c.btnNapTienK.GetComponentInChildren<Text>().text + ", KMS: " + c.btnNapTienS.GetComponentInChildren<Text>().text);
        Console.WriteLine("Tiles: " + string.Join(", ", tiles));
        // An inactive badge prints as "none" rather than the count its text still holds.
        Console.WriteLine("Unread mail: " + (c.imgEmailUnread.gameObject.activeSelf ? c.txtEmailUnread.text : "none")
            + ", friend requests: " + (c.imgFriendRequests.gameObject.activeSelf ? c.txtFriendRequests.text : "none"));
        Console.WriteLine("Ticker: " + c.TextRunNotification.txtContent.text);
        Console.WriteLine("News: " + (c.panelThongBao.activeSelf ? c.txtThongBaoTitle.text + " - " + c.txtThongBaoContent.text : "none")
            + ", message: " + (scene.Modal.modalPanelObject.activeSelf ? scene.Modal.txtMessage.text : "none"));

        Console.WriteLine("Tap: " + c.gameObj[0].name);
        // Invoking onClick runs the tile's listeners as a tap would. The ten frames after it let a
        // scene change take effect before the active scene is read.
        c.gameObj[0].GetComponent<Button>().onClick.Invoke();
        GameListScene.Frames(10);
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
        // Stopping the server closes the ports it listened on.
        scene.Server.Stop();
    }
}
