namespace Utility
{
    public static class Config
    {
        /// <summary>
        /// The game server's host: this machine.
        /// </summary>
        public const string SFS_DEFAULT_HOST = "127.0.0.1";
        public const int SFS_DEFAULT_TCP_PORT = 9933;
        public const string SFS_DEFAULT_ZONE = "Syrevia";
        public const string SFS_ZONE_TAI_XIU = "TaiXiu";
    }
}
