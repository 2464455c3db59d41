namespace Ixdatec.Viva
{
    /// <summary>
    /// The operating system's light or dark appearance, as reported by IEnvironment.
    /// </summary>
    public enum Theme
    {
        Light,
        Dark
    }
}
