namespace Ixdatec.Viva
{
    /// <summary>
    /// The installed app's version name and build number, supplied by the platform.
    /// </summary>
    public interface IAppVersion
    {
        string GetVersion();

        long GetBuild();
    }
}
