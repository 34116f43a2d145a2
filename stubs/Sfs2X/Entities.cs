// Replacement for the SmartFoxServer 2X client API's entities (Sfs2X.Entities): users, user
// variables, rooms, invitations and SFSObject, whose missing keys read as the type's default.
using System;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;

namespace Sfs2X.Entities
{
    public class User
    {
        private readonly IDictionary<string, object> variables;

        /// <summary>
        /// Made here from a plain map of variable values; the SFS2X User also carries an id and a
        /// name, which this one lacks.
        /// </summary>
        public User(IDictionary<string, object> variables)
        {
            this.variables = variables;
        }

        // null when the user has no such variable.
        public UserVariable GetVariable(string name)
        {
            return variables.ContainsKey(name) ? new UserVariable(variables[name]) : null;
        }
    }

    /// <summary>
    /// Holds no data at all, unlike the SFS2X Room, which has an id, a name and a user list.
    /// </summary>
    public class Room
    {
    }
}

namespace Sfs2X.Entities.Variables
{
    public class UserVariable
    {
        private readonly object value;

        public UserVariable(object value)
        {
            this.value = value;
        }

        public string GetStringValue()
        {
            return (string)value;
        }

        public double GetDoubleValue()
        {
            return Convert.ToDouble(value);
        }
    }
}

namespace Sfs2X.Entities.Invitation
{
    public class Invitation
    {
        public ISFSObject Params;
    }
}

namespace Sfs2X.Entities.Data
{
    public interface ISFSObject
    {
        bool ContainsKey(string key);
        void PutUtfString(string key, string val);
        void PutInt(string key, int val);
        void PutBool(string key, bool val);
        void PutFloat(string key, float val);
        void PutIntArray(string key, int[] val);
        void PutUtfStringArray(string key, string[] val);
        string GetUtfString(string key);
        int GetInt(string key);
        bool GetBool(string key);
        float GetFloat(string key);
        int[] GetIntArray(string key);
        string[] GetUtfStringArray(string key);
    }

    public class SFSObject : ISFSObject
    {
        private readonly Dictionary<string, object> data = new Dictionary<string, object>();

        public static ISFSObject NewInstance()
        {
            return new SFSObject();
        }

        private T Get<T>(string key)
        {
            object value;
            return data.TryGetValue(key, out value) ? (T)value : default(T);
        }

        public bool ContainsKey(string key) { return data.ContainsKey(key); }
        public void PutUtfString(string key, string val) { data[key] = val; }
        public void PutInt(string key, int val) { data[key] = val; }
        public void PutBool(string key, bool val) { data[key] = val; }
        public void PutFloat(string key, float val) { data[key] = val; }
        public void PutIntArray(string key, int[] val) { data[key] = val; }
        public void PutUtfStringArray(string key, string[] val) { data[key] = val; }
        public string GetUtfString(string key) { return Get<string>(key); }
        public int GetInt(string key) { return Get<int>(key); }
        public bool GetBool(string key) { return Get<bool>(key); }
        public float GetFloat(string key) { return Get<float>(key); }
        public int[] GetIntArray(string key) { return Get<int[]>(key); }
        public string[] GetUtfStringArray(string key) { return Get<string[]>(key); }
    }
}
