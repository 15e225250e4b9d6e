namespace TigerLoaderCore.Communication
{
    /// <summary>
    /// How an FTPS connection is opened: the device, the login and the transfer timeout.
    /// </summary>
    internal class FTPSettings : ICommunicationSettings
    {
        public string IP { get; set; }
        public string Timeout { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool UseOTP { get; set; }

        public int FileTransferTimeoutMilliseconds
        {
            get { return int.Parse(Timeout); }
        }
    }

    /// <summary>
    /// How an MMS connection is opened: the device, its MMS server and the login.
    /// </summary>
    internal class MMSSettings : ICommunicationSettings
    {
        public string IP { get; set; }
        public string Timeout { get; set; }
        public string ServerName { get; set; }
        public string Password { get; set; }
        public bool UseOTP { get; set; }

        public int MMSTimeout
        {
            get { return int.Parse(Timeout); }
        }
    }
}
