using System.Windows.Input;
using Ixdatec.Viva.Services;
using Xamarin.Forms.Maps;

namespace Ixdatec.Viva.Controls
{
    /// <summary>
    /// A pin drawn by the map renderer with its own icon (Url), rotation and text. Command runs
    /// with the Id as an int when the pin's info window is tapped.
    /// </summary>
    public class CustomPin
    {
        public string Id { get; set; }

        public Pin Pin { get; set; }

        public string Url { get; set; }

        public double ImageAngle { get; set; }

        public string Text { get; set; }

        public ICommand Command { get; set; }

        public ParameterType ParameterType { get; set; }

        public CustomPinStyle Style { get; set; }
    }
}
