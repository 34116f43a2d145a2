// Stand-in for the SmartFoxServer 2X game server and its game extension, not a rebuild of it: a
// plain server in this process that holds what its creator gives it (users, games, news, unread
// mail), answers the requests the game-list screen sends, and lets its operator push any extension
// response or an invitation to the connected clients.
using System.Collections;
using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

public class GameServer
{
    private class Game
    {
        public string Zone, Name, Icon, ServerId, Host;
        public int Port;
    }

    private class News
    {
        public int Id, Priority;
        public string Title, Description, Date;
    }

    /// <summary>
    /// Static, so every GameServer in the process shares one address table and a later Listen on a
    /// taken host and port takes it over, where a real server cannot bind a port already in use.
    /// </summary>
    private static readonly Dictionary<string, GameServer> listening = new Dictionary<string, GameServer>();
    private readonly Dictionary<string, string> passwords = new Dictionary<string, string>();
    private readonly List<Game> games = new List<Game>();
    private readonly List<News> news = new List<News>();
    private readonly List<SmartFox> clients = new List<SmartFox>();
    public readonly Dictionary<string, Dictionary<string, object>> UserVariables = new Dictionary<string, Dictionary<string, object>>();
    public int UnreadMail;
    /// <summary>The operator's answer to a command, in place of the usual one; null: no answer.</summary>
    public readonly Dictionary<string, ISFSObject> Answers = new Dictionary<string, ISFSObject>();
    /// <summary>The extension commands received, in order.</summary>
    public readonly List<string> Received = new List<string>();
    /// <summary>The logins received, in order.</summary>
    public readonly List<LoginRequest> Logins = new List<LoginRequest>();

    public void AddUser(string name, string password, Dictionary<string, object> variables)
    {
        passwords[name] = password;
        UserVariables[name] = variables;
    }

    public void AddGame(string zone, string name, string icon, string serverId, string host, int port)
    {
        games.Add(new Game { Zone = zone, Name = name, Icon = icon, ServerId = serverId, Host = host, Port = port });
    }

    public void AddNews(int id, string title, string description, string date, int priority)
    {
        news.Add(new News { Id = id, Title = title, Description = description, Date = date, Priority = priority });
    }

    public void Listen(string host, int port)
    {
        listening[host + ":" + port] = this;
    }

    // Stops listening and ends every link: the clients lose their connection.
    public void Stop()
    {
        foreach (string address in new List<string>(listening.Keys))
        {
            if (listening[address] == this)
            {
                listening.Remove(address);
            }
        }
        foreach (SmartFox client in clients.ToArray())
        {
            client.Disconnect();
        }
    }

    public void Push(string cmd, ISFSObject pms)
    {
        foreach (SmartFox client in clients.ToArray())
        {
            Reply(client, cmd, pms);
        }
    }

    public void Invite(ISFSObject pms)
    {
        foreach (SmartFox client in clients.ToArray())
        {
            client.Raise(SFSEvent.INVITATION, new Hashtable { { "invitation", new Sfs2X.Entities.Invitation.Invitation { Params = pms } } });
        }
    }

    internal static GameServer At(string host, int port)
    {
        GameServer server;
        return listening.TryGetValue(host + ":" + port, out server) ? server : null;
    }

    internal void Accept(SmartFox client)
    {
        clients.Add(client);
    }

    internal void Drop(SmartFox client)
    {
        clients.Remove(client);
    }

    internal void Handle(SmartFox client, IRequest request)
    {
        LoginRequest login = request as LoginRequest;
        if (login != null)
        {
            Logins.Add(login);
            string password;
            if (!passwords.TryGetValue(login.UserName, out password) || password != login.Password)
            {
                client.Raise(SFSEvent.LOGIN_ERROR, new Hashtable { { "errorMessage", "Sai tên đăng nhập hoặc mật khẩu" } });
                return;
            }
            client.MySelf = new User(UserVariables[login.UserName]);
            client.CurrentZone = login.ZoneName ?? client.config.Zone;
            client.Raise(SFSEvent.LOGIN, new Hashtable { { "user", client.MySelf } });
            return;
        }
        ExtensionRequest extension = (ExtensionRequest)request;
        Received.Add(extension.Command);
        ISFSObject reply;
        if (Answers.TryGetValue(extension.Command, out reply))
        {
            if (reply != null)
            {
                Reply(client, extension.Command, reply);
            }
            return;
        }
        reply = SFSObject.NewInstance();
        reply.PutBool("status", true);
        switch (extension.Command)
        {
            case "GET_GAME_TYPES":
                reply.PutUtfStringArray("gameTypeID", games.ConvertAll(g => g.Zone).ToArray());
                reply.PutUtfStringArray("gameTypeName", games.ConvertAll(g => g.Name).ToArray());
                reply.PutUtfStringArray("gameTypeIcon", games.ConvertAll(g => g.Icon).ToArray());
                reply.PutUtfStringArray("gameServerId", games.ConvertAll(g => g.ServerId).ToArray());
                reply.PutUtfStringArray("gameHost", games.ConvertAll(g => g.Host).ToArray());
                reply.PutIntArray("gamePort", games.ConvertAll(g => g.Port).ToArray());
                break;
            case "GET_EMAIL_LIST":
                if (extension.Parameters.GetUtfString("emailAction") == "countunread")
                {
                    reply.PutInt("countEmailUnread", UnreadMail);
                    Reply(client, "GET_COUNT_EMAIL_UNREAD", reply);
                }
                return;
            case "GET_THONG_BAO":
                int priority = extension.Parameters.GetInt("newsPriority");
                List<News> asked = news.FindAll(n => n.Priority == priority);
                reply.PutInt("newsPriority", priority);
                reply.PutIntArray("arrNewsId", asked.ConvertAll(n => n.Id).ToArray());
                reply.PutUtfStringArray("arrNewsTitle", asked.ConvertAll(n => n.Title).ToArray());
                reply.PutUtfStringArray("arrNewsDes", asked.ConvertAll(n => n.Description).ToArray());
                reply.PutUtfStringArray("arrNewsDate", asked.ConvertAll(n => n.Date).ToArray());
                break;
            case "GET_USER_INFO":
            case "UPDATE_USER_INFO":
            case "CHECK_JOIN_TAI_XIU":
            case "USER_JOIN_ROOM":
            case "PLAYER_CHANGE_STATE":
                break;
            default:
                return;
        }
        Reply(client, extension.Command, reply);
    }

    private static void Reply(SmartFox client, string cmd, ISFSObject pms)
    {
        client.Raise(SFSEvent.EXTENSION_RESPONSE, new Hashtable { { "cmd", cmd }, { "params", pms } });
    }
}
