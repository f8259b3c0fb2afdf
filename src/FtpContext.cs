using Starksoft.Net.Ftp;

namespace Starksoft.FreeFTP
{
    /// <summary>
    /// One open connection: its client and profile, kept in its remote tree root's Tag.
    /// </summary>
    public class FtpContext
    {
        public FtpContext(FtpClient ftp, Profile profile)
        {
            Ftp = ftp;
            Profile = profile;
        }

        public FtpClient Ftp { get; private set; }
        public Profile Profile { get; private set; }
    }
}
