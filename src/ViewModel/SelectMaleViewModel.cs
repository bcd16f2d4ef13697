using System.Collections.ObjectModel;
using System.Linq;
using Common.ViewModelBase;
using Model.HotelService;
using Model.ServiceConnect;

namespace CheckIn.ViewModel
{
    /// <summary>
    /// 选择公付项目: the settlement types of the hotel, the ones already chosen ticked. After
    /// Confirm, SelectSysTypeObc holds the ticked ones (a new collection).
    /// </summary>
    public class SelectMaleViewModel : BaseViewModel
    {
        private ObservableCollection<SelectMaleItem> _items = new ObservableCollection<SelectMaleItem>();
        private ObservableCollection<THSettlement> _selectSysTypeObc;

        public SelectMaleViewModel(ObservableCollection<THSettlement> current)
        {
            _selectSysTypeObc = current ?? new ObservableCollection<THSettlement>();
            foreach (THSettlement settlement in HotelConnect.SearchHSettlement(new THSettlement()))
            {
                bool chosen = _selectSysTypeObc.Any(s => s._code == settlement._code);
                _items.Add(new SelectMaleItem(settlement, chosen));
            }
        }

        /// <summary>
        /// 结算项目列表
        /// </summary>
        public ObservableCollection<SelectMaleItem> Items
        {
            get { return _items; }
        }

        /// <summary>
        /// 选中的结算项目
        /// </summary>
        public ObservableCollection<THSettlement> SelectSysTypeObc
        {
            get { return _selectSysTypeObc; }
            set
            {
                _selectSysTypeObc = value;
                RaisePropertyChanged("SelectSysTypeObc");
            }
        }

        /// <summary>
        /// Takes the ticked settlement types as the selection.
        /// </summary>
        public void Confirm()
        {
            SelectSysTypeObc = new ObservableCollection<THSettlement>(_items.Where(i => i.IsCheck).Select(i => i.Settlement));
        }
    }
}
