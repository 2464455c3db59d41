namespace Ixdatec.Viva.Controls
{
    /// <summary>
    /// warning outlines the pin's text, e.g. for a reading on another water-level reference than
    /// the one chosen.
    /// </summary>
    public enum CustomPinStyle
    {
        normal,
        warning
    }
}
