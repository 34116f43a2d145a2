using Sfs2X;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

namespace Scripts.Network
{
    /// <summary>
    /// Holds the SmartFox client that the Login scene connects and each scene hands on.
    /// </summary>
    public static class ConnectionManager
    {
        public static SmartFox Connection { get; set; }

        /// <summary>
        /// True once a connected client has been handed over.
        /// </summary>
        public static bool IsInitialized
        {
            get { return Connection != null && Connection.IsConnected; }
        }

        public static void SendRequest(string cmd, ISFSObject pms)
        {
            Connection.Send(new ExtensionRequest(cmd, pms));
        }
    }
}
