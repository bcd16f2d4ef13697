/*
 * Holds the check-in form's bindable state and its validation helpers. The three rate-standard
 * flags (preferential, hourly, normal) work as one exclusive choice: setting one to true clears
 * the other two. The preferential and hourly setters also rebuild the house-plan and standard
 * lists from RoomConnect, select the first standard and write the order's due check-out time. Most
 * collections are created lazily on first read. GetValidationError and IsValid are the validation
 * entry points, and OnCloseWindow raises CloseWindow to the view.
 */
using System;
using System.Linq;
using Common;
using Common.Event;
using Common.ViewModelBase;
using Model.HotelModels;
using Model.HotelService;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using System.Collections.ObjectModel;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows;
using System.Windows.Media.Imaging;
using System.ComponentModel;


namespace CheckIn.ViewModel
{
    public partial class CheckInViewModel : BaseViewModel
    {
        #region 证件核对

        /// <summary>
        /// "证件核对"委托关闭window事件
        /// </summary>
        public event EventHandler CloseWindow
        {
            // Custom accessors keep subscribers in the closeWindowHandler delegate field, which
            // OnCloseWindow reads.
            add { closeWindowHandler += value; }
            remove { closeWindowHandler -= value; }
        }
        protected virtual void OnCloseWindow()
        {
            // The local copy means a subscriber removed between the null check and the call cannot
            // cause a null-reference call.
            EventHandler handler = closeWindowHandler;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        #endregion

        #region Property


        #region 房屋计划、标准变更页面
        /// <summary>
        /// 专时房选中值
        /// </summary>
        public bool PreferentialStandard
        {
            get { return _preferentialStandard; }
            set
            {
                // The notification is raised before the side effects, and setting false only
                // notifies.
                _preferentialStandard = value;
                RaisePropertyChanged("PreferentialStandard");

                if (PreferentialStandard)
                {
                    IsStardand = true;
                    // The other two flags are cleared through their backing fields, so their
                    // setters' side effects do not run and no PropertyChanged is raised for them.
                    _normalStandard = false;
                    _hourStandard = false;
                    CheckInStandardObc.Clear();

                    // The house-plan list is replaced with exactly two entries, and the first is
                    // selected.
                    HousePlanObc.Clear();
                    HousePlanObc.Add(Constants.FJFATS);
                    HousePlanObc.Add(Constants.FJFASGFJ);
                    this.SelectHousePlan = HousePlanObc[0];

                    // Only special rooms matching _limit_logo "1" are listed, each mapped to a
                    // standard with its plan code, name and out time.
                    var roomlist = RoomConnect.SearchRSpecialRoom(new TRSpecialRoom { _limit_logo = "1" });
                    foreach (var item in roomlist)
                    {
                        var st = new CheckInStandard
                        {
                            StandardCode = item._plan_code,
                            StandardName = item._planname,
                            OutTime = item._out_time
                        };
                        CheckInStandardObc.Add(st);
                    }
                    // With no standards returned, nothing is selected, the due check-out time is
                    // left as it was and GetSpecialPrice is not called.
                    if (CheckInStandardObc.Count >= 1)
                    {
                        SelectCheckInStandard = CheckInStandardObc[0];
                        //根据当前选中的行联动
                        if (CheckInRoomModelObc.Any())
                        {
                            // Only the first room row receives the selected standard, not every
                            // row.
                            CheckInRoomModelObc[0].BottomSelectCheckInStandard = SelectCheckInStandard;
                        }

                        DateTime? outTime = CheckInStandardObc[0].OutTime;
                        DateTime _db = HotelConnect.GetDateTime();
                        string outTimeText = string.Empty;
                        string departureDate = string.Empty;


                        if (outTime != null)
                        {
                            outTimeText = outTime.Value.ToShortTimeString();

                            // The server time is compared with the plan's out time on the date
                            // that Convert.ToDateTime gives a time-only string. For example, an
                            // out time of 12:00 and a server time of 14:00 give the next day,
                            // while a server time of 10:00 gives the same day.
                            if (DateTime.Compare(_db, Convert.ToDateTime(outTimeText)) == 1)
                            {
                                departureDate = _db.AddDays(1).ToShortDateString();
                            }
                            else
                            {
                                departureDate = _db.ToShortDateString();
                            }
                        }
                        // When the plan has no out time, check-out is 12:00 by the same rule.
                        if (outTime != null)
                            _db = DateTime.Parse(departureDate + " " + outTime.Value.ToString("HH:mm"));
                        else
                            _db = NoonDeparture(_db);
                        // The computed departure is written straight onto the order.
                        TuOrder._due_check_out_time = _db;

                        // The special price is fetched only after the standard and the check-out
                        // time are set.
                        GetSpecialPrice();
                    }
                }
            }
        }
        /// <summary>
        /// 钟点房选中值
        /// </summary>
        public bool HourStandard
        {
            get { return _hourStandard; }
            set
            {
                _hourStandard = value;
                RaisePropertyChanged("HourStandard");

                if (HourStandard)
                {
                    // Mirrors the preferential setter: the other flags are cleared through their
                    // fields, and the house plans become two fixed entries with the first
                    // selected.
                    IsStardand = true;
                    _normalStandard = false;
                    _preferentialStandard = false;
                    CheckInStandardObc.Clear();

                    HousePlanObc.Clear();
                    HousePlanObc.Add(Constants.FJFAZD);
                    HousePlanObc.Add(Constants.FJFASGFJ);
                    this.SelectHousePlan = HousePlanObc[0];

                    // Hourly rooms matching _limit_logo "1" become standards that carry a time
                    // length instead of an out time.
                    var roomlist = RoomConnect.SearchRHourRoom(new TRHourRoom { _limit_logo = "1" });
                    foreach (var item in roomlist)
                    {

                        var st = new CheckInStandard
                        {
                            StandardCode = item._z_code,
                            StandardName = item._z_name,
                            TimeLength = item._time_length
                        };
                        CheckInStandardObc.Add(st);
                    }

                    if (CheckInStandardObc.Count >= 1)
                    {
                        SelectCheckInStandard = CheckInStandardObc[0];
                        //根据当前选中的行联动
                        if (CheckInRoomModelObc.Any())
                        {
                            CheckInRoomModelObc[0].BottomSelectCheckInStandard = SelectCheckInStandard;
                        }

                        // A positive plan length is added to server time. For example, a length of
                        // 4 at 13:30 gives a check-out of 17:30. A null or zero length falls to
                        // the else branch.
                        if (SelectCheckInStandard.TimeLength != null && SelectCheckInStandard.TimeLength > 0)
                        {
                            TuOrder._due_check_out_time = HotelConnect.GetDateTime().AddHours(Convert.ToDouble(SelectCheckInStandard.TimeLength));
                        }
                        else//钟点房时长无默认值暂时默认为3小时
                        {
                            // Without a plan length, check-out is server time plus three hours.
                            TuOrder._due_check_out_time = HotelConnect.GetDateTime().AddHours(3);
                        }

                    }

                    // Unlike GetSpecialPrice, this runs even when no hourly standards were
                    // returned.
                    GetHourPrice();
                }
            }
        }

        #endregion

        /// <summary>
        /// 选择会员等级　会员等级默认值
        /// </summary>
        public CellLevelModel SelectCellLevel
        {
            // Never returns null: a null field, including one set through the setter, is replaced
            // with an empty CellLevelModel on the next read.
            get { return _selectCellLevel ?? (_selectCellLevel = new CellLevelModel()); }
            set
            {
                _selectCellLevel = value;
                RaisePropertyChanged("SelectCellLevel");
            }
        }

        public ObservableCollection<CellLevelModel> CellLevelObc
        {
            get
            {
                // The four levels, coded 0 to 3, are built once on first read without a change
                // notification. A list assigned through the setter is never refilled.
                if (_cellLevelObc != null) return _cellLevelObc;
                _cellLevelObc = new ObservableCollection<CellLevelModel>();
                _cellLevelObc.Add(new CellLevelModel { CellCode = 0, CellName = Constants.THJBQN });
                _cellLevelObc.Add(new CellLevelModel { CellCode = 1, CellName = Constants.THJBSN });
                _cellLevelObc.Add(new CellLevelModel { CellCode = 2, CellName = Constants.THJBGN });
                _cellLevelObc.Add(new CellLevelModel { CellCode = 3, CellName = Constants.THJBBD });
                return _cellLevelObc;
            }
            set
            {
                _cellLevelObc = value;
                RaisePropertyChanged("CellLevelObc");
            }
        }

        /// <summary>
        /// CheckIn登记数据 
        /// </summary>
        public ObservableCollection<CheckInRoomModel> CheckInRoomModelObc
        {
            get
            {
                // Lazily created, so Any() and the index 0 lookups in the standard setters work on
                // an empty list.
                return _checkInRoomModelObc ?? (_checkInRoomModelObc = new ObservableCollection<CheckInRoomModel>());
            }
            set
            {
                _checkInRoomModelObc = value;
                RaisePropertyChanged("CheckInRoomModelObc");
            }
        }

        public CheckInRoomModel SelectCheckInRoomModel
        {
            get { return _selectCheckInRoomModel; }
            set
            {
                _selectCheckInRoomModel = value;
                RaisePropertyChanged("SelectCheckInRoomModel");
            }
        }

        /// <summary>
        /// 房态变化传值model
        /// </summary>
        public CheckInRoomModel BookingPar { get; set; }

        public ObservableCollection<string> MarketType
        {
            get
            {
                if (_marketType == null)
                {
                    // The first read of MarketType also sets the selected market type to the first
                    // entry through its field, without notification. Until then SelectMarketType
                    // returns null.
                    _marketType = new ObservableCollection<string>();
                    _marketType.Add(Constants.SK);
                    _marketType.Add(Constants.BRSK);
                    _marketType.Add(Constants.DW);
                    _marketType.Add(Constants.HY);
                    _marketType.Add(Constants.RZSCFL3);
                    _selectMarketType = _marketType[0];
                }
                return _marketType;
            }
            set
            {
                _marketType = value;
                RaisePropertyChanged("MarketType");
            }
        }

        /// <summary>
        /// 市场分类
        /// </summary>
        public string SelectMarketType
        {
            get { return _selectMarketType; }
            set
            {
                _selectMarketType = value;
                RaisePropertyChanged("SelectMarketType");
            }
        }

        /// <summary>
        /// 证件性别
        /// </summary>
        public ObservableCollection<TUMaleModel> MaleModelObc
        {
            get
            {
                if (_maleModelObc == null)
                {
                    // Starts empty; entries must be added elsewhere.
                    _maleModelObc = new ObservableCollection<TUMaleModel>();
                }
                return _maleModelObc;
            }
            set
            {
                _maleModelObc = value;
                RaisePropertyChanged("MaleModelObc");
            }
        }


        /// <summary>
        /// 证件性别选中值
        /// </summary>
        public TUMaleModel SelectTuMaleModel
        {
            get { return _selectTuMaleModel; }
            set
            {
                _selectTuMaleModel = value;
                RaisePropertyChanged("SelectTuMaleModel");
            }
        }


        /// <summary>
        /// 是否弹出自定义证件类型框
        /// </summary>
        public bool IsSelectTemBtn
        {
            get { return _isSelectTemBtn; }
            set
            {
                _isSelectTemBtn = value;
                RaisePropertyChanged("IsSelectTemBtn");
            }
        }

        /// <summary>
        /// 团体单位数据
        /// </summary>
        public TUTeam TuTeamModel
        {
            get
            {
                if (_tuTeamModel == null)
                {
                    // Never returns null on read, so IsValid can read _team_name without a null
                    // check.
                    _tuTeamModel = new TUTeam();
                }
                return _tuTeamModel;
            }
            set
            {
                _tuTeamModel = value;
                RaisePropertyChanged("TuTeamModel");
            }
        }

        /// <summary>
        /// 结算方式
        /// </summary>
        public ObservableCollection<THSettlement> SelectSysTypeObc
        {
            get
            {
                // Lazily created empty; settlement entries are added by other members of the
                // class.
                return _selectSysTypeObc ?? (_selectSysTypeObc = new ObservableCollection<THSettlement>());
            }
            set
            {
                _selectSysTypeObc = value;
                RaisePropertyChanged("SelectSysTypeObc");
            }
        }

        /// <summary>
        /// 判断是否团体预离
        /// </summary>
        public bool IsTeam
        {
            get { return _isTeam; }
            set
            {
                _isTeam = value;
                RaisePropertyChanged("IsTeam");
            }
        }

        /// <summary>
        /// 住店类型判断
        /// </summary>
        public bool IsStardand
        {
            // True when the preferential or hourly standard is chosen, and false when the normal
            // standard is chosen.
            get { return _isStardand; }
            set
            {
                _isStardand = value;
                RaisePropertyChanged("IsStardand");
            }
        }


        public BitmapImage IdImage
        {
            get
            {
                return idImage;
            }
            set
            {
                idImage = value;
                RaisePropertyChanged("IdImage");
            }
        }


        /// <summary>
        /// 挂账入住
        /// </summary>
        public bool IsCreditCheckIn
        {
            get { return _isCreditCheckIn; }
            set
            {
                _isCreditCheckIn = value;
                RaisePropertyChanged("IsCreditCheckIn");
            }
        }

        /// <summary>
        /// 挂账入住 下拉框是否选中
        /// </summary>
        public bool IsCreditEnabled
        {
            get { return _isCreditEnabled; }
            set
            {
                _isCreditEnabled = value;
                RaisePropertyChanged("IsCreditEnabled");
            }
        }

        /// <summary>
        /// 是否可以删除客人
        /// </summary>
        public bool CanDeleteGuest
        {
            // Always true; there is no condition to change it.
            get { return true; }
        }

        # endregion

        /// <summary>
        /// 提示证件文件不存在并停止计时
        /// </summary>
        private void ShowIdFileNotExistsMessage()
        {
            // The message is shown first, then the timer is stopped.
            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.IDFileNotExists });
            StopTimerBeforeClosed();
        }

        #region IDataErrorInfo 验证当前界面数据

        /// <summary>
        /// 添加字段调用的验证
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        private string GetValidationError(string propertyName)
        {
            // error is a shared field, reset here so a name outside the switch returns null, which
            // counts as passing.
            error = null;
            switch (propertyName)
            {
                case "_name":
                    error = Validate(MainGuest._name);
                    break;

                case "_cert_no":
                    error = Validate(MainGuest._cert_no);
                    break;

                case "StandardName":
                    // Requires SelectCheckInStandard to be non-null whenever "StandardName" is
                    // validated, because its name is read directly.
                    error = Validate(SelectCheckInStandard.StandardName);
                    break;
            }

            return error;
        }

        /// <summary>
        /// 界面是否验证通过
        /// </summary>
        public bool IsValid
        {
            get
            {
                // A team check-in with at least one room row and a non-null team name passes
                // without any field checks. An empty team name still counts as present here.
                if (IsTeam && CheckInRoomModelObc.Count > 0 && TuTeamModel._team_name != null)
                {
                    return true;
                }
                // Stops at the first property in ValidatedProperties that reports an error.
                foreach (string property in ValidatedProperties)
                {
                    if (GetValidationError(property) != null)
                        return false;
                }
                return true;
            }
        }
        /// <summary>
        /// 通用验证
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        string Validate(string value)
        {
            // A value of only spaces counts as missing, the same as null or empty.
            if (IsStringMissing(value))
            {
                return "字段不能为空";
            }
            return null;
        }


        string ValidateNum(string num)
        {
            // Only the exact text "0" is rejected as a zero; "00" or " 0" pass.
            if (string.IsNullOrEmpty(num) || num.Equals("0"))
            {
                return "字段不能为空";
            }
            return null;
        }
        /// <summary>
        /// 验证字符值不为空
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        static bool IsStringMissing(string value)
        {
            // For example, "  " trims to empty and returns true, while " a " returns false.
            return string.IsNullOrEmpty(value) || value.Trim() == string.Empty;
        }
        #endregion

        /// <summary>
        /// 普通标准房价
        /// </summary>
        public bool NormalStandard
        {
            get
            {
                return _normalStandard;
            }
            set
            {
                _normalStandard = value;

                RaisePropertyChanged("NormalStandard");

                if (NormalStandard)
                {
                    // Choosing the normal standard turns IsStardand off, clears the other two
                    // flags through their fields, and then calls ChangedCust.
                    IsStardand = false;
                    _preferentialStandard = false;
                    _hourStandard = false;
                    ChangedCust();
                }
            }
        }

        private void RefreshCustomer()
        {
            // Gives callers a separate name for the same ChangedCust call that NormalStandard
            // makes.
            ChangedCust();
        }
    }
}
