/*
 * A view model for a breakfast voucher screen: it searches vouchers by state, by a preset or
 * custom date window and by room number, and shows one page of results with granted and recycled
 * totals. Refresh fills the state and date choices, selects the defaults and runs the first
 * search, so it must run before the commands, which all read SelectedTime and
 * SelectedBreakfastType. Every search builds a TUBreakfastVoucher filter, sends it to UserConnect
 * with page settings, and then derives both totals from the returned page. The recycle command
 * opens a modal dialog whose close notification triggers a reload, and the export command writes
 * the current page to an Excel file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Common.ViewModelBase;
using Common.Command;
using System.Windows.Input;
using Model.UserModels;
using Model.ServiceConnect;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using Microsoft.Practices.Prism.Commands;
using Common.Utils;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Windows.Controls;
using Model.UserService;


namespace CheckIn.ViewModel
{
    public class BreakfastManagementVM : BaseViewModel
    {
        /// <summary>
        /// Copy of the last selected state, taken at the start of each search; the
        /// SelectedBreakfastType getter falls back to it when its backing field is null.
        /// </summary>
        BreakfastType breakfastType;

        /// <summary>
        /// Copy of the last selected date choice, used the same way by the SelectedTime getter.
        /// </summary>
        BreakfastDate breakfastDate;

        RelayCommand _BreakfastTypeCommand;

        RelayCommand _SelectedTimeCommand;

        RelayCommand _SearchCommand;

        RelayCommand _RecycleCommand;

        Visibility _recycleVisibility = Visibility.Collapsed;

        BreakfastType _selectedBreakfastType;

        ObservableCollection<BreakfastType> _breakfastTypeList;

        BreakfastDate _selectedTime;

        ObservableCollection<BreakfastDate> _time;

        string _isremark = "更多>>";

        bool _isBreakfast;

        DateTime? _beginTime;

        DateTime? _endTime;

        string _roomno;

        ObservableCollection<TUBreakfastVoucher> _breakfastList;

        int _grantCount;

        int _recycleCount;

        /// <summary>
        /// Written as a side effect by each command before it searches. The commands assign the
        /// field directly, so no change notification is raised for _SearchType.
        /// </summary>
        bool _searchType;

        DataPage<TUBreakfastVoucher> _page = null;

        #region command
        public ICommand BreakfastTypeCommand
        {
            get
            {
                // The command is created on first read and the same instance is returned
                // afterwards.
                return _BreakfastTypeCommand ?? (
               _BreakfastTypeCommand = new RelayCommand(param => this._BreakfastTypeCom()));
            }
        }

        private void _BreakfastTypeCom()
        {
            // The assignment sets _searchType to false and also passes false, so changing the
            // state runs a first-page search on the preset window and ignores BeginTime and
            // EndTime.
            this.BreakfastSearch(Constants.PageIndex, Constants.Pagesize,_searchType = false );
        }

        public ICommand SelectedTimeCommand
        {
            get
            {
                return _SelectedTimeCommand ?? (
               _SelectedTimeCommand = new RelayCommand(param => this._SelectedTimeCom()));
            }
        }

        private void _SelectedTimeCom()
        {
            // Changing the date choice behaves the same way: it searches the first page with the
            // preset window.
            this.BreakfastSearch(Constants.PageIndex, Constants.Pagesize,_searchType = false );
        }

        public ICommand SearchCommand
        {
            get
            {
                return _SearchCommand ?? (
               _SearchCommand = new RelayCommand(param => this._SearchCom()));
            }
        }

        private void _SearchCom()
        {
            // Only this command passes true, so only it uses the BeginTime and EndTime typed by
            // the user.
            this.BreakfastSearch(Constants.PageIndex, Constants.Pagesize, _searchType = true);
        }

        public ICommand RecycleCommand
        {
            get
            {
                return _RecycleCommand ?? (
               _RecycleCommand = new RelayCommand(param => this._RecycleCom()));
            }
        }

        private void _RecycleCom()
        {
            // The listener is registered before the modal dialog opens, because the dialog sends
            // "刷新" as it closes, and removed after it, so each close reloads once. The
            // notification re-runs the search with the preset window on the first page.
            Messenger.Default.Register<NotificationMessage>(this, (pm) =>
            {
                if (pm.Notification == "刷新")
                {
                    this.BreakfastSearch(Constants.PageIndex, Constants.Pagesize,_searchType = false );
                }
            });
            ChildWindow.BreakfastRecycle breakfastRecycle = new ChildWindow.BreakfastRecycle();
            breakfastRecycle.ShowDialog();
            Messenger.Default.Unregister<NotificationMessage>(this);
        }
        #endregion

        #region
        /// <summary>
        /// Both pageindex and pagesize go straight to the service. When type is false the preset
        /// window from SelectedTime is used; when it is true the BeginTime and EndTime properties
        /// are used instead. SelectedTime and SelectedBreakfastType must not be null, which Refresh
        /// arranges.
        /// </summary>
        public void BreakfastSearch(int pageindex, int pagesize, bool type)
        {
            breakfastType = this.SelectedBreakfastType;

            breakfastDate = this.SelectedTime;

            DateTime? _begintime = DateTime.Now.Date;
            // The default window is the current day, from 00:00:00 to 23:59:59; adding 24 hours
            // and removing one second keeps the end inside the same day.
            DateTime? _endtime = (_begintime.Value.AddHours(24)).AddSeconds(-1); 

            // The list is emptied before the service call so the old rows disappear at once; it is
            // replaced again once the page arrives.
            this.BreakfastList.Clear();

            // When Orderdate7 is chosen, both bounds are left unset, so the filter carries no date
            // range. Orderdate1 matches no branch and keeps the current-day window.
            if (this.SelectedTime.Date == Constants.Orderdate7)
            {
                _begintime = null;
                _endtime = null;
            }
            else if (this.SelectedTime.Date == Constants.Orderdate2)
            {
                // For Orderdate2 both bounds shift back one day, which gives the previous calendar
                // day.
                _begintime = _begintime.Value.AddDays(-1);
                _endtime = _endtime.Value.AddDays(-1);
            }
            else if (this.SelectedTime.Date == Constants.Orderdate13)
            {
                // This moves the start back to Monday of the current week and ends the window on
                // Sunday 23:59:59. For example, on a Wednesday DayOfWeek is 3, so the start moves by
                // (3 + 6) % 7 = 2 days back to Monday 00:00; on a Sunday (0) it moves 6 days back.
                _begintime = _begintime.Value.AddDays(-((Convert.ToInt32(_begintime.Value.DayOfWeek) + 6) % 7));
                _endtime = _begintime.Value.AddDays(7).AddSeconds(-1);
            }
            else if (this.SelectedTime.Date == Constants.Orderdate15)
            {
                // This is the same Monday calculation shifted seven days earlier, giving the
                // previous week from Monday 00:00 to Sunday 23:59:59.
                _begintime = _begintime.Value.AddDays(-((Convert.ToInt32(_begintime.Value.DayOfWeek) + 6) % 7) - 7);
                _endtime = _begintime.Value.AddDays(7).AddSeconds(-1);
            }

            // The _valid_date1 field carries the start of the window and _valid_date carries the
            // end.
            TUBreakfastVoucher _tubreakfastvoucher = new TUBreakfastVoucher() { _roomNo = this.Roomno, _valid_date1 = _begintime, _valid_date = _endtime };

            // When QBU is chosen, _state stays unset, so vouchers of every state are returned; any
            // other choice filters on that state.
            if (this.SelectedBreakfastType.BreakType != Constants.QBU)
            {
                _tubreakfastvoucher._state = this.SelectedBreakfastType.BreakType;
            }

            if (type == true)
            {
                // When both dates are empty, they are filled with the preset window so the screen
                // shows the range that was searched. If only one date is set, the other stays null
                // and is sent as it is.
                if (this.BeginTime == null && this.EndTime == null)
                {
                    this.BeginTime = _begintime;
                    this.EndTime = _endtime;
                }
                _tubreakfastvoucher._valid_date1 = this.BeginTime;
                _tubreakfastvoucher._valid_date = this.EndTime;

            }

            // Assigning through the Page property raises its change notification. The returned
            // page replaces the cached DataPage.
            Page = UserConnect.SearchBreakfastVoucherPage(_tubreakfastvoucher, new PageUtil { _pageIndex = pageindex, _pagesize = pagesize });

            // The grid is bound to the page's own list. The totals below therefore cover only this
            // page, not the whole result.
            this.BreakfastList = Page.List;

            // These are running sums of _num per state. For example, a page holding two FFANG rows
            // with _num 2 and 3 and one HSHOU row with _num 1 gives GrantCount 5 and RecycleCount
            // 1.
            int? grantCount = 0;
            int? recycleCount = 0;

            var _query = BreakfastList.ToList();

            var _grantQuery = from p in _query.ToList()
                           where p._state == Constants.FFANG
                           select p;
            _grantQuery.ToList().ForEach(x =>
            {
                grantCount = grantCount + x._num;
            });

            this.GrantCount = grantCount.Value;

            var _recycleQuery = from p in _query.ToList()
                           where p._state == Constants.HSHOU
                           select p;
            _recycleQuery.ToList().ForEach(x =>
            {
                recycleCount = recycleCount + x._num;
            });

            this.RecycleCount = recycleCount.Value;       
        }

        /// <summary>
        /// This rebuilds both choice lists from scratch, so calling it again does not create
        /// duplicate entries. It then selects QBU and Orderdate7 and loads the first page with the
        /// preset window.
        /// </summary>
        public void Refresh()
        {
            BreakfastTypeList.Clear();
            BreakfastTypeList.Add(new BreakfastType() { BreakType = Constants.QBU });
            BreakfastTypeList.Add(new BreakfastType() { BreakType = Constants.FFANG });
            BreakfastTypeList.Add(new BreakfastType() { BreakType = Constants.HSHOU });

            // Setting the selection through the property raises its change notification, so a
            // bound selector shows the default choice.
            this.SelectedBreakfastType = this.BreakfastTypeList.FirstOrDefault(x => x.BreakType == Constants.QBU);

            Time.Clear();
            Time.Add(new BreakfastDate() { Date = Constants.Orderdate7 });
            Time.Add(new BreakfastDate() { Date = Constants.Orderdate1 });
            Time.Add(new BreakfastDate() { Date = Constants.Orderdate2 });
            Time.Add(new BreakfastDate() { Date = Constants.Orderdate13 });
            Time.Add(new BreakfastDate() { Date = Constants.Orderdate15 });

            this.SelectedTime = this.Time.FirstOrDefault(x => x.Date == Constants.Orderdate7);

            this.BreakfastSearch(Constants.PageIndex, Constants.Pagesize, false);
        }
        #endregion

        #region
        /// <summary>
        /// The getter reads the local setting on every read: "1" shows the recycle control and any
        /// other value hides it. Because of this, a value passed to the setter lasts only until the
        /// next read.
        /// </summary>
        public Visibility RecycleVisibility
        {
            get
            {
                string isActive = LocalConfigProperties.GetLocalSettingBreakfastIsActived();

                if (isActive == "1")
                {
                    _recycleVisibility = Visibility.Visible;
                }
                else
                {
                    _recycleVisibility = Visibility.Collapsed;
                }
                return _recycleVisibility;
            }
            set
            {
                _recycleVisibility = value;
                this.RaisePropertyChanged("RecycleVisibility");
            }
        }
        #endregion

        /// <summary>
        /// This falls back to breakfastType when no selection is stored. That copy is taken from
        /// this same property at each search, so it only restores a value that was selected
        /// earlier.
        /// </summary>
        public BreakfastType SelectedBreakfastType
        {
            get
            {
                if (_selectedBreakfastType == null)
                {
                    _selectedBreakfastType = breakfastType;
                }

                return _selectedBreakfastType;
            }
            set
            {
                _selectedBreakfastType = value;
                this.RaisePropertyChanged("SelectedBreakfastType");
            }
        }

        public ObservableCollection<BreakfastType> BreakfastTypeList
        {
            get
            {
                return _breakfastTypeList ?? (_breakfastTypeList =
                new ObservableCollection<BreakfastType>());
            }
            set
            {
                _breakfastTypeList = value;
                this.RaisePropertyChanged("BreakfastTypeList");
            }
        }

        /// <summary>
        /// This uses the same fallback pattern with breakfastDate.
        /// </summary>
        public BreakfastDate SelectedTime
        {
            get
            {
                if (_selectedTime == null)
                {
                    _selectedTime = breakfastDate;
                }

                return _selectedTime;
            }
            set
            {
                _selectedTime = value;
                this.RaisePropertyChanged("SelectedTime");
            }
        }

        public ObservableCollection<BreakfastDate> Time
        {
            get
            {
                return _time ?? (_time =
                new ObservableCollection<BreakfastDate>());
            }
            set
            {
                _time = value;
                this.RaisePropertyChanged("Time");
            }
        }

        #region
        /// <summary>
        /// The initial label text comes from the field initializer; nothing else in this class
        /// changes it.
        /// </summary>
        public string IsRemark
        {
            get
            {
                return _isremark;
            }
            set
            {
                _isremark = value;
                this.RaisePropertyChanged("IsRemark");
            }
        }
        public bool IsBreakfast
        {
            get
            {
                return _isBreakfast;
            }
            set
            {
                _isBreakfast = value;
                this.RaisePropertyChanged("IsBreakfast");
            }
        }

        public DateTime? BeginTime
        {
            get
            {
                return _beginTime;
            }
            set
            {
                _beginTime = value;
                this.RaisePropertyChanged("BeginTime");
            }
        }

        public DateTime? EndTime
        {
            get
            {
                return _endTime;
            }
            set
            {
                _endTime = value;
                this.RaisePropertyChanged("EndTime");
            }
        }

        public string Roomno
        {
            get
            {
                return _roomno;
            }
            set
            {
                _roomno = value;
                this.RaisePropertyChanged("Roomno");
            }
        }
        #endregion

        /// <summary>
        /// The collection is created on first read so that bindings and the Clear call in
        /// BreakfastSearch never see null.
        /// </summary>
        public ObservableCollection<TUBreakfastVoucher> BreakfastList
        {
            get
            {
                if (_breakfastList == null)
                {
                    _breakfastList = new ObservableCollection<TUBreakfastVoucher>();
                }
                return _breakfastList;
            }
            set
            {
                _breakfastList = value;
                this.RaisePropertyChanged("BreakfastList");
            }
        }

        public int GrantCount
        {
            get
            {
                return _grantCount;
            }
            set
            {
                _grantCount = value;
                this.RaisePropertyChanged("GrantCount");
            }
        }

        public int RecycleCount
        {
            get
            {
                return _recycleCount;
            }
            set
            {
                _recycleCount = value;
                this.RaisePropertyChanged("RecycleCount");
            }
        }

        /// <summary>
        /// This property raises a notification, but the commands write the backing field directly
        /// and bypass it.
        /// </summary>
        public bool _SearchType
        {
            get { return _searchType; }
            set
            {
                _searchType = value;
                this.RaisePropertyChanged("_SearchType");
            }
        }


        public DataPage<TUBreakfastVoucher> Page
        {
            // An empty DataPage is created on first read, so Page.List can be read before any
            // search has run.
            get { return _page ?? (_page = new DataPage<TUBreakfastVoucher>()); }
            set
            {
                _page = value;
                this.RaisePropertyChanged("Page");
            }
        }

        /// <summary>
        /// Each read creates a new DelegateCommand, and CanExecExport lets it run at any time.
        /// </summary>
        public DelegateCommand<object> ExportCommand
        {
            get
            {
                return new DelegateCommand<object>(this.ExecExport, this.CanExecExport);
            }
        }

        private void ExecExport(object o)
        {
            this.ExportData();
        }

        /// <summary>
        /// Export the specific date
        /// </summary>
        private void ExportData()
        {
            // The helper is generic over the row type and the list type that it exports.
            ExportToExcelByNPOI<TUBreakfastVoucher, List<TUBreakfastVoucher>> helper = new ExportToExcelByNPOI<TUBreakfastVoucher, List<TUBreakfastVoucher>>();
            //拖出保存路径
            bool retvalue = helper.SetSavePath("早餐券查询");

            // SetSavePath returns false when no path is chosen, and then nothing is gathered or
            // written.
            if (retvalue)
            {
                //当用户选择了一个路径之后才去关联数据源

                helper.dataToExport = this.CreateExportDataSoure();
                // The dictionary maps TUBreakfastVoucher member names to the column headers shown
                // in the sheet.
                helper.customExportData = this.CreateDic();

                // Each cell value is passed through DataTransformFunc, which hands it back
                // unchanged.
                helper.GenerateExcel(this.DataTransformFunc);
            }
        }

        /// <summary>
        /// DataBang数据
        /// </summary>
        /// <returns></returns>
        private object DataTransformFunc(string name, object value)
        {
            // The name argument is ignored, so exported values keep their raw form.
            return value;
        }

        private Dictionary<string, string> CreateDic()
        {
            //--为导出而拼装自己的数据源
            Dictionary<string, string> _ExportDataDic = new Dictionary<string, string>()
            { {  "_valid_date","有效日期"},
                 {  "_roomNo","房号"},
                  {  "_standardName","入住标准"},
                   {  "_num","数量"},
                    {  "_createTime","发放时间"},
                     {  "_remark","备注"},
                      {  "_state","类型"}
            };
            return _ExportDataDic;
        }

        private List<TUBreakfastVoucher> CreateExportDataSoure()
        {
            // The rows are copied from Page.List into a new List, so only the page currently
            // loaded is exported, not every matching voucher.
            List<TUBreakfastVoucher> DateSoure = new List<TUBreakfastVoucher>();
            for (int i = 0; i < Page.List.Count(); i++)
            {
                DateSoure.Add(Page.List[i]);
            }
            //获取源数据
            return DateSoure;
        }

        private bool CanExecExport(object o)
        {
            return true;
        }
    }
}
