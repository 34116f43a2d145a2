// Replacement for the SmartFoxServer 2X client API (Sfs2X): the members the game's scripts call,
// doing the client's work in this process. Connect reaches the GameServer stand-in listening at
// Host:Port; with ThreadSafeMode, events wait in a queue until ProcessEvents.
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Util;

namespace Sfs2X
{
    public class SmartFox
    {
        public bool ThreadSafeMode;
        public User MySelf;
        public string CurrentZone;
        public Room LastJoinedRoom;
        internal ConfigData config;
        private GameServer server;
        private readonly Dictionary<string, List<EventListenerDelegate>> listeners = new Dictionary<string, List<EventListenerDelegate>>();
        private readonly List<BaseEvent> queue = new List<BaseEvent>();

        public bool IsConnected
        {
            get { return server != null; }
        }

        public void AddEventListener(string eventType, EventListenerDelegate listener)
        {
            if (!listeners.ContainsKey(eventType))
            {
                listeners[eventType] = new List<EventListenerDelegate>();
            }
            listeners[eventType].Add(listener);
        }

        public void RemoveAllEventListeners()
        {
            listeners.Clear();
        }

        // Dispatches the events queued before this call; those they raise wait for the next one.
        public void ProcessEvents()
        {
            BaseEvent[] events = queue.ToArray();
            queue.Clear();
            foreach (BaseEvent evt in events)
            {
                Dispatch(evt);
            }
        }

        /// <summary>
        /// Connects at once and raises CONNECTION before returning; the SFS2X client opens a socket
        /// and reports the result later.
        /// </summary>
        public void Connect(ConfigData cfg)
        {
            config = cfg;
            server = GameServer.At(cfg.Host, cfg.Port);
            if (server != null)
            {
                server.Accept(this);
            }
            Raise(SFSEvent.CONNECTION, new Hashtable { { "success", server != null } });
        }

        public void Disconnect()
        {
            if (server == null)
            {
                return;
            }
            server.Drop(this);
            server = null;
            Raise(SFSEvent.CONNECTION_LOST, new Hashtable());
        }

        // Nothing is sent on a closed link.
        public void Send(IRequest request)
        {
            if (server != null)
            {
                server.Handle(this, request);
            }
        }

        internal void Raise(string type, Hashtable pms)
        {
            BaseEvent evt = new BaseEvent(type, pms);
            if (ThreadSafeMode)
            {
                queue.Add(evt);
            }
            else
            {
                // Without ThreadSafeMode a listener runs inside the call that raised the event, so
                // Send returns only after its reply has been handled; in SFS2X, replies come back
                // from the network afterwards.
                Dispatch(evt);
            }
        }

        private void Dispatch(BaseEvent evt)
        {
            List<EventListenerDelegate> found;
            if (listeners.TryGetValue(evt.Type, out found))
            {
                foreach (EventListenerDelegate listener in found.ToArray())
                {
                    listener(evt);
                }
            }
        }
    }
}

namespace Sfs2X.Core
{
    public delegate void EventListenerDelegate(BaseEvent evt);

    public class BaseEvent
    {
        public readonly string Type;
        public readonly IDictionary Params;

        public BaseEvent(string type, IDictionary pms)
        {
            Type = type;
            Params = pms;
        }
    }

    public static class SFSEvent
    {
        public const string CONNECTION = "connection";
        public const string CONNECTION_LOST = "connectionLost";
        public const string LOGIN = "login";
        public const string LOGIN_ERROR = "loginError";
        public const string EXTENSION_RESPONSE = "extensionResponse";
        public const string INVITATION = "invitation";
    }
}

namespace Sfs2X.Util
{
    public class ConfigData
    {
        public string Host;
        public int Port;
        public string Zone;
    }
}

namespace Sfs2X.Requests
{
    public interface IRequest
    {
    }

    public class ExtensionRequest : IRequest
    {
        public readonly string Command;
        public readonly Entities.Data.ISFSObject Parameters;
        public readonly Room Room;

        public ExtensionRequest(string command, Entities.Data.ISFSObject parameters, Room room = null)
        {
            Command = command;
            Parameters = parameters;
            Room = room;
        }
    }

    // With no zone, the login goes to the ConfigData's zone.
    public class LoginRequest : IRequest
    {
        public readonly string UserName, Password, ZoneName;
        public readonly Entities.Data.ISFSObject Parameters;

        public LoginRequest(string userName, string password, string zoneName = null, Entities.Data.ISFSObject parameters = null)
        {
            UserName = userName;
            Password = password;
            ZoneName = zoneName;
            Parameters = parameters;
        }
    }
}

namespace Sfs2X.Requests.Buddylist
{
    // The scripts import this namespace and call nothing in it.
    internal static class Empty
    {
    }
}
