using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Common;
using Common.Command;
using Common.ViewModelBase;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;

namespace CheckIn.ViewModel
{
    /// <summary>
    /// 同住人: edits the companions of one room row, at most ten. The rows are copies, so a
    /// cancelled dialog gives back the companions it was opened with. The caller reads
    /// TogetherObc after the dialog has closed.
    /// </summary>
    public class TogetherNewViewModel : BaseViewModel
    {
        /// <summary>companions a room row can hold</summary>
        public const int MaxCount = 10;

        private readonly TUGuest[] _original;

        private ObservableCollection<TogetherNewItem> _togetherObc;

        private ObservableCollection<CertModel> _certTypeList;

        private List<SexModel> _sexList;

        private string _message;

        private RelayCommand _addCommand;

        private RelayCommand _removeCommand;

        /// <summary>
        /// Opens with the row's companions (null slots are skipped).
        /// </summary>
        public TogetherNewViewModel(TUGuest[] companions)
        {
            this._original = companions ?? new TUGuest[0];
            this.Restore();
        }

        /// <summary>
        /// The companions, in slot order.
        /// </summary>
        public ObservableCollection<TogetherNewItem> TogetherObc
        {
            get
            {
                return this._togetherObc ?? (this._togetherObc = new ObservableCollection<TogetherNewItem>());
            }
            set
            {
                this._togetherObc = value;
                this.RaisePropertyChanged("TogetherObc");
            }
        }

        /// <summary>
        /// The ID types (系统常量 ZJ); CertType is the code stored in _cert_type.
        /// </summary>
        public ObservableCollection<CertModel> CertTypeList
        {
            get
            {
                if (this._certTypeList == null)
                {
                    this._certTypeList = new ObservableCollection<CertModel>();
                    foreach (THSysConstant item in HotelConnect.SearchHSysConstant(new THSysConstant { _type = Constants.ZJ }))
                    {
                        this._certTypeList.Add(new CertModel { CertType = item._second_value, CertName = item._name });
                    }
                }
                return this._certTypeList;
            }
        }

        /// <summary>
        /// 1 = male, 2 = female, as the guest archive stores them.
        /// </summary>
        public List<SexModel> SexList
        {
            get
            {
                if (this._sexList == null)
                {
                    this._sexList = new List<SexModel>();
                    this._sexList.Add(new SexModel { Id = 1, Sex = Constants.XBN });
                    this._sexList.Add(new SexModel { Id = 2, Sex = Constants.XBV });
                }
                return this._sexList;
            }
        }

        /// <summary>
        /// Why adding or saving was refused.
        /// </summary>
        public string Message
        {
            get
            {
                return this._message;
            }
            set
            {
                this._message = value;
                this.RaisePropertyChanged("Message");
            }
        }

        /// <summary>
        /// Adds an empty companion row.
        /// </summary>
        public ICommand AddCommand
        {
            get
            {
                return this._addCommand ?? (this._addCommand = new RelayCommand(param => this.Add()));
            }
        }

        /// <summary>
        /// Removes the row given as parameter.
        /// </summary>
        public ICommand RemoveCommand
        {
            get
            {
                return this._removeCommand ?? (this._removeCommand = new RelayCommand(param => this.Remove(param as TogetherNewItem)));
            }
        }

        /// <summary>
        /// A new row defaults to male and to the first ID type.
        /// </summary>
        public void Add()
        {
            if (this.TogetherObc.Count >= MaxCount)
            {
                this.Message = string.Format("同住人最多{0}位", MaxCount);
                return;
            }
            TUGuest guest = new TUGuest { _sex = 1 };
            if (this.CertTypeList.Count > 0)
            {
                guest._cert_type = this.CertTypeList[0].CertType;
            }
            this.Message = null;
            this.TogetherObc.Add(new TogetherNewItem(guest));
        }

        /// <summary>
        /// Removes a row.
        /// </summary>
        public void Remove(TogetherNewItem item)
        {
            if (item != null)
            {
                this.TogetherObc.Remove(item);
                this.Message = null;
            }
        }

        /// <summary>
        /// Drops the rows left empty; a row needs both a name and an ID number.
        /// </summary>
        public bool Confirm()
        {
            foreach (TogetherNewItem item in this.TogetherObc.ToList())
            {
                bool noName = string.IsNullOrWhiteSpace(item.TuGuest._name);
                bool noCert = string.IsNullOrWhiteSpace(item.TuGuest._cert_no);
                if (noName && noCert)
                {
                    this.TogetherObc.Remove(item);
                }
                else if (noName || noCert)
                {
                    this.Message = "同住人姓名和证件号都要填写";
                    return false;
                }
            }
            this.Message = null;
            return true;
        }

        /// <summary>
        /// Gives back the companions the dialog was opened with.
        /// </summary>
        public void Restore()
        {
            ObservableCollection<TogetherNewItem> items = new ObservableCollection<TogetherNewItem>();
            foreach (TUGuest guest in this._original)
            {
                if (guest != null)
                {
                    items.Add(new TogetherNewItem(guest.Copy()));
                }
            }
            this.TogetherObc = items;
        }
    }
}
