using System.Collections;
using System.Collections.Generic;
using Scripts.Network;
using Sfs2X.Entities.Data;
using UnityEngine;

/// <summary>
/// The player's friends and friend requests, kept for the whole session.
/// </summary>
public class UserFriends : MonoBehaviour
{
    public const int USER_STATE_OFFLINE = 0;
    public const int USER_STATE_ONLINE = 1;
    public const int RELATION_TYPE_ACCEPT_AWAIT = 2;

    public class Friend
    {
        public string userId;
        public string userName;
        public string displayName;
        public float star;
        public string avatar;
        public int state;
        public int relation;
    }

    private static List<Friend> friends = new List<Friend>();
    public event System.Action updateFriendRequest;

    public static List<Friend> GetFriendsByRelationType(int relation)
    {
        return friends.FindAll(friend => friend.relation == relation);
    }

    /// <summary>
    /// Stores a pending request from the user, in place of what was stored for them.
    /// </summary>
    public static void AddFriendRequest(string userId, string userName, string displayName, float star, string avatar, int state)
    {
        friends.RemoveAll(friend => friend.userId == userId);
        friends.Add(new Friend { userId = userId, userName = userName, displayName = displayName, star = star, avatar = avatar, state = state, relation = RELATION_TYPE_ACCEPT_AWAIT });
        UpdateFriendRequest();
    }

    public static void ChangeUserRelation(string userId, int action)
    {
        friends.FindAll(friend => friend.userId == userId).ForEach(friend => friend.relation = action);
        UpdateFriendRequest();
    }

    public static void UpdateFriendState(string userId, int state)
    {
        friends.FindAll(friend => friend.userId == userId).ForEach(friend => friend.state = state);
    }

    /// <summary>
    /// The request is sent before the first yield, so a disconnect right after starting it still
    /// follows it.
    /// </summary>
    public static IEnumerator ChangeState(int state, string server)
    {
        ISFSObject pms = SFSObject.NewInstance();
        pms.PutInt("state", state);
        pms.PutUtfString("server", server);
        ConnectionManager.SendRequest("PLAYER_CHANGE_STATE", pms);
        yield return null;
    }

    static void UpdateFriendRequest()
    {
        UserFriends userFriends = FindObjectOfType(typeof(UserFriends)) as UserFriends;
        if (userFriends && userFriends.updateFriendRequest != null)
        {
            userFriends.updateFriendRequest();
        }
    }
}
