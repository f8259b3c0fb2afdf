namespace Starksoft.FreeFTP
{
    /// <summary>
    /// Names of the application settings; Settings stores each under its name as text.
    /// </summary>
    public enum SettingOptions
    {
        ProxyEnabled,
        ProxyProtocol,
        ProxyHost,
        ProxyPort,
        ProxyUserName,
        ProxyPassword,
        ActivePortRangeMin,
        ActivePortRangeMax,
        TcpTimeout,
        TcpBufferSize,
        TransferTimeout,
        CommandTimeout,
        SplashScreen,
        GnuPGBinaryPath,
        GnuPGHomePath,
        GnuPGRecipient,
        GnuPGPassphrase
    }
}
