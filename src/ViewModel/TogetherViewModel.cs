using System.Collections.ObjectModel;
using System.Windows.Input;
using Common.Command;
using Common.ViewModelBase;
using Model.UserModels;
using Model.UserService;

namespace CheckIn.ViewModel
{
    /// <summary>
    /// 随行客人: edits copies of a room's companions in Rows. RetrunCollection is what the caller
    /// takes back (entries with IsSave): the room's own companions unchanged until Confirm, then
    /// the named rows of the edit. It is never the caller's list, which the caller clears.
    /// </summary>
    public class TogetherViewModel : BaseViewModel
    {
        private ObservableCollection<TogetherModel> _rows = new ObservableCollection<TogetherModel>();
        private ObservableCollection<TogetherModel> _retrunCollection = new ObservableCollection<TogetherModel>();
        private TogetherModel _selectedRow;
        private RelayCommand _addCommand;
        private RelayCommand _deleteCommand;

        public TogetherViewModel(ObservableCollection<TUTogether> current)
        {
            if (current != null)
            {
                foreach (TUTogether together in current)
                {
                    _retrunCollection.Add(new TogetherModel { Together = together, IsSave = true });
                    _rows.Add(new TogetherModel
                    {
                        Together = new TUTogether { _name = together._name, _roomCode = together._roomCode, _spell = together._spell },
                        IsSave = true
                    });
                }
            }
        }

        /// <summary>
        /// 编辑中的随行客人
        /// </summary>
        public ObservableCollection<TogetherModel> Rows
        {
            get { return _rows; }
        }

        public TogetherModel SelectedRow
        {
            get { return _selectedRow; }
            set
            {
                _selectedRow = value;
                RaisePropertyChanged("SelectedRow");
            }
        }

        /// <summary>
        /// 返回的随行客人
        /// </summary>
        public ObservableCollection<TogetherModel> RetrunCollection
        {
            get { return _retrunCollection; }
            set
            {
                _retrunCollection = value;
                RaisePropertyChanged("RetrunCollection");
            }
        }

        public ICommand AddCommand
        {
            get
            {
                if (_addCommand == null)
                {
                    _addCommand = new RelayCommand(delegate(object parameter) { Add(); });
                }
                return _addCommand;
            }
        }

        public ICommand DeleteCommand
        {
            get
            {
                if (_deleteCommand == null)
                {
                    _deleteCommand = new RelayCommand(delegate(object parameter) { Delete(parameter as TogetherModel); });
                }
                return _deleteCommand;
            }
        }

        /// <summary>
        /// Adds an empty companion row and selects it.
        /// </summary>
        public void Add()
        {
            TogetherModel row = new TogetherModel { Together = new TUTogether(), IsSave = true };
            Rows.Add(row);
            SelectedRow = row;
        }

        public void Delete(TogetherModel row)
        {
            if (row == null)
            {
                return;
            }
            Rows.Remove(row);
        }

        /// <summary>
        /// Returns the rows that have a name (trimmed); rows without one are dropped.
        /// </summary>
        public void Confirm()
        {
            ObservableCollection<TogetherModel> result = new ObservableCollection<TogetherModel>();
            foreach (TogetherModel row in Rows)
            {
                bool named = row.Together != null && !string.IsNullOrWhiteSpace(row.Together._name);
                if (named)
                {
                    row.Together._name = row.Together._name.Trim();
                }
                row.IsSave = named;
                result.Add(row);
            }
            RetrunCollection = result;
        }
    }
}
