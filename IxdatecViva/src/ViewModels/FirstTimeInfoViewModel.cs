/*
 * Exposes a header string for binding and raises PropertyChanged itself. Initialize builds the
 * header from a resource string.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;

namespace Ixdatec.Viva.ViewModels
{
    public class FirstTimeInfoViewModel : INotifyPropertyChanged
    {
        private string _header = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Header
        {
            get { return _header; }
            set
            {
                if (string.Equals(_header, value, StringComparison.Ordinal))
                    return;
                _header = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Header)));
            }
        }
        
        public void Initialize()
        {
            // The resource must contain a '*'. The code splits there and joins the first two
            // pieces with a newline, so "A*B" gives "A", a newline and "B". With no '*', index 1
            // throws, and with more than one, pieces past the second are dropped.
            var headerString = Resources.Strings.ViVaNewsHeader.Split('*');
            Header = headerString[0] + Environment.NewLine + headerString[1];
        }

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
