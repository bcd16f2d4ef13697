using System.Collections.ObjectModel;

namespace Model.UserModels
{
    /// <summary>
    /// One page of a paged search: the page's rows, the number of rows that match in all, and
    /// which page this is.
    /// </summary>
    public class DataPage<T>
    {
        private ObservableCollection<T> _list = new ObservableCollection<T>();

        public ObservableCollection<T> List
        {
            get { return _list; }
            set { _list = value; }
        }

        public int Total { get; set; }

        public int PageIndex { get; set; }
    }
}
