namespace Ixdatec.Viva.Models
{
    /// <summary>
    /// Water-level reference of a map reading; None when the reading has none.
    /// </summary>
    public enum WaterlevelReference
    {
        None = 0,
        RH2000,
        MVY,
        Sjökortsnivå
    }
}
