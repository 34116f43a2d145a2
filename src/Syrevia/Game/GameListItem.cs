using System;
using UnityEngine;
using UnityEngine.UI;

namespace Syrevia.Game
{
    /// <summary>
    /// A game of the carousel, as GET_GAME_TYPES gives it.
    /// </summary>
    [Serializable]
    public class GameListItem
    {
        public Sprite icon;
        public Sprite iconActive;
        public string name;
        public string serverId;
        public string host;
        public string gameZone;
        public int port;
        public Button.ButtonClickedEvent showTableGame;
    }
}
