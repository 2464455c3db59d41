using System.Collections.ObjectModel;

namespace Ixdatec.Viva.Helpers
{
    /// <summary>
    /// One group of a grouped list: Title heads the group, ShortTitle goes in the jump list.
    /// </summary>
    public class ListGroup<T> : ObservableCollection<T>
    {
        public string Title { get; set; }

        public string ShortTitle { get; set; }
    }
}
