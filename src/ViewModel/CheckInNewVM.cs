/*
 * Drives the check-in form. It collects a main guest, a customer with its guest source, a check-in
 * type and standard, and one row per room, prices each row from the service price tables, and
 * submits everything through UserConnect.CheckInNew before printing slips, taking a deposit and
 * writing door cards. Each constructor passes its setup to a BackgroundWorker, which at once runs
 * CommonInit, InitWithRoom or InitWithDestine back on the UI thread. CommonInit may start a
 * three-second card reader timer whose reads go through ResetBind. Most prices, plans, deposits
 * and order fields come from GuestSource, CheckInType, SelectedCustomer and
 * SelectedCheckInStandard. ResetBind changes them in the order ResetOrder, ResetOrderRoom,
 * GetCheckInStandard, while a type change reloads standards before it reprices.
 */
namespace CheckIn.ViewModel
{
    using CheckIn.ChildWindow;
    using Common;
    using Common.Event;
    using Common.InterfaceFile.ID;
    using Common.ShowWindow;
    using Common.Utils;
    using Common.ViewModelBase;
    using GalaSoft.MvvmLight.Messaging;
    using log4net;
    using Model;
    using Model.Common;
    using Model.HotelModels;
    using Model.HotelService;
    using Model.RoomModels;
    using Model.RoomService;
    using Model.ServiceConnect;
    using Model.UserModels;
    using Model.UserService;
    using PrintDocument;
    using PrintDocument.PrintModel;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Timers;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;
    using Microsoft.Practices.Prism.Commands;

    /// <summary>
    /// 功能描述:CheckInNewVM
    /// </summary>
    public class CheckInNewVM : BaseViewModel
    {
        #region 成员变量
        /// <summary>
        /// 成员变量
        /// </summary>
        private string _dllName = LocalConfigProperties.GetLocalSettingIdReaderType();

        /// <summary>
        /// 配置线程
        /// </summary>
        private System.Threading.Thread configThread;
        /// <summary>
        /// id阅读器计时器
        /// </summary>
        private Timer _idReaderTimer;

        /// <summary>
        /// 阿里信用住已验证标识
        /// </summary>
        public int CreditInNetSignFlag = -1;

        /// <summary>
        /// 是否为预订入住
        /// </summary>
        public bool IsDestineCheckIn = false;

        /// <summary>
        /// Tab of the form. 0 is the individual check-in and 1 the team check-in. The property
        /// setter also switches the credit-in controls, and CheckIn, DataCheck, PrintVoucher,
        /// PayDeposit and the team builder all branch on this value.
        /// </summary>
        private int _SelectedCheckInIndex;

        /// <summary>
        /// Visibility of the credit-in controls. The SelectedCheckInIndex setter collapses them for
        /// tab 1 and shows them for any other tab.
        /// </summary>
        private Visibility _AliCreditInVisibility = Visibility.Visible;

        /// <summary>
        /// Backing field of MainGuest. The getter replaces null with a new empty TUGuest, so code
        /// that reads MainGuest never gets null.
        /// </summary>
        private TUGuest _MainGuest;

        /// <summary>
        /// Photo shown for the main guest. It is decoded from TUGuest._photo bytes on the UI thread
        /// by the two image methods.
        /// </summary>
        private BitmapImage idImage;

        /// <summary>
        /// 入住日期
        /// </summary>
        private DateTime? checkInDate = DateTime.Now;

        /// <summary>
        /// 更多宾客信息联动
        /// </summary>
        private ObservableCollection<CertModel> _CertTypeList;

        /// <summary>
        /// Backing field of SelectedCertType. A null value is replaced by the first CertTypeList
        /// entry on the next read.
        /// </summary>
        private CertModel _SelectedCertType;

        /// <summary>
        /// One-line summary of the main guest's last stay, built by GetHistoryOrder. It is set to
        /// an empty string when the guest has no archive number or no history.
        /// </summary>
        private string _ConsumptionRecordStr;

        /// <summary>
        /// 性别
        /// </summary>
        private List<SexModel> _SexList;

        /// <summary>
        /// Starts as a new SexModel rather than null, so the fallback in the SelectedSex getter
        /// only runs after something assigns null.
        /// </summary>
        private SexModel _SelectedSex = new SexModel();

        /// <summary>
        /// Staff list, loaded in CommonInit from the warehouse connection.
        /// </summary>
        private ObservableCollection<HUser> _UserList;

        /// <summary>
        /// Door lock switch read once from local settings. MakeCard opens the lock dialog only when
        /// this reads "1" and the room has a lock interface code.
        /// </summary>
        private string lockIsActived = LocalConfigProperties.GetLocalSettingLockerIsActived();

        /// <summary>
        /// Selected staff member. CommonInit sets it to the logged-in user when the staff list is
        /// not empty.
        /// </summary>
        private HUser _SelectedBlackUser;

        /// <summary>
        /// Team name. DataCheck requires it on the team tab, and the team record stores it as
        /// _team_name.
        /// </summary>
        private string _groupName;

        /// <summary>
        /// Cleared by InitWithDestine for an individual reservation (_isgroup 0).
        /// </summary>
        private bool _isModify = true;

        /// <summary>
        /// Cleared by InitWithDestine for a group reservation, which also copies the group name.
        /// </summary>
        private bool _isModifyLeft = true;

        /// <summary>
        /// Payers for the team's shared bill, loaded in CommonInit with the first one preselected.
        /// The team record takes the selected payer's _code, and the team slip prints its name.
        /// </summary>
        private ObservableCollection<TUMaleModel> _maleObc;

        private TUMaleModel _selectTuMale;

        /// <summary>
        /// Backing field of SelectedCustomer. Assigning null resets the customer, and the getter
        /// then hands out a new empty CheckInCustomer.
        /// </summary>
        private CheckInCustomer _SelectedCustomer;

        /// <summary>
        /// Guest source constant: KYSK, KYHY, KYDW or KYZJ. Together with CheckInType it chooses
        /// the price plan, the price, the deposit rule, the printed customer field and which order
        /// field receives the customer code.
        /// </summary>
        private string _GuestSource;

        /// <summary>
        /// Stay length in days. When orders and the team record are built, and when rooms are
        /// searched, 0 is sent as 1.
        /// </summary>
        private int _DayNum;

        /// <summary>
        /// Expected departure. DataCheck rejects a null value or one earlier than the local time.
        /// </summary>
        private DateTime? _OutTime;
        /// <summary>
        /// Check-in type from 1 to 4. Types 2 and 3 load hourly and special standards and prices,
        /// type 4 prices every room at 0, and CommonInit turns 0 into 1.
        /// </summary>
        private int _CheckInType;

        /// <summary>
        /// Standards offered for the current type and customer. GetCheckInStandard and its helpers
        /// clear and refill it.
        /// </summary>
        private ObservableCollection<CheckInStandard> _CheckInStandardList;

        /// <summary>
        /// Selected standard. Its code is written into every order and selects the row in the
        /// hourly and special price lookups.
        /// </summary>
        private CheckInStandard _SelectedCheckInStandard;

        /// <summary>
        /// Channel written to orders and the team. CommonInit sets BRSK when it is null, and a
        /// reservation maps its order source through GetCheckInChannel.
        /// </summary>
        private string _CheckInChannel;

        /// <summary>
        /// Set for reservations whose order type is "6". CreditInVerification then uses credit-in
        /// without asking and shows a message for every failure.
        /// </summary>
        private bool _IsUseAliCreditIn;

        /// <summary>
        /// Written to each order as _account_to, 1 when set and 0 when not.
        /// </summary>
        private bool _IsPaytoOther = true;

        /// <summary>
        /// Written to each order as _free_talk, 1 when set and 0 when not.
        /// </summary>
        private bool _IsLocalCallFree = true;

        /// <summary>
        /// Call level choices, codes 0 to 3.
        /// </summary>
        private ObservableCollection<CellLevelModel> _CallLevelList;

        /// <summary>
        /// Selected call level. CommonInit picks the first one, and CtorCheckInList writes its code
        /// into each order as a short.
        /// </summary>
        private CellLevelModel _SelectedCallLevel;

        /// <summary>
        /// One row per room to check in. Row 0 carries the main guest object. The card reader, the
        /// room picker and the remove command add, fill and drop rows.
        /// </summary>
        private ObservableCollection<CTUCheckIn> _CheckInList;

        /// <summary>
        /// Single row selected in the grid.
        /// </summary>
        private CTUCheckIn _SelectedCheckInItem;

        /// <summary>
        /// Rows the user has marked. Partial check-in and the price change work only on these.
        /// </summary>
        private ObservableCollection<CTUCheckIn> _SelectCheckInLists;

        /// <summary>
        /// Set to false by InitWithDestine when the reservation's order type is "6".
        /// </summary>
        private bool _selectRoomIsEnable = true;
        /// <summary>
        /// Backing field of TuTogetherItem, created on first read.
        /// </summary>
        private ObservableCollection<TUTogether> _tuTogetherItem;

        /// <summary>
        /// Reservation sent to CheckInNew when checking in from a reservation. The hourly and
        /// special standard lookups also read it to select the reserved standard again.
        /// </summary>
        private TUReserve _ReserveModel = new TUReserve();

        /// <summary>
        /// Reserved room records copied out of the reservation model and sent as the reserve room
        /// list.
        /// </summary>
        private ObservableCollection<TUReserveRoom> _ReserveRoomListModel = new ObservableCollection<TUReserveRoom>();

        /// <summary>
        /// Guests whose _spell matches the text typed into the guest search. TextChanged fills it.
        /// </summary>
        private ObservableCollection<TUGuest> _tuGuestCollection; //自动匹配宾客
        /// <summary>
        /// Opens the guest suggestion list. TextChanged sets it when there are matches, and
        /// ResetBind always clears it at its end.
        /// </summary>
        private bool _isOpenVm;
        #endregion

        #region LeftEvent
        /// <summary>
        /// Customer type choices, built on first read.
        /// </summary>
        private ObservableCollection<CustomerType> _customerTypeObc; //下拉客源类型

        private CustomerType _selecCustomerType;   //选中的类型

        /// <summary>
        /// Price plan choices, FJFASK and FJFASGFJ.
        /// </summary>
        private ObservableCollection<string> _housePlanObc;   //房价计算方式

        /// <summary>
        /// Market type choices, built on first read with the first one selected.
        /// </summary>
        private ObservableCollection<string> _marketType; //客户类型

        private string _selectMarketType;

        private ObservableCollection<CheckInStandard> _checkInStandardObc;  //入住标准集合

        private ObservableCollection<CheckInRoomModel> _checkInRoomModelObc;  //选中的房间

        /// <summary>
        /// Order template, created on first read with three switches set to 1.
        /// </summary>
        private TUOrder _tuOrder;

        private bool _priceIsEnable = false;

        private bool _isStardand = false;
        /// <summary>
        /// Made visible by InitWithDestine, which at the same time collapses the room picker.
        /// </summary>
        private Visibility _isCheckInVisibility = Visibility.Collapsed;

        /// <summary>
        /// Collapsed for a check-in from a reservation, whose rooms come from the reservation
        /// instead of the picker.
        /// </summary>
        private Visibility _SelectRoomVisibility = Visibility.Visible;

        #endregion

        /// <summary>
        /// 用于计时器计算时间
        /// </summary>
        private DateTime timestart = DateTime.Now;

        #region Method2

        #region 初始化Method
        //手动入住构造函数(checkType:1散客,2团队)
        /// <summary>
        /// 初始化<see cref="CheckInNewVM"/> class.
        /// </summary>
        /// <param name="checkType">The check type.</param>
        public CheckInNewVM(int checkType)
        {
            // Maps the requested mode to a tab: the individual constant selects 0 and the team
            // constant selects 1. Any other value leaves the default 0.
            if (checkType == (int)Constants.ChInType.checkIn)
            {
                this.SelectedCheckInIndex = 0; //left
            }
            else if (checkType == (int)Constants.ChInType.teamCheckIn)
            {
                this.SelectedCheckInIndex = 1;  //right
            }

            // The form is shown before its data is ready. RunWorkerAsync returns at once, and the
            // worker only hands CommonInit back to the UI thread, so bindings first read every
            // property with its default value.
            var businessLogicWorker = new BackgroundWorker();
            //后台线程
            businessLogicWorker.DoWork += new DoWorkEventHandler(this.OnBackgroundWorker3DoWork);
            businessLogicWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnBackgroundWorker3RunWorkerCompleted);
            businessLogicWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Unhooks both handlers once the worker has finished, so the finished worker no longer
        /// refers to this view model through its events.
        /// </summary>
        private void OnBackgroundWorker3RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var backGroundWork = sender as BackgroundWorker;
            backGroundWork.DoWork -= this.OnBackgroundWorker3DoWork;
            backGroundWork.RunWorkerCompleted -= this.OnBackgroundWorker3RunWorkerCompleted;
        }

        private void OnBackgroundWorker3DoWork(object sender, DoWorkEventArgs e)
        {
            // Dispatcher.Invoke blocks the worker thread until CommonInit has finished on the UI
            // thread. Bound collections, images and message boxes have to be touched there.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                this.CommonInit();
            }));
        }

        /// <summary>
        /// 初始化<see cref="CheckInNewVM"/> class.
        /// </summary>
        public CheckInNewVM(CheckInRoomModel chenkInRoom)
        {

            // Same pattern as the mode constructor, except that the room travels as the worker
            // argument and InitWithRoom does the setup.
            var businessLogicWorker = new BackgroundWorker();
            //后台线程
            businessLogicWorker.DoWork += new DoWorkEventHandler(this.OnBackgroundWorkerDoWork);
            businessLogicWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnBackgroundWorkerRunWorkerCompleted);
            businessLogicWorker.RunWorkerAsync(chenkInRoom);
        }

        private void OnBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var backGroundWork = sender as BackgroundWorker;
            backGroundWork.DoWork -= this.OnBackgroundWorkerDoWork;
            backGroundWork.RunWorkerCompleted -= this.OnBackgroundWorkerRunWorkerCompleted;
        }

        private void OnBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // 在线程内部调用  
            var inParam = e.Argument as CheckInRoomModel;
            // InitWithRoom runs on the UI thread, and the worker completes only after it returns.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                this.InitWithRoom(inParam); // 代表主线程执行该函数  
            }));
        }

        /// <summary>
        /// 初始化<see cref="CheckInNewVM"/> class.
        /// </summary>
        public CheckInNewVM(DestineManagementBusModel model)
        {

            // Reservation variant. The reservation model travels as the worker argument and
            // InitWithDestine does the setup on the UI thread.
            var businessLogicWorker = new BackgroundWorker();
            //后台线程
            businessLogicWorker.DoWork += new DoWorkEventHandler(this.OnBackgroundWorker2DoWork);
            businessLogicWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnBackgroundWorker2RunWorkerCompleted);
            businessLogicWorker.RunWorkerAsync(model);
        }

        private void OnBackgroundWorker2RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var backGroundWork = sender as BackgroundWorker;
            backGroundWork.DoWork -= this.OnBackgroundWorker2DoWork;
            backGroundWork.RunWorkerCompleted -= this.OnBackgroundWorker2RunWorkerCompleted;
        }

        private void OnBackgroundWorker2DoWork(object sender, DoWorkEventArgs e)
        {
            // 在线程内部调用  
            var inParam = e.Argument as DestineManagementBusModel;
            // InitWithDestine runs on the UI thread, and the worker waits for it before
            // completing.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                this.InitWithDestine(inParam); // 代表主线程执行该函数  
            }));
        }
        #endregion

        #region 获取可变化房价
        /// <summary>
        /// 获取房价方案
        /// </summary>
        /// <returns>
        /// 房价计划
        /// </returns>
        private string GetRoomPricePlan()
        {
            // Chooses the price plan label from GuestSource and CheckInType. Only type 1 depends
            // on the source: KYSK gives FJFASK, KYDW gives FJFADW, KYZJ gives FJFAZJ and KYHY
            // gives FJFAHY. Types 2, 3 and 4 give FJFAZD, FJFATS and FJFAMF for every source. For
            // example, KYDW with type 1 gives FJFADW, while KYDW with type 3 gives FJFATS.
            string housePlan = Constants.FJFASK;
            switch (this.GuestSource)
            {
                case Constants.KYSK:
                    // Inside a named source, a type outside 1 to 4 matches no case and keeps the
                    // FJFASK set at the start.
                    switch (this.CheckInType)
                    {
                        case 1: // 时租
                            housePlan = Constants.FJFASK;
                            break;
                        case 2:
                            housePlan = Constants.FJFAZD;
                            break;
                        case 3:
                            housePlan = Constants.FJFATS;
                            break;
                        case 4:
                            housePlan = Constants.FJFAMF;
                            break;
                    }

                    break;
                case Constants.KYDW:
                    switch (this.CheckInType)
                    {
                        case 1: // 时租
                            housePlan = Constants.FJFADW;
                            break;
                        case 2:
                            housePlan = Constants.FJFAZD;
                            break;
                        case 3:
                            housePlan = Constants.FJFATS;
                            break;
                        case 4:
                            housePlan = Constants.FJFAMF;
                            break;
                    }

                    break;
                case Constants.KYZJ:
                    switch (this.CheckInType)
                    {
                        case 1: // 时租
                            housePlan = Constants.FJFAZJ;
                            break;
                        case 2:
                            housePlan = Constants.FJFAZD;
                            break;
                        case 3:
                            housePlan = Constants.FJFATS;
                            break;
                        case 4:
                            housePlan = Constants.FJFAMF;
                            break;
                    }

                    break;
                case Constants.KYHY:
                    switch (this.CheckInType)
                    {
                        case 1: // 时租
                            housePlan = Constants.FJFAHY;
                            break;
                        case 2:
                            housePlan = Constants.FJFAZD;
                            break;
                        case 3:
                            housePlan = Constants.FJFATS;
                            break;
                        case 4:
                            housePlan = Constants.FJFAMF;
                            break;
                    }

                    break;
                // A source that matches none of the four constants, including null, gets the same
                // plans as KYSK.
                default:
                    switch (this.CheckInType)
                    {
                        case 1: // 时租
                            housePlan = Constants.FJFASK;
                            break;
                        case 3:
                            housePlan = Constants.FJFATS;
                            break;
                        case 2:
                            housePlan = Constants.FJFAZD;
                            break;
                        case 4:
                            housePlan = Constants.FJFAMF;
                            break;
                        default:
                            housePlan = Constants.FJFASK;
                            break;
                    }

                    break;
            }

            return housePlan;
        }

        /// <summary>
        /// Gets the room price by cur customer and standard.
        /// </summary>
        /// <param name="roomTypeCode">Type of the room code.</param>
        /// <returns>
        /// 房价
        /// </returns>
        private float? GetRoomPriceByCurCustomerAndStandard(string roomTypeCode, ref int breakfastNum)
        {
            // Returns the price for one room type and may write a breakfast count into
            // breakfastNum. Types 2 and 3 price from the selected standard's code and leave
            // breakfastNum as passed in, and type 4 gives 0. Type 1 uses the customer's table: the
            // default member type for KYSK, the protocol price for KYDW, the mediation price for
            // KYZJ and the member type price for KYHY. A type outside 1 to 4 uses the KYSK table
            // for every source.
            float? result = 0;

            switch (this.GuestSource)
            {
                case Constants.KYSK:
                    switch (this.CheckInType)
                    {
                        case 1: // 时租
                            result = this.GetSkRoomPrice(roomTypeCode, ref breakfastNum);
                            break;
                        case 3: // 特价
                            // Types 2 and 3 read SelectedCheckInStandard, so GetCheckInStandard
                            // must already have loaded the matching standard list, or the lookup
                            // falls back to the room type price.
                            result = this.GetSpecilRoomPrice(SelectedCheckInStandard.StandardCode, roomTypeCode);
                            break;
                        case 2: // 钟点
                            result = this.GetHourRoomPrice(SelectedCheckInStandard.StandardCode, roomTypeCode);
                            break;

                        case 4: // 免费
                            result = 0;
                            break;
                        default: // 时租
                            result = this.GetSkRoomPrice(roomTypeCode, ref breakfastNum);
                            break;
                    }

                    break;
                case Constants.KYDW:

                    switch (this.CheckInType)
                    {
                        case 1: // 时租
                            // For units, breakfast comes from the protocol unit record, not from
                            // the price row. The unit found by the customer code is expected to
                            // exist, and its _breakfast_num, or 0 when null, becomes the breakfast
                            // count.
                            var agreement = Model.ServiceConnect.UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _archives_no = SelectedCustomer.CustomerCode }).FirstOrDefault();
                            breakfastNum = agreement._breakfast_num ?? 0;
                            result = this.GetUnitRoomPrice(SelectedCustomer.CustomerCode, roomTypeCode);
                            break;
                        case 3: // 特价
                            result = this.GetSpecilRoomPrice(SelectedCheckInStandard.StandardCode, roomTypeCode);
                            break;
                        case 2: // 钟点
                            result = this.GetHourRoomPrice(SelectedCheckInStandard.StandardCode, roomTypeCode);
                            break;

                        case 4: // 免费
                            result = 0;
                            break;
                        default: // 时租
                            result = this.GetSkRoomPrice(roomTypeCode, ref breakfastNum);
                            break;
                    }

                    break;
                case Constants.KYZJ:
                    
                    switch (this.CheckInType)
                    {
                        case 1: // 时租
                            // For mediation agencies, breakfast comes from the agency record found
                            // by the customer code, and its _breakfast_num, or 0 when null, is
                            // used.
                            var mediationUnit = Model.ServiceConnect.UserConnect.SearchUMedi(new TUMedi { _medi_code = SelectedCustomer.CustomerCode }).FirstOrDefault();
                            breakfastNum = mediationUnit._breakfast_num ?? 0;
                            result = this.GetMediRoomPrice(SelectedCustomer.CustomerCode, roomTypeCode);
                            break;
                        case 3: // 特价
                            result = this.GetSpecilRoomPrice(SelectedCheckInStandard.StandardCode, roomTypeCode);
                            break;
                        case 2: // 钟点
                            result = this.GetHourRoomPrice(SelectedCheckInStandard.StandardCode, roomTypeCode);
                            break;

                        case 4: // 免费
                            result = 0;
                            break;
                        default: // 时租
                            result = this.GetSkRoomPrice(roomTypeCode, ref breakfastNum);
                            break;
                    }

                    break;
                case Constants.KYHY:

                    switch (this.CheckInType)
                    {
                        case 1: // 时租
                            // Member pricing is keyed on the member type stored on the selected
                            // customer, not on the customer code.
                            result = this.GetVipRoomPrice(this.SelectedCustomer.MemberType, roomTypeCode, ref breakfastNum);
                            break;
                        case 3: // 特价
                            result = this.GetSpecilRoomPrice(SelectedCheckInStandard.StandardCode, roomTypeCode);
                            break;
                        case 2: // 钟点
                            result = this.GetHourRoomPrice(SelectedCheckInStandard.StandardCode, roomTypeCode);
                            break;

                        case 4: // 免费
                            result = 0;
                            break;
                        default: // 时租
                            result = this.GetSkRoomPrice(roomTypeCode, ref breakfastNum);
                            break;
                    }

                    break;
                default:
                    switch (this.CheckInType)
                    {
                        case 1: // 时租
                            result = this.GetSkRoomPrice(roomTypeCode, ref breakfastNum);
                            break;
                        case 3: // 特价
                            result = this.GetSpecilRoomPrice(SelectedCheckInStandard.StandardCode, roomTypeCode);
                            break;
                        case 2: // 钟点
                            result = this.GetHourRoomPrice(SelectedCheckInStandard.StandardCode, roomTypeCode);
                            break;

                        case 4: // 免费
                            result = 0;
                            break;
                        default: // 时租
                            result = this.GetSkRoomPrice(roomTypeCode, ref breakfastNum);
                            break;
                    }

                    break;
            }

            return result;
        }

        /// <summary>
        /// Gets the hour room price.
        /// </summary>
        /// <param name="standardCode">The standard code.</param>
        /// <param name="roomTypeCode">Type of the room code.</param>
        /// <returns>钟点房价</returns>
        private float? GetHourRoomPrice(string standardCode, string roomTypeCode)
        {
            // Looks up the hourly price row for the standard and room type. Without a row it falls
            // back to the room type's _hours_price, and with neither the result stays 0. A found
            // row or room type whose price is null returns null.
            float? result = 0;
            var hourRoomPrice = Model.ServiceConnect.RoomConnect.SearchRHourRoomPrice(new TRHourRoomPrice { _z_code = standardCode, _room_code = roomTypeCode }).FirstOrDefault();
            if (hourRoomPrice != null)
            {
                result = hourRoomPrice._price;
            }
            else
            {
                var roomType = Model.ServiceConnect.RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = roomTypeCode }).FirstOrDefault();
                if (roomType != null)
                {
                    result = roomType._hours_price;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the specil room price.
        /// </summary>
        /// <param name="standardCode">The standard code.</param>
        /// <param name="roomTypeCode">Type of the room code.</param>
        /// <returns>获取特价房价</returns>
        private float? GetSpecilRoomPrice(string standardCode, string roomTypeCode)
        {
            // Takes _full_price from the special plan row for this room type. Without a row it
            // falls back to the room type's _market_price, and with neither the result stays 0.
            float? result = 0;
            var roomTypeModel = Model.ServiceConnect.RoomConnect.SearchRSpecialRoomPrice(new TRSpecialRoomPrice { _plan_code = standardCode, _room_code = roomTypeCode }).FirstOrDefault();
            if (roomTypeModel != null)
            {
                result = roomTypeModel._full_price;
            }
            else
            {
                var roomType = Model.ServiceConnect.RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = roomTypeCode }).FirstOrDefault();
                if (roomType != null)
                {
                    result = roomType._market_price;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the vip room price.
        /// </summary>
        /// <param name="memberTypeCode">The member type code.</param>
        /// <param name="roomTypeCode">Type of the room code.</param>
        /// <returns>VIP房价</returns>
        private float? GetVipRoomPrice(string memberTypeCode, string roomTypeCode, ref int breakfastNum)
        {
            // Takes the member price row's discount price and breakfast. Without a row it falls
            // back to the room type's _members_price with breakfast 0. Unlike the hourly and
            // special lookups, breakfastNum is always overwritten here.
            float? result = 0;
            int priceBreakfastNum = 0;

            var memberRoomPrice = Model.ServiceConnect.UserConnect.QueryURoomPrice(new TURoomPrice { _type_code = memberTypeCode, _roomtype_code = roomTypeCode}).FirstOrDefault(); 

            if (memberRoomPrice != null)
            {
                result = memberRoomPrice._discount_price;
                priceBreakfastNum = memberRoomPrice._breakfast_num ?? 0;
            }
            else
            {
                var vipRoomType = Model.ServiceConnect.RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = roomTypeCode }).FirstOrDefault();
                if (vipRoomType != null)
                {
                    result = vipRoomType._members_price;
                }
            }

            breakfastNum = priceBreakfastNum;
            return result;
        }

        /// <summary>
        /// Gets the unit room price.
        /// </summary>
        /// <param name="archivesNo">The archives no.</param>
        /// <param name="roomTypeCode">Type of the room code.</param>
        /// <returns>
        /// 单位协议价
        /// </returns>
        private float? GetUnitRoomPrice(string archivesNo, string roomTypeCode)
        {
            // Takes the unit's protocol price for this room type. Without one it falls back to the
            // room type's _agreement_price, and with neither the result stays 0.
            float? result = 0;
            var protocolPirce = Model.ServiceConnect.UserConnect.SearchUProtocolPrice(new TUProtocolPrice { _archives_no = archivesNo, _room_type_code = roomTypeCode }).FirstOrDefault();
            if (protocolPirce != null)
            {
                result = protocolPirce._price;
            }
            else
            {
                var roomType = Model.ServiceConnect.RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = roomTypeCode }).FirstOrDefault();
                if (roomType != null)
                {
                    result = roomType._agreement_price;
                }
            }
            
            return result;
        }

        /// <summary>
        /// Gets the medi room price.
        /// </summary>
        /// <param name="mediCode">The medi code.</param>
        /// <param name="roomTypeCode">Type of the room code.</param>
        /// <returns>
        /// 中介协议价
        /// </returns>
        private float? GetMediRoomPrice(string mediCode, string roomTypeCode)
        {
            // Takes the agency's room price for this room type. Without one it falls back to the
            // room type's _mediation_price, and with neither the result stays 0.
            float? result = 0;
            var mediRoomPrice = Model.ServiceConnect.UserConnect.SearchUMedRakeBack(new TUMedRakeBack { _medi_code = mediCode, _room_type_code = roomTypeCode }).FirstOrDefault();
            if (mediRoomPrice != null)
            {
                result = mediRoomPrice._room_price;
            }
            else
            {
                var roomType = Model.ServiceConnect.RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = roomTypeCode }).FirstOrDefault();
                if (roomType != null)
                {
                    result = roomType._mediation_price;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the sk room price.
        /// </summary>
        /// <param name="roomTypeCode">Type of the room code.</param>
        /// <returns>散客房价</returns>
        private float? GetSkRoomPrice(string roomTypeCode, ref int breakfastNum)
        {
            // Prices non-member guests through the member type whose _system_default is "0". With
            // no such type, price and breakfast stay 0 and the room type is not consulted. With
            // the type but no price row, the price falls back to _individual_price with breakfast
            // 0.
            float? result = 0;
            int priceBreakfastNum = 0;
            var memberType = Model.ServiceConnect.UserConnect.SearchUMemberType(new TUMemberType { _system_default = "0" }).FirstOrDefault();
            if (memberType != null)
            {
                var roomprice = Model.ServiceConnect.UserConnect.QueryURoomPrice(new TURoomPrice { _type_code = memberType._type_code, _roomtype_code = roomTypeCode }).FirstOrDefault();
                if (roomprice != null)
                {
                    result = roomprice._discount_price;
                    priceBreakfastNum = roomprice._breakfast_num ?? 0;
                }
                else
                {
                    var roomType = Model.ServiceConnect.RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = roomTypeCode }).FirstOrDefault();
                    if (roomType != null)
                    {
                        result = roomType._individual_price;
                    }
                }
            }

            breakfastNum = priceBreakfastNum;
            return result;
        }
        #endregion

        //如果有证件信息，则通过证件信息查找宾客档案，如果找到宾客档案再带出会员信息
        /// <summary>
        /// Resets the bind.
        /// </summary>
        /// <param name="tugest">The tugest.</param>
        /// <param name="type">The type.</param>
        public void ResetBind(TUGuest tugest, int type = 5)
        {
            // Applies a guest or customer choice and works out the source, prices and standards
            // again. Type -1 comes from the card reader. Types 1, 2 and 3 come from SelectKy for
            // member, unit and mediation customers, and the default 5 resets to KYSK. Type 0 takes
            // an existing guest record as the main guest. Every path ends by loading the guest's
            // last stay and closing the suggestion list.
            switch (type)
            {
                case -1:
                    // Only a read that has both a name and a cert number triggers the lookup.
                    // Otherwise nothing changes here, and only the history step at the end runs.
                    if ((tugest._name != null) && (tugest._cert_no != null))
                    {
                        // Matching name and cert number finds the stored guest record, whose
                        // archive number links this stay to any member account.
                        var guest = Model.ServiceConnect.UserConnect.SearchUGuest(new TUGuest { _name = tugest._name, _cert_no = tugest._cert_no }).FirstOrDefault();
                        if (guest != null)
                        {
                            tugest._archives_no = guest._archives_no; // 宾客档案+会员
                            this.MainGuest = guest;
                            // The card photo is carried onto the stored record that now becomes
                            // MainGuest, so the reader's picture is kept.
                            this.MainGuest._photo = tugest._photo; //身份证读卡器内放进照片
                            var memberc = Model.ServiceConnect.UserConnect.QueryUMember(new TUMember { _archives_no = guest._archives_no }).FirstOrDefault();
                            if (memberc != null)
                            {
                                // A customer already chosen on the form takes priority. The member
                                // found through the card becomes the customer only while the
                                // customer name is blank. Otherwise the rows are just repriced for
                                // the current source.
                                if (string.IsNullOrWhiteSpace(SelectedCustomer.CustormerName))
                                {
                                    this.ResetOrder(1);
                                    this.ResetOrderRoom(1);
                                    var vipModel = Model.ServiceConnect.UserConnect.SearchUMemberType(new TUMemberType()).FirstOrDefault(x => x._type_code == memberc._member_type);
                                    // The display name joins the member's name, "/", the member
                                    // type name and the card number. For example, name N, type
                                    // name T and card 8001 give "N/T8001".
                                    SelectedCustomer.CustormerName = memberc._name + "/" + vipModel._type_name + memberc._card_no;
                                    SelectedCustomer.MemberType = memberc._member_type;
                                    SelectedCustomer.CustomerType = "1";
                                    // The member account number, not the archive number, becomes
                                    // the customer code. Member deposits, printing and the order's
                                    // _member_acc_no look members up by it.
                                    SelectedCustomer.CustomerCode = memberc._acc_no;
                                    this.GetCheckInStandard();
                                }
                                else
                                {
                                    this.ResetOrderRoom(1);
                                }
                            }
                            else if (string.IsNullOrWhiteSpace(SelectedCustomer.CustormerName))
                            {
                                // No member account and no customer chosen: type -1 reaches the
                                // default case of ResetOrder, so the source falls back to KYSK
                                // before repricing and reloading standards.
                                this.ResetOrder(type);
                                this.ResetOrderRoom(type);
                                this.GetCheckInStandard();
                            }
                            else
                            {
                                this.ResetOrderRoom(1);
                            }
                        }
                        else
                        {
                            // A guest not on file is used exactly as read from the card.
                            this.MainGuest = tugest;
                            if (string.IsNullOrWhiteSpace(SelectedCustomer.CustormerName))
                            {
                                this.ResetOrder(type);
                                this.ResetOrderRoom(type);
                                this.GetCheckInStandard();
                            }
                        }
                    }

                    break;
                case 0:
                    // Takes an existing guest record as it is, loads its stored photo by record
                    // id, then applies the same member rule as the card path.
                    this.MainGuest = tugest;
                    this.GetMainGuestImageBySystem(long.Parse(tugest._id.ToString()));
                    var membergdentity = Model.ServiceConnect.UserConnect.QueryUMember(new TUMember { _archives_no = tugest._archives_no }).FirstOrDefault();
                    if (membergdentity != null)
                    {
                        if (string.IsNullOrWhiteSpace(SelectedCustomer.CustormerName))
                        {
                            var vipmodel = Model.ServiceConnect.UserConnect.SearchUMemberType(new TUMemberType()).FirstOrDefault(x => x._type_code == membergdentity._member_type);
                            SelectedCustomer.CustormerName = membergdentity._name + "/" + vipmodel._type_name + membergdentity._card_no;
                            SelectedCustomer.MemberType = membergdentity._member_type;
                            SelectedCustomer.CustomerType = "1";
                            SelectedCustomer.CustomerCode = membergdentity._acc_no;
                            this.ResetOrder(1);
                            this.ResetOrderRoom(1);
                            this.GetCheckInStandard();
                        }
                        else
                        {
                            this.ResetOrderRoom(1);
                        }
                    }
                    else if (string.IsNullOrWhiteSpace(SelectedCustomer.CustormerName))
                    {
                        this.ResetOrder(type);
                        this.ResetOrderRoom(type);
                        this.GetCheckInStandard();
                    }
                    else
                    {
                        this.ResetOrderRoom(1);
                    }

                    break;
                case 1:
                    // A main guest already typed or read is kept. The member's guest record only
                    // fills an empty one.
                    if (string.IsNullOrEmpty(this.MainGuest._name) && string.IsNullOrEmpty(this.MainGuest._cert_no))
                    {
                        this.MainGuest = tugest;
                    }
                    
                    this.GetMainGuestImageBySystem(long.Parse(tugest._id.ToString()));
                    // The member is looked up by the passed guest's archive number, and its type
                    // by the member's type code.
                    var membergd = Model.ServiceConnect.UserConnect.QueryUMember(new TUMember { _archives_no = tugest._archives_no }).FirstOrDefault();

                    var vipMode = Model.ServiceConnect.UserConnect.SearchUMemberType(new TUMemberType()).FirstOrDefault(x => x._type_code == membergd._member_type);

                    SelectedCustomer.CustormerName = membergd._name + "/" + vipMode._type_name + membergd._card_no;
                    SelectedCustomer.MemberType = membergd._member_type;
                    SelectedCustomer.CustomerType = "1";
                    // The customer here comes from SelectKy, so the source is switched, the rows
                    // are repriced and the standards are reloaded without checking for a blank
                    // customer name.
                    this.ResetOrder(type);
                    this.ResetOrderRoom(type);
                    this.GetCheckInStandard();

                    break;
                case 2:
                    // Unit, mediation and the default reset only switch the source, reprice and
                    // reload standards. ResetOrder also drops the customer for any type other than
                    // 1 to 3.
                    this.ResetOrder(type);
                    this.ResetOrderRoom(type);
                    this.GetCheckInStandard();
                    break;
                case 3:
                    this.ResetOrder(type);
                    this.ResetOrderRoom(type);
                    this.GetCheckInStandard();
                    break;
                default:
                    this.ResetOrder(type);
                    this.ResetOrderRoom(type);
                    this.GetCheckInStandard();
                    break;
            }

            // History is read after the switch because the branches above may have replaced
            // MainGuest. A guest without an archive number shows an empty summary.
            if (!string.IsNullOrWhiteSpace(this.MainGuest._archives_no))
            {
                this.GetHistoryOrder(this.MainGuest._archives_no);
            }
            else
            {
                this.ConsumptionRecordStr = "";
            }
            IsOpenVm = false;
        }

        /// <summary>
        /// Resets the order room.
        /// </summary>
        private void ResetOrderRoom(int type)
        {
            // Nothing happens without rows. Row 0 is pointed at MainGuest first, because ResetBind
            // may just have replaced that object.
            if (this.CheckInList.Any())
            {
                this.CheckInList[0]._tuGestField = this.MainGuest;

                foreach (var checkIn in this.CheckInList)
                {
                    int breakfastNum = 0;
                    // Rows priced by hand keep their price and breakfast when the guest source or
                    // type changes. The others take both from the pricing call.
                    if (checkIn.RoomPricePlan != Constants.FJFASGFJ)
                    {
                        // The plan is set before the price. Both come from the new source, type
                        // and standard, and only rows not priced by hand reach this point.
                        checkIn.RoomPricePlan = this.GetRoomPricePlan();

                        checkIn._tuOrderField._price = this.GetRoomPriceByCurCustomerAndStandard(checkIn._trRoomField._room_type_code, ref breakfastNum);

                        checkIn._tuOrderField._breakfast = breakfastNum.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Resets the order.
        /// </summary>
        private void ResetOrder(int type)
        {
            // Maps ResetBind's type to a guest source: 1 gives KYHY, 2 gives KYDW and 3 gives
            // KYZJ. Any other value, including -1, 0 and 5, also drops the selected customer,
            // which the SelectedCustomer getter then replaces with an empty one.
            switch (type)
            {
                case 1:
                    this.GuestSource = Constants.KYHY;
                    break;
                case 2:
                    this.GuestSource = Constants.KYDW;
                    break;
                case 3:
                    this.GuestSource = Constants.KYZJ;
                    break;
                default:
                    this.SelectedCustomer = null;
                    this.GuestSource = Constants.KYSK;
                    break;
            }
        }

        /// <summary>
        /// Executes the on text changed.
        /// </summary>
        /// <param name="txtname">The txtname.</param>
        public void TextChanged(string txtname)
        {
            // Any non-empty text searches guests by _spell and opens the suggestion list only when
            // something matches. Empty text closes the list without searching.
            if (txtname.Length >= 1)
            {
                TuGuestCollection = Model.ServiceConnect.UserConnect.SearchUGuest(new TUGuest { _spell = txtname });
                if (TuGuestCollection.Count > 0)
                {
                    IsOpenVm = true;
                }
                else
                {
                    IsOpenVm = false;
                }
            }
            else
            {
                IsOpenVm = false;
            }
        }
        #endregion

        #region PublicMethodEventEx

        /// <summary>
        /// Commons the init.
        /// </summary>
        private void CommonInit()
        {
            
            // Setup shared by all three constructors, run on the UI thread. It fills default
            // selections. ResetBind(new TUGuest()) then sets the source to KYSK, prices any rows
            // and loads the standards, and the card reader timer starts last. The reservation path
            // applies its own customer and standard only after this call, because this ResetBind
            // would reset them.
            this.configThread = new System.Threading.Thread(this.GetAuthorizedConfig);
            this.configThread.IsBackground = true;
            // The credit signing state is fetched on a background thread so the screen does not
            // wait for it. Until it arrives, CreditInNetSignFlag stays -1 and the check-in asks again.
            this.configThread.Priority = System.Threading.ThreadPriority.Highest;
            this.configThread.Start();

            // A guest without a cert type gets the first type. Otherwise the numeric code is used
            // as a list index, so code "2" selects the third entry, and the list order has to
            // follow the codes.
            if (this.MainGuest._cert_type == null)
            {
                this.SelectedCertType = this.CertTypeList[0];
            }
            else
            {
                this.SelectedCertType = this.CertTypeList[Convert.ToInt16(this.MainGuest._cert_type)];
            }

            // _sex null or 1 selects the first entry and 2 selects the second. Other values keep
            // the current selection.
            if (this.MainGuest._sex == null)
            {
                this.SelectedSex = this.SexList[0];
            }
            else if (this.MainGuest._sex == 1)
            {
                this.SelectedSex = this.SexList[0];
            }
            else if (this.MainGuest._sex == 2)
            {
                this.SelectedSex = this.SexList[1];
            }

            if (CallLevelList.Any())
            {
                this.SelectedCallLevel = CallLevelList[0];
            }

            #region 业务员下拉
            // Staff list for the form. The logged-in user is preselected when the list is not
            // empty.
            this.UserList = Model.WareHouseConnect.QueryHUser(new THUser());
            if (this.UserList.Count > 0 && this.UserList != null)
            {
                this.SelectedBlackUser = Common.User.GetUser();
            }
            #endregion

            // 主账单公用付款人下拉
            this.MaleObc = Model.ServiceConnect.UserConnect.SearchUMaleModel(new TUMaleModel());
            if (this.MaleObc.Count > 0 && this.MaleObc != null)
            {
                this.SelectTuMale = this.MaleObc[0];
            }

            // Only a form without a customer code starts as KYSK here. ResetBind below also sets
            // KYSK, because its default type clears the customer.
            if (this.SelectedCustomer.CustomerCode == null)
            {
                this.GuestSource = Constants.KYSK;
            }
            
            
            //入住方式初始化
            if (CheckInType == 0)
            {
                // Type 0 means not set yet. The reservation path assigns its own type after this.
                CheckInType = 1;
            }

            if (CheckInChannel == null)
            {
                CheckInChannel = Constants.BRSK;
            }

            // Starts at one night. GetMemberAndSkStandard, reached through ResetBind below, then
            // recomputes it from the standard's departure time.
            DayNum = 1;

            ResetBind(new TUGuest());

            // The card reader timer starts only when an ID reader type is configured locally.
            if (!String.IsNullOrEmpty(_dllName))
            {
                GenerateTimer();
            }
        }

        /// <summary>
        /// Runs on configThread. Any exception is logged and leaves CreditInNetSignFlag at -1, so
        /// CreditInVerification makes the same query again at check-in time.
        /// </summary>
        private void GetAuthorizedConfig()
        {
            try
            {
                string hotelId = Common.User.GetHotel()._qlyhotelcode;
                CreditInNetSignFlag = Convert.ToInt32( Model.ServiceConnect.UserConnect.CheckAliOfflineRegistration(hotelId));
            }
            catch (Exception ex)
            {
                ILog log = LogManager.GetLogger(typeof(CheckInViewModel));
                log.Error(ex.Message);
            }
        }

        /// <summary>
        /// Generates the timer.
        /// </summary>
        private void GenerateTimer()
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread every 3000 ms, so
            // idTimer_Elapsed must pass its UI work through the dispatcher. Each call creates a
            // new timer and overwrites the field. StopTimerBeforeClosed has to run first, or the
            // previous timer keeps firing.
            this._idReaderTimer = new Timer();
            this._idReaderTimer.Interval = 3000;
            this._idReaderTimer.Elapsed += new ElapsedEventHandler(this.idTimer_Elapsed);
            this._idReaderTimer.Start();
        }

        /// <summary>
        /// Handles the Elapsed event of the idTimer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ElapsedEventArgs"/> instance containing the event data.</param>
        private void idTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Polls the card reader on each tick. A read that has a cert number either becomes the
            // main guest, when there are no rows yet, or fills the next empty row. The photo is
            // then shown and ResetBind(-1) looks the guest up on the UI thread. A read without a
            // cert number changes nothing.
            try
            {
                string mes = null;
                bool fileExist = IdInterface.FileExists();
                // Without the reader's file, the message is shown and the timer is stopped on the
                // UI thread, so polling ends instead of repeating the message.
                if (!fileExist)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.IDFileNotExists });
                        this.StopTimerBeforeClosed();
                    }));
                }
                else
                {
                    var tugest = IdInterface.ReadCard(ref mes);
                    // A read with no cert number is ignored.
                    if (tugest._cert_no != null)
                    {
                        if (this.CheckInList.Count() == 0)
                        {
                            // With no rows, the card guest replaces MainGuest outright, and cert
                            // type "0" is recorded for card reads.
                            this.MainGuest = tugest;
                            this.MainGuest._cert_type = "0";
                        }
                        else
                        {
                            // With SameRoomControl on, a cert number already used by a row stops
                            // here and its message is shown, and nothing else changes.
                            if (this.GetSameControl(tugest))
                            {
                                return;
                            }

                            this.GetMoereRoom(tugest);
                            // MainGuest follows row 0, which may be a different guest from the
                            // card just read when the card went into a later row.
                            this.MainGuest = this.CheckInList[0]._tuGestField;
                        }

                        this.GetMainGuestImage();
                        // ResetBind changes bound collections, so it runs on the UI thread. The
                        // steps before it run on the timer thread.
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            this.ResetBind(this.MainGuest, -1);
                        }));
                        // Runs after ResetBind, which may have replaced MainGuest with the stored
                        // record. Here _sex 0 selects the second entry and any other non-null
                        // value the first.
                        this.SelectedSex = this.MainGuest._sex == null ? this.SexList[0] : this.MainGuest._sex == 0 ? this.SexList[1] : this.SexList[0];
                    }
                }
            }
            catch (Exception ex)
            {
                // An error during a tick is shown and logged, and the timer keeps running for the
                // next tick.
                MessageBox.Show(ex.Message);
                ILog log = LogManager.GetLogger(typeof(CheckInViewModel));
                log.Error(ex.Message);
            }
        }

        /// <summary>
        /// Gets the main guest image.
        /// </summary>
        private void GetMainGuestImage()
        {
            // Decodes MainGuest._photo into IdImage on the UI thread. A null photo leaves IdImage
            // unchanged.
            if (this.MainGuest._photo != null)
            {
                // An empty photo array is cleared and leaves the image as it is.
                if (this.MainGuest._photo.Length <= 0)
                {
                    this.MainGuest._photo = null;
                    return;
                }
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    // EndInit throws for bytes WPF cannot decode, and Dispatcher.Invoke passes
                    // that exception back to the calling thread.
                    MemoryStream ms = new MemoryStream(this.MainGuest._photo);
                    BitmapImage image = new BitmapImage { };
                    image.BeginInit();
                    image.StreamSource = ms;
                    image.EndInit();
                    this.IdImage = image;
                }));
            }
        }

        /// <summary>
        /// 获取主的宾客的图片
        /// </summary>
        public void GetMainGuestImageBySystem(long id)
        {
            // Sets the sex choice, with _sex 2 selecting the second entry. It then loads the
            // stored photo for the record id from the "t_u_guest" blob table. A stored photo
            // replaces any bytes already on MainGuest, and without one the existing bytes are
            // shown. Unlike GetMainGuestImage, an empty array is left in place here.
            this.SelectedSex = this.MainGuest._sex == null ? this.SexList[0] : this.MainGuest._sex == 2 ? this.SexList[1] : this.SexList[0];
            
            //使用通用方法
            byte[] imageBytes = HotelConnect.SearchBlobFile("t_u_guest", id, "宾客相片");
            if (imageBytes != null)
            {
                MainGuest._photo = imageBytes;
            }

            if (this.MainGuest._photo != null)
            {
                if (this.MainGuest._photo.Length <= 0)
                {
                    return;
                }

                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MemoryStream ms = new MemoryStream(this.MainGuest._photo);
                    BitmapImage image = new BitmapImage { };
                    image.BeginInit();
                    image.StreamSource = ms;
                    image.EndInit();
                    this.IdImage = image;
                }));
            }
        }

        /// <summary>
        /// Gets the same control.
        /// </summary>
        /// <param name="tugest">The tugest.</param>
        /// <returns>
        /// 里面有已经入账的宾客
        /// </returns>
        private bool GetSameControl(TUGuest tugest)
        {
            // Duplicate check for a newly read card. With SameRoomControl on, any row whose guest
            // already has this cert number blocks the card and shows the message on the UI thread.
            // With the setting off, every card is accepted.
            IEnumerable<CTUCheckIn> chkinlist;
            if (HousekeepSetControl.SameRoomControl())
            {
                chkinlist = CheckInList.Where(p => p._tuGestField._cert_no == tugest._cert_no);
                if (chkinlist.Count() > 0)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "同一证件只能入住一间房" });
                    }));
                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Gets the same controlagain.
        /// </summary>
        /// <param name="tugest">The tugest.</param>
        /// <returns>
        /// 已在当前列表出现的宾客证件
        /// </returns>
        private bool GetSameControlagain(TUGuest tugest)
        {
            // Check for a guest who is already in a row, so that row counts once: a blank cert
            // number, or more than one row with the same cert number, fails. It scans every row of
            // CheckInList, not only the rows being submitted, so a duplicate in an unmarked row
            // also blocks a partial check-in. With SameRoomControl off it returns false.
            if (HousekeepSetControl.SameRoomControl())
            {
                var chkinlist = this.CheckInList.Where(p => p._tuGestField._cert_no == tugest._cert_no);
                if (string.IsNullOrWhiteSpace(tugest._cert_no) || chkinlist.Count() > 1)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "同一证件只能入住一间房" });
                    }));
                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Gets the member info.
        /// </summary>
        /// <param name="getguest">The getguest.</param>
        private void GetMemberInfo(TUGuest getguest)
        {
            
            // Looks the card guest up by cert number and name. The member search that follows uses
            // MainGuest's archive number, not the found guest's. GuestSource switches to KYHY
            // whenever a member exists, but the customer is replaced only when _member_state is
            // neither 2 nor 3.
            var guestcollection = Model.ServiceConnect.UserConnect.SearchUGuest(new TUGuest { _cert_no = getguest._cert_no, _name = getguest._name });
            if (guestcollection.Count() > 0)
            {
                var guest = guestcollection.First();

                guest._photo = getguest._photo;
                var memberlist = Model.ServiceConnect.UserConnect.QueryUMember(new TUMember { _archives_no = this.MainGuest._archives_no });
                if (memberlist.Count() > 0)
                {
                    this.GuestSource = Constants.KYHY;
                    CheckInCustomer customer = new CheckInCustomer();
                    if (memberlist.First()._member_state != 2 && memberlist.First()._member_state != 3)
                    {
                        customer.CustormerName = memberlist.First()._name;
                        customer.CustomerType = "1";
                        customer.MemberType = memberlist.First()._member_type;
                        customer.CustomerCode = memberlist.First()._acc_no;
                        customer.CustormerOther = memberlist.First()._card_no;
                        this.SelectedCustomer = customer;                        
                    }
                }                
            }
        }

        /// <summary>
        /// Stops the timer before closed.
        /// </summary>
        public void StopTimerBeforeClosed()
        {
            // Does nothing when the timer is null or already stopped, so repeated calls add
            // nothing. The field keeps the disposed timer, so only GenerateTimer can start reading
            // again.
            if (this._idReaderTimer != null && this._idReaderTimer.Enabled)
            {
                this._idReaderTimer.Stop();
                this._idReaderTimer.Enabled = false;
                this._idReaderTimer.Dispose();
            }
        }

        /// <summary>
        /// Gets the moere room.
        /// </summary>
        /// <param name="getguest">The getguest.</param>
        private void GetMoereRoom(TUGuest getguest)
        {
            // Puts the card guest into the first row whose guest lacks a name or a cert number.
            // Row 0 takes it whenever it is empty, and a later row only when the row before it has
            // a cert number, so rows fill in order. With rows [filled, empty, empty] the card goes
            // to row 1. When no row qualifies, the card is dropped.
            for (var i = 0; i < this.CheckInList.Count(); i++)
            {
                if (i >= 1)
                {
                    if ((string.IsNullOrEmpty(this.CheckInList[i]._tuGestField._cert_no) || string.IsNullOrEmpty(this.CheckInList[i]._tuGestField._name)) && !string.IsNullOrEmpty(this.CheckInList[i - 1]._tuGestField._cert_no))
                    {
                        // The read guest object itself is stored in the row, its cert type is set
                        // to "0", and the row's order gets the same cert number and name.
                        this.CheckInList[i]._tuGestField = getguest;
                        this.CheckInList[i]._tuGestField._cert_type = "0";
                        this.CheckInList[i]._tuOrderField._cred_no = getguest._cert_no;
                        this.CheckInList[i]._tuOrderField._name = getguest._name;
                        break;
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(this.CheckInList[i]._tuGestField._cert_no) || string.IsNullOrEmpty(this.CheckInList[i]._tuGestField._name))
                    {
                        this.CheckInList[i]._tuGestField = getguest;
                        this.CheckInList[i]._tuGestField._cert_type = "0";
                        this.CheckInList[i]._tuOrderField._cred_no = getguest._cert_no;
                        this.CheckInList[i]._tuOrderField._name = getguest._name;
                        break;
                    }
                }
            }
        }
        #region 入住标准Event
        /// <summary>
        /// Gets the check in standard.
        /// </summary>
        private void GetCheckInStandard()
        {
            // Reloads the standard list and the departure for the current type. Type 3 lists
            // special plans and type 2 hourly plans. Any other type uses the customer's standard:
            // the member type's standard for customer type "1", the customer's own standard for
            // "2" and "3", and the default member type's standard otherwise.
            switch (this.CheckInType)
            {

                // 3特价  2钟点  1 为散客 或会员
                case 3:

                    //判断特价标准
                    this.GetPreferentialMode();
                    break;
                case 2:

                    //判断钟点标准
                    this.GetHourMode();
                    break;
                default:

                    //判断散客
                    if (this.SelectedCustomer != null)
                    {
                        if (this.SelectedCustomer.CustomerType == "1")
                        {
                           GetMemberAndSkStandard(this.SelectedCustomer.CustomerType);
                        }
                        else if (this.SelectedCustomer.CustomerType == "2" || this.SelectedCustomer.CustomerType == "3")
                        {
                            GetUnitAndMediStandard();
                        }
                        else
                        {
                            GetMemberAndSkStandard(null);
                        }
                    }   
                    break;

            }
        }

        /// <summary>
        /// 获取会员出来的入住标准.
        /// <param name="customType">自定义客户类型</param>
        /// </summary>
        private void GetMemberAndSkStandard(string customType)
        {
            // The departure date is the server's today plus DayNum days, with 0 counted as 1. The
            // time is the standard's out time, or the current local time when the standard has
            // none, and DayNum is then recomputed from that departure. Example: DayNum 2 and out
            // time 12:00 give a departure two days from now at 12:00, and DayNum stays 2.
            double dayNum = this.DayNum;
            if (Convert.ToInt16(dayNum) == 0)
            {
                dayNum = 1;
            }

            var daynext = Model.ServiceConnect.HotelConnect.GetDateTime().AddDays(dayNum);

            var donedaynext = daynext.ToShortDateString();
            TUMemberType vipType = new TUMemberType();
            var memberTypeList = Model.ServiceConnect.UserConnect.SearchUMemberType(new TUMemberType());
            // Customer type "1" uses the selected member's type. Anything else uses the member
            // type whose _system_default is "0".
            if (customType == "1")
            {
                vipType = memberTypeList.Where(x => x._type_code == this.SelectedCustomer.MemberType).FirstOrDefault();
            }
            else
            {
                vipType = memberTypeList.Where(x => x._system_default == "0").FirstOrDefault();
            }

            if (vipType != null)
            {
                // The list is cleared only when a member type was found. Without one, the previous
                // standards and departure stay as they are.
                this.CheckInStandardList.Clear();
                var standard = new THStandard();

                // A member type without a standard code leaves an empty standard whose code is
                // null, and DataCheck then stops the check-in with its standard message. A code
                // with no matching standard makes First() throw.
                if (!string.IsNullOrEmpty(vipType._checkin_standard))
                {
                    standard = Model.ServiceConnect.HotelConnect.SearchHStandard(new THStandard { _standard_code = vipType._checkin_standard }).First(); 
                }

                var checkInStandard = new CheckInStandard
                {
                    StandardCode = standard._standard_code,
                    StandardName = standard._standard_name,
                    OutTime = standard._out_time
                };
                this.CheckInStandardList.Add(checkInStandard);
                if (this.CheckInStandardList.Any())
                {
                    this.SelectedCheckInStandard = this.CheckInStandardList[0];
                    if (this.CheckInStandardList[0].OutTime != null)
                    {
                        // Date and time are joined as text and parsed back. This relies on
                        // ToShortDateString and DateTime.Parse using the same current culture.
                        var time = ( ( DateTime )CheckInStandardList[0].OutTime ).ToString( "HH:mm" );
                        this.OutTime = DateTime.Parse( donedaynext + " " + time );
                        this.DayNum = GetDayNum( this.OutTime );
                    }
                    else
                    {
                        var time = DateTime.Now.ToString( "HH:mm" );
                        this.OutTime = DateTime.Parse( donedaynext + " " + time );
                        this.DayNum = GetDayNum( this.OutTime );
                    }
                }
            }
        }

        /// <summary>
        /// 获取天数
        /// </summary>
        /// <param name="outT">预离时间</param>
        /// <returns></returns>
        private int GetDayNum(DateTime? outT)
        {
            // Counts calendar days between today's local date and the departure date, ignoring the
            // times. Leaving tomorrow at 01:00 counts 1, and leaving today at 23:00 counts 0. A
            // null departure throws InvalidOperationException from the cast.
            return ( ( DateTime )outT ).Date.Subtract( DateTime.Now.Date ).Days;
        }

        /// <summary>
        /// 获取单位和Medi的入住标准
        /// </summary>
        private void GetUnitAndMediStandard()
        {
            // Loads only the standard named on the unit or mediation customer. With no code the
            // list stays empty, and the previous selection and departure remain. The departure
            // uses DayNum as it is, so 0 means today, and unlike the member path DayNum is not
            // recomputed.
            this.CheckInStandardList.Clear();
            var daynext = Model.ServiceConnect.HotelConnect.GetDateTime().AddDays(this.DayNum);
            var donedaynext = daynext.ToShortDateString();
            var standardCollection = new ObservableCollection<THStandard>();
            if (!string.IsNullOrEmpty(SelectedCustomer.StandardCode))
            {
                standardCollection = Model.ServiceConnect.HotelConnect.SearchHStandard(new THStandard { _standard_code = this.SelectedCustomer.StandardCode });
            }

            foreach (var item in standardCollection)
            {
                var checkInStandard = new CheckInStandard
                {
                    StandardCode = item._standard_code,
                    StandardName = item._standard_name,
                    OutTime = item._out_time
                };
                this.CheckInStandardList.Add(checkInStandard);
            }

            if (this.CheckInStandardList.Any())
            {
                this.SelectedCheckInStandard = this.CheckInStandardList[0];
                if (this.CheckInStandardList[0].OutTime != null)
                {
                    this.OutTime = DateTime.Parse(donedaynext + " " + ((DateTime)CheckInStandardList[0].OutTime).ToString("HH:mm"));
                }
                else
                {
                    this.OutTime = DateTime.Parse(donedaynext + " " + DateTime.Now.ToString("HH:mm"));
                }
            }
        }

        /// <summary>
        /// Gets the preferential mode.
        /// </summary>
        private void GetPreferentialMode()
        {
            // Lists every special plan with _limit_logo "1". The departure is the first plan's out
            // time today, or tomorrow once server time has passed it. Out time 12:00 with server
            // time 15:00 gives tomorrow at 12:00 and DayNum 1, while server time 09:00 gives today
            // at 12:00 and DayNum 0. A first plan without an out time keeps the previous
            // departure.
            var nowTime = HotelConnect.GetDateTime();
            var donenowTime = nowTime.ToShortDateString();
            this.CheckInStandardList.Clear();
            var roomSpecialPriceCollection = Model.ServiceConnect.RoomConnect.SearchRSpecialRoom(new TRSpecialRoom { _limit_logo = "1" });
            foreach (var model in roomSpecialPriceCollection)
            {
                var checkInStandard = new CheckInStandard
                {
                    StandardCode = model._plan_code,
                    StandardName = model._planname,
                    OutTime = model._out_time
                };
                this.CheckInStandardList.Add(checkInStandard);
            }

            if (this.CheckInStandardList.Any())
            {
                if (this.SelectedCheckInStandard != null)
                {
                    if (this.IsDestineCheckIn)
                    {
                        // For a reservation, _standard_type "1" counts as type 4 and other values
                        // are parsed as the type number. Only when that equals the current type is
                        // the reserved plan selected again. If that plan is not in the list, the
                        // selection becomes null and the getter later yields an empty standard,
                        // which DataCheck rejects.
                        var checkInTypeNow = this.ReserveModel._standard_type == "1" ? 4 : Convert.ToInt32(this.ReserveModel._standard_type);
                        if (this.CheckInType == checkInTypeNow)
                        {
                            this.SelectedCheckInStandard = this.CheckInStandardList.FirstOrDefault(x => x.StandardCode == this.ReserveModel._standard);
                        }
                        else
                        {
                            this.SelectedCheckInStandard = this.CheckInStandardList[0];
                        }
                    }
                    else
                    {
                        this.SelectedCheckInStandard = this.CheckInStandardList[0];
                    }
                }

                // The departure always comes from the first plan in the list, even when a reserved
                // plan further down is selected.
                if (this.CheckInStandardList[0].OutTime != null)
                {
                    var destiTime = string.Empty;
                    var time = ( ( DateTime )this.CheckInStandardList[0].OutTime ).ToString( "HH:mm" );
                    var timenow = DateTime.Parse( donenowTime + " " + time );
                    if ( DateTime.Compare( nowTime, timenow ) == 1 )
                    {
                        destiTime = nowTime.AddDays( 1 ).ToShortDateString();
                    }
                    else
                    {
                        destiTime = nowTime.ToShortDateString();
                    }

                    this.OutTime = DateTime.Parse( destiTime + " " + time );
                    DayNum = GetDayNum( OutTime );
                }
            }
        }

        /// <summary>
        /// Gets the hour mode.
        /// </summary>
        private void GetHourMode()
        {
            
            // Lists every hourly plan with _limit_logo "1", selects one, and sets the departure
            // from the selected plan's length in hours counted from server time.
            this.CheckInStandardList.Clear();
            var hoursStandardCollection = Model.ServiceConnect.RoomConnect.SearchRHourRoom(new TRHourRoom { _limit_logo = "1" });
            foreach (var item in hoursStandardCollection)
            {
                var checkInStandard = new CheckInStandard
                {
                    StandardCode = item._z_code,
                    StandardName = item._z_name,
                    TimeLength = item._time_length
                };
                this.CheckInStandardList.Add(checkInStandard);
            }

            if (this.CheckInStandardList.Any())
            {
                if (this.SelectedCheckInStandard != null)
                {
                    if (this.IsDestineCheckIn)
                    {
                        // Same reservation rule as for the special plans: the reserved plan is
                        // selected again only when the reservation's type matches the current one.
                        var checkInTypeNow = this.ReserveModel._standard_type == "1" ? 4 : Convert.ToInt32(this.ReserveModel._standard_type);
                        if (this.CheckInType == checkInTypeNow)
                        {
                            this.SelectedCheckInStandard = this.CheckInStandardList.FirstOrDefault(x => x.StandardCode == this.ReserveModel._standard);
                        }
                        else
                        {
                            this.SelectedCheckInStandard = this.CheckInStandardList[0];
                        }
                    }
                    else
                    {
                        this.SelectedCheckInStandard = this.CheckInStandardList[0];
                    }
                }

                // Hourly stays leave after the standard's hour length, counted from server time,
                // or three hours after server time when the standard has no positive length.
                if (this.SelectedCheckInStandard.TimeLength > 0 && this.SelectedCheckInStandard.TimeLength != null)
                {
                    this.OutTime = Model.ServiceConnect.HotelConnect.GetDateTime().AddHours(Convert.ToDouble(this.SelectedCheckInStandard.TimeLength));
                }
                else
                {
                    this.OutTime = Model.ServiceConnect.HotelConnect.GetDateTime().AddHours(3);
                }
            }
        }

        #endregion

        /// <summary>
        /// Initializes the with room.
        /// </summary>
        /// <param name="chenkInRoom">The chenk in room.</param>
        private void InitWithRoom(CheckInRoomModel chenkInRoom)
        {
            // CommonInit runs first, so the row is priced with its defaults, source KYSK and type
            // 1. That gives the default member type's price and breakfast. A room without a code
            // adds no row.
            this.CommonInit();
            if (!string.IsNullOrEmpty(chenkInRoom.RoomCode))
            {
                this.CheckInList.Add(new CTUCheckIn());
                this.CheckInList[0]._trRoomField._room_code = chenkInRoom.RoomCode;
                this.CheckInList[0]._trRoomField._room_no = chenkInRoom.RoomNo;
                this.CheckInList[0]._trRoomField._room_type_code = chenkInRoom.RoomTypeCode;
                // The row starts with plan FJFASK, which is what GetRoomPricePlan gives for KYSK
                // with type 1.
                this.CheckInList[0].RoomPricePlan = Constants.FJFASK;

                //选择时租方式时候获取时租方式
                int breakfastNum = 0;
                this.CheckInList[0]._tuOrderField._price = GetRoomPriceByCurCustomerAndStandard(chenkInRoom.RoomTypeCode, ref breakfastNum);
               this.CheckInList[0]._tuOrderField._breakfast = breakfastNum.ToString();
                this.CheckInList[0].RoomTypeName = chenkInRoom.RoomType;
            }

            if (this.CheckInList.Any())
            {
                // Row 0 refers to the same object as MainGuest, so edits to the main guest show in
                // the first row.
                this.CheckInList[0]._tuGestField = this.MainGuest;
            }
        }

        /// <summary>
        /// Initializes the with destine.
        /// </summary>
        /// <param name="model">The model.</param>
        private void InitWithDestine(DestineManagementBusModel model)
        {
            
            // IsDestineCheckIn and ReserveModel are set first, and the hourly and special standard
            // lookups read them. The reservation's guest, type and customer are applied after
            // CommonInit, whose ResetBind would otherwise reset them.
            this.IsDestineCheckIn = true;
            this.ReserveModel = model._Reserve;
            model._ReserveRoomList.ToList().ForEach(x => this.ReserveRoomListModel.Add(x._ReserveRoom));
            this.CheckInVisibility = Visibility.Visible;
            this.SelectRoomVisibility = Visibility.Collapsed;
            // Template row that only carries the price plan chosen for the reservation's customer
            // into the rows built below.
            var checkInTemlate = new CTUCheckIn();
            this.CommonInit();

            // 团单标识: 0 个人, 其他 团队
            if (model._Reserve._isgroup == 0)
            {
                // Individual reservation: tab 0 with IsModify off. Group reservation: tab 1 with
                // IsModifyLeft off, and the group name is copied.
                this.SelectedCheckInIndex = 0;
                this.IsModify = false;
            }
            else
            {
                this.SelectedCheckInIndex = 1;
                this.IsModifyLeft = false;
                this.GroupName = model._Reserve._groupname;
            }

            this.MainGuest._name = model._Reserve._name; //主客名称
            this.MainGuest._mobile = model._Reserve._mobile; //主客电话
            this.MainGuest._cert_no = model._Reserve._cred_no;
            this.MainGuest._need = model._Reserve._remark;
            this.SelectedCertType = this.CertTypeList[0];
            this.DayNum = (int)model._Reserve._daynum;
            this.OutTime = model._Reserve._out_time;
            // The stored day count is replaced by the calendar days to the reserved departure. For
            // example, a departure the day after tomorrow gives 2.
            this.DayNum = GetDayNum(this.OutTime);
            this.CheckInChannel = this.GetCheckInChannel(model._Reserve._order_source);
            // _standard_type "1", "2" and "3" map to the same type number. Any other value,
            // including null, becomes type 4.
            if (model._Reserve._standard_type == "1")
            {
                this.CheckInType = 1;
            }
            else if (model._Reserve._standard_type == "2")
            {
                this.CheckInType = 2;
            }
            else if (model._Reserve._standard_type == "3")
            {
                this.CheckInType = 3;
            }
            else
            {
                this.CheckInType = 4;
            }

            #region 创建宾客类型
            // The customer comes from the first of member number, unit account and mediation code
            // that is filled, in that order. Each one also sets the guest source and the
            // template's price plan.
            if (!string.IsNullOrWhiteSpace(model._Reserve._menber_no))
            {
                var memberRequest = Model.ServiceConnect.UserConnect.QueryUMember(new TUMember { _acc_no = model._Reserve._menber_no }).First();
                if (memberRequest != null)
                {
                    var mType = Model.ServiceConnect.UserConnect.SearchUMemberType(new TUMemberType { _type_code = memberRequest._member_type }).First();
                    string cartNo = string.Empty;
                    if (!string.IsNullOrWhiteSpace(mType._type_name))
                    {
                        // The bracketed part holds the type name followed by the card number, or
                        // only the card number when the type has no name.
                        cartNo = "(" + mType._type_name + memberRequest._card_no + ")";
                    }
                    else
                    {
                        cartNo = "(" + memberRequest._card_no + ")";
                    }

                    CheckInCustomer checkInCustomer = new CheckInCustomer
                    {
                        CustomerType = "1",
                        MemberType = memberRequest._member_type,
                        CustomerCode = memberRequest._acc_no,
                        CustormerName = memberRequest._name + "/" + cartNo,
                        CustormerOther = memberRequest._card_no
                    };
                    this.SelectedCustomer = checkInCustomer;
                    this.GuestSource = Constants.KYHY;
                    checkInTemlate.RoomPricePlan = Constants.FJFAHY;
                }
            }
            else if (!string.IsNullOrWhiteSpace(model._Reserve._unit_acc_no))
            {
                var unitRequest = Model.ServiceConnect.UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _archives_no = model._Reserve._unit_acc_no }).First();
                if (unitRequest != null)
                {
                    var unitCustomer = new CheckInCustomer
                    {
                        CustomerType = "2",
                        CustomerCode = unitRequest._archives_no,
                        CustormerName = unitRequest._name,
                        StandardCode = unitRequest._standard
                    };
                    this.SelectedCustomer = unitCustomer;
                    this.GuestSource = Constants.KYDW;
                    checkInTemlate.RoomPricePlan = Constants.FJFADW;
                }
            }
            else if (!string.IsNullOrWhiteSpace(model._Reserve._medi_code))
            {
                var mediRequest = Model.ServiceConnect.UserConnect.SearchUMedi(new TUMedi { _medi_code = model._Reserve._medi_code }).First();
                if (mediRequest != null)
                {
                    CheckInCustomer mediCustomer = new CheckInCustomer
                    {
                        CustomerType = "3",
                        CustomerCode = mediRequest._medi_code,
                        CustormerName = mediRequest._medi_name,
                        StandardCode = mediRequest._standard
                    };
                    this.SelectedCustomer = mediCustomer;
                    this.GuestSource = Constants.KYZJ;
                    checkInTemlate.RoomPricePlan = Constants.FJFAZJ;
                }
            }
            else
            {
                checkInTemlate.RoomPricePlan = Constants.FJFASK;
            }
            #endregion

            // Standards are loaded after the customer and type are set, because the member path
            // reads the member type and the unit and mediation paths read the customer's standard
            // code.
            this.GetCheckInStandard();
            // Order type "6" switches on credit-in without a prompt and sets SelectRoomIsEnable to
            // false.
            if (model._Reserve._order_type == "6")
            {
                this.IsUseAliCreditIn = true;
                this.SelectRoomIsEnable = false;
            }

            foreach (var item in model._ReserveRoomList)
            {
                CTUCheckIn userCheckIn = new CTUCheckIn();

                // Only reserved rooms with an assigned room number and _state "0" become rows.
                // Their price, breakfast and remark come from the reservation, not from the price
                // tables.
                if (!string.IsNullOrEmpty(item._RoomNumber) && item._ReserveRoom._state == "0")
                {
                    userCheckIn._trRoomField._room_no = item._RoomNumber;
                    userCheckIn._trRoomField._room_code = item._ReserveRoom._room_code;
                    userCheckIn._trRoomField._room_type_code = item._ReserveRoom._roomtype_code;
                    userCheckIn.RoomTypeName = item._RoomTypeTitle;
                    userCheckIn._tuOrderField._breakfast = item._ReserveRoom._breakfast == null ? "0" : item._ReserveRoom._breakfast.ToString();
                    userCheckIn._tuOrderField._remark = item._ReserveRoom._remark;
                    userCheckIn._tuOrderField._price = item._ReserveRoom._price;
                    userCheckIn.IsAlter = false;
                    // Hand-priced reservation rooms keep plan FJFASGFJ, so ResetOrderRoom never
                    // reprices them. The other rooms take the customer's plan from the template.
                    if (item._ReserveRoom._is_handprice == 1)
                    {
                        userCheckIn.RoomPricePlan = Constants.FJFASGFJ;
                    }
                    else
                    {
                        userCheckIn.RoomPricePlan = checkInTemlate.RoomPricePlan;
                    }

                    this.CheckInList.Add(userCheckIn);
                }
            }

            if (this.CheckInList.Any())
            {
                this.CheckInList[0]._tuGestField = this.MainGuest;
            }
        }

        /// <summary>
        /// Gets the check in channel.
        /// </summary>
        /// <param name="orderSource">The order source.</param>
        /// <returns></returns>
        private string GetCheckInChannel(string orderSource)
        {
            // Maps the reservation's order source to a MarkType name. Only "0", "1", "4" and "6"
            // have entries, and any other source returns null.
            string result = null;
            switch (orderSource)
            {
                case "0":
                    result = MarkType.手工.ToString();
                    break;

                case "1":
                    result = MarkType.散客发展.ToString();
                    break;

                case "4":
                    result = MarkType.宾客预定.ToString();
                    break;

                case "6":
                    result = MarkType.信用登记.ToString();
                    break;
            }

            return result;
        }

        /// <summary>
        /// 获取上一次入账信息
        /// </summary>
        /// <param name="archives_no">会员编号</param>
        private void GetHistoryOrder(string archives_no)
        {
            // Takes the last history row the service returns for the archive number. The summary
            // shows room number, room type title, price, the total from the account balance, and
            // the start and end of the stay. Without history the summary is cleared.
            var hisorderlist = Model.ServiceConnect.UserConnect.SearchUHistoryOrder(new TUHistoryOrder { _member_code = archives_no });
            var hisorder = hisorderlist.LastOrDefault();
            if (hisorder != null)
            {
                var room = Model.ServiceConnect.RoomConnect.SearchRRoomType(new TRRoomType()).FirstOrDefault(x => x._room_type_code == hisorder._roomtypecode);

                var acc = Model.ServiceConnect.HotelConnect.SelectHAccountsYuee(new THAccounts {_no = hisorder._checkinno}).FirstOrDefault();
                this.ConsumptionRecordStr = string.Format("{0} {1} ￥{2} 总消费：￥{3} 时间：{4}-{5}", hisorder._roomno, room._room_type_title, hisorder._price, acc.Zxf, hisorder._checkintime, hisorder._out_time);
            }
            else
            {
                this.ConsumptionRecordStr = "";
            }
        }

        #region Button
        #region  SelectKy_PreviewMouseLeftButtonUp
        /// <summary>
        /// 获取或设置 SelectKyCommand
        /// </summary>
        /// <value>The select ky command.</value>
        public DelegateCommand SelectKyCommand
        {
            // Each read of the property builds a new DelegateCommand, and its can-execute method
            // returns true.
            get { return new DelegateCommand(this.ExecSelectKyCommand, this.CanExecSelectKyCommand); }
        }

        /// <summary>
        /// Determines whether [can exec select ky command].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can exec select ky command; otherwise, <c>false</c>.
        /// </returns>
        private bool CanExecSelectKyCommand()
        {
            return true;
        }

        /// <summary>
        /// 获取或设置ExecSelectKyCommand
        /// </summary>
        private void ExecSelectKyCommand()
        {
            // Shows SelectKy modally with state 1. A customer is taken only when the dialog's view
            // model returns one with a name. Members (type "1") are bound again through their
            // guest record found by archive number, and units and mediation agencies through an
            // empty guest.
            var childWindow = new SelectKY(new GuestState { State = 1 }) { Owner = Application.Current.MainWindow };
            childWindow.ShowDialog();
            if (childWindow != null)
            {
                var viewmodel = childWindow.DataContext as SelectKyViewMode;
                if (viewmodel != null && viewmodel.SelectCustomer.CustormerName != null)
                {
                    this.SelectedCustomer = viewmodel.SelectCustomer;
                    if( this.SelectedCustomer.CustomerType == "1" )
                    {
                        var guest = Model.ServiceConnect.UserConnect.SearchUGuest(new TUGuest { _archives_no = this.SelectedCustomer.ArchivesNo }).FirstOrDefault(); //查询宾客表
                        // A member without a guest record is still selected, but ResetBind does
                        // not run, so source and prices stay as they were.
                        if( guest != null )
                        {
                            this.ResetBind( guest, 1 );
                        }
                    }
                    else if( this.SelectedCustomer.CustomerType == "2" )
                    {
                        this.ResetBind( new TUGuest(), 2 );
                    }
                    else if (this.SelectedCustomer.CustomerType == "3")
                    {
                        this.ResetBind(new TUGuest(), 3);
                    }
                }
            }
        }
        #endregion

        #region AlterRoomPrice_Click
        /// <summary>
        /// Gets the alter room price command.
        /// </summary>
        /// <value>The alter room price command.</value>
        public DelegateCommand AlterRoomPriceCommand
        {
            get { return new DelegateCommand(this.ExecAlterRoomPrice, this.CanExecAlterRoomPrice); }
        }

        /// <summary>
        /// 手动入账强制改价.
        /// </summary>
        private void ExecAlterRoomPrice()
        {
            // Manual price change for the marked rows. The user needs permission TSQX0023 and
            // _allow_manual_price 1, at least one row must be marked, and every marked row must
            // have the first marked row's room type.
            var user = Common.User.GetUser();
            if (!Common.User.VerifyRolePerm(Constants.TSQX0023))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "当前用户没有手工房价权限" });
                return;
            }

            if (user._allow_manual_price==1 && user._allow_manual_price != null)
            {
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "当前用户有手工房价权限,但未设置打折下限" });
                return;
            }

            if (SelectCheckInLists.Count<=0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "请选择房间" });
                return;
            }
            var roomTypeCode = SelectCheckInLists[0]._trRoomField._room_type_code;

            foreach (var checkInItems in SelectCheckInLists)
            {
                if ( !(checkInItems._trRoomField._room_type_code == roomTypeCode))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "改价只能选择相同房型的房间" });
                    return;
                }
            }

            // ChangeRoomPrice is shown modally. Its view model returns the price, RoomPricePlan 1
            // for a manual price, and Issave for confirmation.
            var changeWindow = new ChangeRoomPrice(0) { Owner = Application.Current.MainWindow };
            changeWindow.ShowDialog();
            var priceViewModel = changeWindow.DataContext as PriceVM;
            var alterPrice = priceViewModel.Price;
            var roomPrice = priceViewModel.RoomPricePlan;
            int nothing = 0;

            var priceStandard = GetRoomPriceByCurCustomerAndStandard(SelectCheckInLists[0]._trRoomField._room_type_code, ref nothing);

            // The lowest allowed price is the table price times the user's discount limit divided
            // by ten. A price of 300 with limit 8 gives 240, so 230 is refused. A null table price
            // or limit makes the floor 0.
            float? discountpriceIn = priceStandard * (user._discount_lower_limit / 10f);

            decimal discountprice = Convert.ToDecimal(discountpriceIn ?? 0);
            if (priceViewModel.Issave == true)
            {
                if (roomPrice == 1)
                {
                    // Accepted manual prices mark the rows FJFASGFJ, so later repricing skips
                    // them. Any other plan choice restores the table price and the plan worked out
                    // for the current source and type.
                    if (alterPrice < discountprice)
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "价格不能低于" + discountprice.ToString() });
                        return;
                    }
                    foreach (var item in SelectCheckInLists)
                    {
                        item._tuOrderField._price = (float?)alterPrice;
                        item.RoomPricePlan = Constants.FJFASGFJ;
                    }
                }
                else
                {
                    foreach (var item in SelectCheckInLists)
                    {
                        item._tuOrderField._price = priceStandard;
                        item.RoomPricePlan = this.GetRoomPricePlan();
                    }
                }
            }
        }

        /// <summary>
        /// 改价按钮是否可用
        /// </summary>
        /// <returns>Boolean</returns>
        private bool CanExecAlterRoomPrice()
        {
            return true;
        }
        #endregion

        #region CheckInTypeChang_Event
        /// <summary>
        /// Gets the check in type chang.
        /// </summary>
        /// <value>The check in type chang.</value>
        public DelegateCommand CheckInTypeChang
        {
            get { return new DelegateCommand(this.ExecCheckInTypeChang, this.CanExecCheckInTypeChang); }
        }

        /// <summary>
        /// Determines whether this instance [can exec check in type chang].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can exec check in type chang]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanExecCheckInTypeChang()
        {
            return true;
        }

        /// <summary>
        /// 获取或设置 CheckInTypeChang.
        /// </summary>
        private void ExecCheckInTypeChang()
        {
            // Standards are reloaded before repricing, because hourly and special prices use the
            // code of the newly selected standard.
            this.GetCheckInStandard();
            this.ResetOrderRoom(this.CheckInType);
        }
        #endregion

        #region MakeCard_Click
        /// <summary>
        /// Gets the make card command.
        /// </summary>
        /// <value>The make card command.</value>
        public DelegateCommand MakeCardCommand
        {
            get { return new DelegateCommand(this.ExecMakeCard, this.CanExecMakeCard); }
        }

        /// <summary>
        /// 获取或设置做卡CMD
        /// </summary>
        private void ExecMakeCard()
        {
            MessageBox.Show("功能待实现");
        }

        /// <summary>
        /// 做卡是否可用
        /// </summary>
        /// <returns></returns>
        private bool CanExecMakeCard()
        {
            return true;
        }
        #endregion

        #region CommonTogetherEvent
        /// <summary>
        /// Gets the add together command.
        /// </summary>
        /// <value>The add together command.</value>
        public DelegateCommand<object> AddTogetherCommand
        {
            get { return new DelegateCommand<object>(ExecAddTogether, CanExecAddTogether); }
        }

        /// <summary>
        /// 获取或设置AddPersonCommand
        /// </summary>
        /// <param name="obj">The object.</param>
        private void ExecAddTogether(object obj)
        {
            // The command parameter is the row's room number. A number with no matching row does
            // nothing.
            var roomnum = obj.ToString();
            var model = CheckInList.FirstOrDefault(x => x._trRoomField._room_no == roomnum);
            if (model != null)
            {
                // The reader is paused while the companion dialog is open, so card reads do not
                // fill guest rows meanwhile. A new timer starts afterwards when a reader is set.
                this.StopTimerBeforeClosed();
                var childWindow = new TogetherNew(model._Tutogethers) { Owner = Application.Current.MainWindow };
                childWindow.ShowDialog();
                if (!String.IsNullOrEmpty(_dllName))
                {
                    this.GenerateTimer();
                }

                var viewmodel = childWindow.DataContext as TogetherNewViewModel;
                // Companions go into a fixed array of ten slots. With more than ten companions no
                // slot is filled and all ten stay null.
                TUGuest[] tugests = new TUGuest[10];
                if (viewmodel != null)
                {
                    var tugestCollection = viewmodel.TogetherObc;
                    if (tugestCollection.Count <= 10)
                    {
                        for (int i = 0; i < tugestCollection.Count; i++)
                        {
                            tugests[i] = tugestCollection[i].TuGuest;
                        }
                    }
                }

                // The dialog's result always replaces the row's companions. If the dialog yields
                // no view model, the row ends up with ten empty slots.
                model._Tutogethers = tugests;
            }
        }

        /// <summary>
        /// Determines whether this instance [can exec add together] the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can exec add together] the specified object; otherwise, <c>false</c>.
        /// </returns>
        private bool CanExecAddTogether(object obj)
        {
            return true;
        }
        #endregion

        #region Pass_Click
        /// <summary>
        /// Gets the select room command.
        /// </summary>
        /// <value>The select room command.</value>
        public DelegateCommand SelectRoomCommand
        {
            get { return new DelegateCommand(this.ExecSelectRoom, this.CanExecSelectRoom); }
        }

        /// <summary>
        /// 获取或设置SelectRoomCommand
        /// </summary>
        private void ExecSelectRoom()
        {
            // Opens the room picker for the current type and stay length, with 0 days counted as
            // 1, starting now. Picked rooms arrive through the ReturnSelect event.
            var childWindow = new SelectRoom(new SelectRoomPar
            {
                SelectBoxType = true,
                SelectRoomType = "2",
                BookTime = DateTime.Now,
                Days = DayNum == 0 ? 1 : DayNum,
                StandardType = CheckInType
            });
            // Each call builds a new window and subscribes to its event once.
            childWindow.ReturnSelect += this.selectRoom_ReturnSelect;
            childWindow.ShowDialog();
        }

        /// <summary>
        /// Handles the ReturnSelect event of the SelectRoom control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void selectRoom_ReturnSelect(object sender, EventArgs e)
        {
            // Turns each picked room into a row. The room record is converted between the room
            // service and user service types, then priced, given a plan and given a breakfast
            // count from the current source, type and standard.
            var childWindow = sender as SelectRoom;
            if (childWindow != null)
            {
                var viewmodel = childWindow.DataContext as SelectRoomViewModel;
                if (viewmodel != null)
                {
                    var rooms = viewmodel.SelectRoomClientObc;
                    foreach (var selectedRoom in rooms)
                    {
                        CTUCheckIn checkin = new CTUCheckIn();
                        checkin._trRoomField = EquivelantStructureConversion<Model.RoomService.TRRoom, Model.UserService.TRRoom>.Convert(selectedRoom.Room);
                        checkin.RoomTypeName = selectedRoom.RoomType;
                        int breakfastNum = 0;
                        checkin._tuOrderField._price = GetRoomPriceByCurCustomerAndStandard(checkin._trRoomField._room_type_code, ref breakfastNum);
                        checkin.RoomPricePlan = GetRoomPricePlan();
                        checkin._tuOrderField._breakfast = breakfastNum.ToString();

                        // Only a room that would become the first row gets the main guest. Because
                        // this is checked per room, only the first room added to an empty list
                        // receives it.
                        if (this.CheckInList.Count == 0)
                        {
                            checkin._tuGestField = this.MainGuest;
                        }

                        // A room number already in the list is refused with a message, and the
                        // remaining picked rooms are still added.
                        if (CheckInList.Where(p => p._trRoomField._room_no == checkin._trRoomField._room_no).Count() >= 1)
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = checkin._trRoomField._room_no + "号房间当次已选" });
                        }
                        else
                        {
                            this.CheckInList.Add(checkin);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether [can exec select room].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can exec select room]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanExecSelectRoom()
        {
            return true;
        }
        #endregion

        #region AllCheckIn_Click
        /// <summary>
        /// Gets the all check in command.
        /// </summary>
        /// <value>The all check in command.</value>
        public DelegateCommand AllCheckInCommand
        {
            get { return new DelegateCommand(this.ExecAllCheckIn, this.CanExecAllCheckIn); }
        }

        /// <summary>
        /// 获取或设置Btn_Click
        /// </summary>
        private void ExecAllCheckIn()
        {
            this.CheckIn(true);
        }

        /// <summary>
        /// Determines whether [can exec all check in].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can exec all check in]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanExecAllCheckIn()
        {
            return true;
        }

        /// <summary>
        /// Checks the in.
        /// </summary>
        private void CheckIn(bool isAllCheckIn)
        {
            // Submits all rows (isAllCheckIn) or only the marked ones. The steps are: build team,
            // reservation and check-in kind, fill the rows, validate, stop the reader, try
            // credit-in, call CheckInNew, and on success print, take the deposit, write door cards
            // and close the window. A failed validation or service call leaves the window open.
            // After a failed call the reader stays stopped.
            TUTeam team = new TUTeam();

            TUReserve reserve = new TUReserve();

            List<TUReserveRoom> reserveRoomList = new List<TUReserveRoom>();

            List<TUCheckIn> checkInList = new List<TUCheckIn>();

            CheckIntype checkinType = CheckIntype.个人;

            if (this.CheckInList.Count == 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "至少选择一间房入住" });

                return;
            }

            // For the team tab, the team record is built from row 0 of the whole list, even for a
            // partial check-in.
            this.CtorTeamReserveReserveRoomCheckInTypeModel(ref team, ref reserve, ref reserveRoomList, ref checkinType);
            // CtorCheckInList writes defaults into the row objects shared with CheckInList before
            // validation runs, so those changes remain even when DataCheck fails.
            var cTUCheckInLists = this.CtorCheckInList(isAllCheckIn);

            if (cTUCheckInLists != null)
            {
                // Only order, guest, companions and room go to the service. RoomPricePlan and the
                // row's display fields stay on the client.
                cTUCheckInLists.ForEach(x => checkInList.Add(new TUCheckIn()
                {
                    _tuOrderField = x._tuOrderField,
                    _tuGestField = x._tuGestField,
                    _Tutogethers = x._Tutogethers,
                    _trRoomField = x._trRoomField
                }));
            }
            else
            {
                return;
            }

            if (!this.DataCheck(checkInList))
            {
                return;
            }
            
            this.StopTimerBeforeClosed();

            // 阿里信用住验证
            bool isSuccessCredit = false;
            // Credit-in is tried only for a single room on the individual tab, and an accepted
            // order is marked with order type "6".
            if (checkInList.Count == 1 && this.SelectedCheckInIndex == 0)
            {
                isSuccessCredit = this.CreditInVerification(checkInList.First()._tuOrderField, checkInList.First()._tuGestField);
            }

            if (isSuccessCredit)
            {
                checkInList[0]._tuOrderField._order_type = "6";
            }

            var response = new CheckInResponse();
            try
            {
                response = UserConnect.CheckInNew(
                    checkinType,
                    reserve,
                    team,
                    reserveRoomList == null ? null : reserveRoomList.ToArray(),
                    checkInList == null ? null : checkInList.ToArray());
            }
            catch (Exception ex)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ex.Message });
                return;
            }

            // On success the follow-up steps run one after another before the close message, so
            // the window closes only after the deposit dialog and any door lock dialogs are done.
            if (response.IsSuccess)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = response.Result });

                this.PrintVoucher(response, team, cTUCheckInLists); //打印入住
                this.PayDeposit(cTUCheckInLists, response, isSuccessCredit); //支付押金
                this.MakeCard(cTUCheckInLists, response);
                Messenger.Default.Send<string, CheckInNew>("Close");
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = response.Result });
            }
        }

        /// <summary>
        /// Datas the check.
        /// </summary>
        /// <param name="checkInList">The check in list.</param>
        /// <returns>Dataverify</returns>
        private bool DataCheck(List<TUCheckIn> checkInList)
        {
            // Stops at the first failure and shows its message. The checks run in this order: rows
            // present; main guest name and cert on the individual tab, or team name on the team
            // tab; a standard code; a departure not in the past; then per row a guest name and
            // cert, an order standard, and the duplicate rule.
            if (checkInList == null || checkInList.Count==0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "至少选择一间房入住" });
                return false;
            }

            if (this.SelectedCheckInIndex == 0)
            {
                if (string.IsNullOrWhiteSpace(this.MainGuest._name) || string.IsNullOrWhiteSpace(this.MainGuest._cert_no))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "主客姓名或证件号不能为空" });
                    return false;
                }
            }
            else
            {
                if (string.IsNullOrWhiteSpace(this.GroupName))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "团名不能为空" });
                    return false;
                }
            }

            if (this.SelectedCheckInStandard == null || this.SelectedCheckInStandard.StandardCode == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "入住标准不能为空" });
                return false;
            }

            // Compared with local time, while most departures are worked out from server time.
            if (this.OutTime == null || this.OutTime < DateTime.Now)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "预离时间不能小于当前时间" });
                return false;
            }

            foreach (var row in checkInList)
            {
                if (string.IsNullOrWhiteSpace(row._tuGestField._name) || string.IsNullOrWhiteSpace(row._tuGestField._cert_no))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "姓名或证件号不能为空" });
                    return false;
                }

                if (string.IsNullOrWhiteSpace(row._tuOrderField._standard))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "入住标准不能为空" });
                    return false;
                }

                if (this.GetSameControlagain(row._tuGestField))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 信用住验证
        /// </summary>
        /// <param name="order">入住订单对象</param>
        /// <param name="guest">入住客户对象</param>
        /// <returns>Boolean</returns>
        private bool CreditInVerification(TUOrder order, TUGuest guest)
        {
            // Decides whether the single order uses credit-in. The signing flag is fetched here if
            // the background fetch has not set it; 0 means the hotel is not signed, and 1 asks the
            // service about this guest. With IsUseAliCreditIn set, a qualified guest is used
            // without asking and failures show messages. Without it the user is asked, and
            // failures stay silent. Any other flag value returns false.
            bool result = false;

            if (CreditInNetSignFlag == -1)
            {
                var hotelId = Common.User.GetHotel()._qlyhotelcode;
                CreditInNetSignFlag = Convert.ToInt32(Model.ServiceConnect.UserConnect.CheckAliOfflineRegistration(hotelId));
            }

            switch (CreditInNetSignFlag)
            {
                case 0:
                    {
                        if (this.IsUseAliCreditIn)
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该酒店没有签约阿里信用住,请检查" });
                        }

                        result = false;
                        break;
                    }

                case 1:
                    {
                        // The SUCCESS constant means qualified. "1" means the guest can sign up
                        // first, and the user is always asked. "0" means not qualified. Any other
                        // reply is shown as the message when credit-in was requested.
                        string mes = Model.ServiceConnect.UserConnect.CheckQualification(order, guest);
                        switch (mes)
                        {
                            case Constants.SUCCESS:
                                if (this.IsUseAliCreditIn)
                                {
                                    result = true;
                                }
                                else
                                {
                                    if (UMessageBox.Show(Constants.TOOLTIPTITLE, "该用户可享受信用住服务免押金、免排队、免查房、秒退房,是否使用信用住?") == true)
                                    {
                                        result = true;
                                    }
                                    else
                                    {
                                        result = false;
                                    }
                                }

                                break;
                            case "1":
                                if (UMessageBox.Show(Constants.TOOLTIPTITLE, "该用户签约后可享受信用住服务免押金、免排队、免查房、秒退房,是否签约并使用信用住?") == true)
                                {
                                    result = true;
                                }
                                else
                                {
                                    result = false;
                                }

                                break;
                            case "0":
                                if (this.IsUseAliCreditIn)
                                {
                                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该用户无信用住资格,请检查" });
                                }
                                result = false;
                                break;
                            default:
                                if (this.IsUseAliCreditIn)
                                {
                                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = mes });
                                }

                                result = false;
                                break;
                        }

                        break;
                    }
            }

            return result;
        }

        /// <summary>
        /// Makes the card.
        /// </summary>
        /// <param name="cTUCheckInList">The c tu check in list.</param>
        /// <param name="response">The response.</param>
        private void MakeCard(List<CTUCheckIn> cTUCheckInList, CheckInResponse response)
        {
            // For each row, loads the room and opens the door lock dialog with the response's
            // check-in time and the row's due departure. This happens only when the room has a
            // lock interface code and the lock setting is "1". A room code with no record makes
            // First() throw.
            for (var i = 0; i < cTUCheckInList.Count; i++)
            {
                DoorLockModel doorLockModel = new DoorLockModel();

                doorLockModel.TrRoom = Model.ServiceConnect.RoomConnect.SearchRRoom(new Model.RoomService.TRRoom { _room_code = cTUCheckInList[i]._trRoomField._room_code }).First();
                doorLockModel.CheckInTime = response.CheckinTime;
                doorLockModel.DueCheckOutTime = cTUCheckInList[i]._tuOrderField._due_check_out_time;
                //门锁不为空并且独立开发的门锁系统开关控制打开
                if (!string.IsNullOrWhiteSpace(doorLockModel.TrRoom._interface_code) && this.lockIsActived == "1")
                {
                    DoorLockProcess.ShowDoorLockUI(doorLockModel, 0);
                }
            }
        }

        /// <summary>
        /// 支付押金
        /// </summary>
        /// <param name="cTUCheckInList">入账页面客户信息内容</param>
        /// <param name="response">入账返回信息内容</param>
        /// <param name="useCreditIn">是否使用信用住</param>
        private void PayDeposit(List<CTUCheckIn> cTUCheckInList, CheckInResponse response, bool useCreditIn)
        {
            // The deposit is taken unless credit-in was used and the third party accepted it. Each
            // row's deposit is the room type's _first_deposit plus a price-table deposit. Type 1
            // uses the first deposit of the customer's price row, types 2 and 3 the hourly or
            // special plan deposit, and type 4 adds nothing. Without a price row,
            // GetAdvanceRoomFee rounds the room type price up.
            bool takeDeposit = false;
            if (!useCreditIn || (useCreditIn && !response.ThirdIsSuceess))
            {
                takeDeposit = true;
            }

            if (takeDeposit)
            {
                    AccountsOrder payDepositAccountModel ;
                    float? solaDeposit = 0;
                    foreach (var association in cTUCheckInList)
                    {
                        // Example: no price row and _individual_price 268 give 300, and a room
                        // type first deposit of 100 makes 400 for the row, so two such rooms total
                        // 800. If either part is null the row's sum is null, and from then on
                        // solaDeposit stays null.
                        float? assDeposit = 0;
                        float? roomTypeDeposit = 0;
                        float? tRSpecialRoomPriceDeposit = 0;
                        string membertype = string.Empty;
                        switch (CheckInType)
                        {
                            case 1:
                                switch (GuestSource)
                                {
                                    case Constants.KYSK:
                                        var vipType = Model.ServiceConnect.UserConnect.SearchUMemberType(new TUMemberType { _system_default = "0" });
                                        if (vipType.Count > 0)
                                        {
                                            membertype = vipType.First()._type_code;
                                            var memberPrice = Model.ServiceConnect.UserConnect.QueryURoomPrice(new TURoomPrice { _type_code = membertype, _roomtype_code = association._trRoomField._room_type_code });

                                            if (memberPrice.Count > 0)
                                            {
                                                tRSpecialRoomPriceDeposit = memberPrice.First()._first_deposit;
                                            }
                                            else
                                            {
                                                var skRoomType = Model.ServiceConnect.RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = association._trRoomField._room_type_code });
                                                if (skRoomType.Any())
                                                {
                                                    tRSpecialRoomPriceDeposit = GetAdvanceRoomFee(float.Parse(skRoomType[0]._individual_price.ToString()));
                                                }
                                            }
                                        }
                                        break;
                                    case Constants.KYHY:
                                        var member = Model.ServiceConnect.UserConnect.SearchUMember(new TUMember { _acc_no = SelectedCustomer.CustomerCode });
                                        if (member.Count > 0)
                                        {
                                            membertype = member.First()._member_type;
                                            var membRoomPrice = Model.ServiceConnect.UserConnect.QueryURoomPrice(new TURoomPrice { _type_code = membertype, _roomtype_code = association._trRoomField._room_type_code });
                                            if (membRoomPrice.Count > 0)
                                            {
                                                tRSpecialRoomPriceDeposit = membRoomPrice.First()._first_deposit;
                                            }
                                            else
                                            {
                                                var memberRoomType = Model.ServiceConnect.RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = association._trRoomField._room_type_code });
                                                if (memberRoomType.Any())
                                                {
                                                    tRSpecialRoomPriceDeposit = GetAdvanceRoomFee(float.Parse(memberRoomType[0]._members_price.ToString()));
                                                }
                                            }
                                        }
                                        break;
                                    case Constants.KYDW:
                                        var unitProtPrice = Model.ServiceConnect.UserConnect.SearchUProtocolPrice(new TUProtocolPrice { _archives_no = SelectedCustomer.CustomerCode, _room_type_code = association._trRoomField._room_type_code });
                                        if (unitProtPrice.Count() > 0)
                                        {
                                            tRSpecialRoomPriceDeposit = unitProtPrice.First()._first_deposit;
                                        }
                                        else
                                        {
                                            var unitRoomType = Model.ServiceConnect.RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = association._trRoomField._room_type_code });
                                            if (unitRoomType.Any())
                                            {
                                                tRSpecialRoomPriceDeposit = GetAdvanceRoomFee(float.Parse(unitRoomType[0]._agreement_price.ToString()));
                                            }
                                        }

                                        break;
                                    case Constants.KYZJ:
                                        var medRak = Model.ServiceConnect.UserConnect.SearchUMedRakeBack(new TUMedRakeBack { _medi_code = SelectedCustomer.CustomerCode, _room_type_code = association._trRoomField._room_type_code });
                                        if (medRak.Count() > 0)
                                        {
                                            tRSpecialRoomPriceDeposit = medRak.First()._first_deposit;
                                        }
                                        else
                                        {
                                            var mediRoomType = Model.ServiceConnect.RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = association._trRoomField._room_type_code });
                                            if (mediRoomType.Any())
                                            {
                                                tRSpecialRoomPriceDeposit = GetAdvanceRoomFee(float.Parse(mediRoomType[0]._mediation_price.ToString()));
                                            }
                                        }

                                        break;
                                }

                                break;
                            case 2:
                                // The plan lookup passes the room type code in _room_code, the
                                // same way the hourly price lookup does.
                                var hourRoomPrice = Model.ServiceConnect.RoomConnect.SearchRHourRoomPrice(new TRHourRoomPrice { _z_code = SelectedCheckInStandard.StandardCode, _room_code = association._trRoomField._room_type_code });

                                if (hourRoomPrice.Count() > 0)
                                {
                                    tRSpecialRoomPriceDeposit = hourRoomPrice.First()._deposit;
                                }
                                else
                                {
                                    var hourRoomType = Model.ServiceConnect.RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = association._trRoomField._room_type_code });
                                    if (hourRoomType.Length > 0)
                                    {
                                        var roomTypeIndiPrice = hourRoomType[0]._individual_price;
                                        tRSpecialRoomPriceDeposit = GetAdvanceRoomFee(float.Parse(roomTypeIndiPrice.ToString()));
                                    }
                                }

                                break;
                            case 3:
                                var specialRoomPrice = Model.ServiceConnect.RoomConnect.SearchRSpecialRoomPrice(new TRSpecialRoomPrice { _plan_code = SelectedCheckInStandard.StandardCode, _room_code = association._trRoomField._room_type_code });

                                if (specialRoomPrice.Count() > 0)
                                {
                                    tRSpecialRoomPriceDeposit = specialRoomPrice.First()._deposit;
                                }
                                else
                                {
                                    var specialRoomType = Model.ServiceConnect.RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = association._trRoomField._room_type_code });
                                    if (specialRoomType.Length > 0)
                                    {
                                        var roomTypeIndiPrice = specialRoomType[0]._individual_price;
                                        tRSpecialRoomPriceDeposit = GetAdvanceRoomFee(float.Parse(roomTypeIndiPrice.ToString()));
                                    }
                                }

                                break;
                            case 4:
                                break;
                        }

                        var roomType = Model.ServiceConnect.RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = association._trRoomField._room_type_code });
                        if (roomType.Length > 0)
                        {
                            roomTypeDeposit = roomType[0]._first_deposit;
                        }
                        assDeposit = roomTypeDeposit + tRSpecialRoomPriceDeposit;
                        solaDeposit = solaDeposit + assDeposit;
                    }

                    // Team tab: the account model is built from the team saved under the
                    // response's RelaCode. The unit, mediation or member name is chosen by the
                    // team's market type, and the standard name by its _standard_type.
                    if (SelectedCheckInIndex == 1)
                    {

                        var team = Model.ServiceConnect.UserConnect.SearchUTeam(new TUTeam { _rela_code = response.RelaCode }).FirstOrDefault();
                        payDepositAccountModel = new AccountsOrder
                        {
                            GroupMark = "2",
                            GroupName = team._team_name,
                            _market_type = team._market_type,
                            PayDeposit = solaDeposit,
                            _name = "团队总账务",
                            MediName = team._market_type == Constants.KYZJ ? Model.ServiceConnect.UserConnect.SearchUMedi(new TUMedi { _medi_code = team._unit_acc_no }).FirstOrDefault()._medi_name : null,
                            Uname = team._market_type == Constants.KYDW ? Model.ServiceConnect.UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _archives_no = team._unit_acc_no }).FirstOrDefault()._name : null,
                            CardNo = team._market_type == Constants.KYHY ? Model.ServiceConnect.UserConnect.SearchUMember(new TUMember { _acc_no = team._menber_no }).FirstOrDefault()._card_no : null,
                            _check_in_time = team._in_time,
                            _due_check_out_time = team._out_time,
                            RelaCode = team._rela_code,
                            _address = MainGuest._address
                        };
                        switch (team._standard_type)
                        {
                            case "1":
                                payDepositAccountModel.StandardName = Model.ServiceConnect.HotelConnect.SearchHStandard(new THStandard { _standard_code = team._standard }).FirstOrDefault()._standard_name;
                                break;
                            case "2":
                                payDepositAccountModel.StandardName = Model.ServiceConnect.RoomConnect.SearchRHourRoom(new TRHourRoom { _z_code = team._standard }).FirstOrDefault()._z_name;
                                break;
                            case "3":
                                payDepositAccountModel.StandardName = Model.ServiceConnect.RoomConnect.SearchRSpecialRoom(new TRSpecialRoom { _plan_code = team._standard }).FirstOrDefault()._planname;
                                break;
                        }
                    }
                    else
                    {
                        // Individual tab: the order found by the first row's room number carries
                        // the total deposit for every row.
                        payDepositAccountModel = Model.ServiceConnect.UserConnect.QueryUOrder(new TUOrder { _room_no = cTUCheckInList[0]._trRoomField._room_no }).FirstOrDefault();
                        payDepositAccountModel.PayDeposit = solaDeposit;
                    }

                    CheckIn.ChildWindow.PayDepositCheckinWindow childWindow = new ChildWindow.PayDepositCheckinWindow(payDepositAccountModel, new ObservableCollection<Accounts>(), "");
                    childWindow.ShowDialog();
            }
        }

        /// <summary>
        /// Gets the advance room fee.
        /// </summary>
        /// <param name="roomPrice">房价.</param>
        public static float GetAdvanceRoomFee(float roomPrice)
        {
            // Rounds a price up to the next step of its leading digit: the fraction is dropped,
            // the first digit is raised by one, and the result is scaled back. 268.5 gives 300, 99
            // gives 100, 1200 gives 2000 and 0 gives 1. A negative price throws FormatException,
            // because its first character is the minus sign.
            int wholePrice = (int)roomPrice;   //房间单价
            int firstNum = Convert.ToInt32(wholePrice.ToString().Substring(0, 1));
            int leng = wholePrice.ToString().Length;
            return (float)((firstNum + 1) * Math.Pow(10, leng - 1));
        }

        /// <summary>
        /// Prints the voucher.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="team">The team.</param>
        /// <param name="cTUCheckInList">The c tu check in list.</param>
        private void PrintVoucher(CheckInResponse response, TUTeam team, List<CTUCheckIn> cTUCheckInList)
        {
            // The team tab prints one team slip. The individual tab refreshes each room's state
            // and prints one slip per row, matching rows to response.OrderNoList by position.
            if (this.SelectedCheckInIndex == 1)
            {
                this.PrintTeamVoucher(response, team, cTUCheckInList);
            }
            else
            {
                for (var i = 0; i < cTUCheckInList.Count; i++)
                {
                    MessageEx.RefreshRoomStateEx(cTUCheckInList[i]._trRoomField._room_code);
                    this.PrintSingleRoomVoucher(response, cTUCheckInList, i);
                }
            }
        }

        /// <summary>
        /// Prints the single room voucher.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="cTUCheckInList">The c tu check in list.</param>
        /// <param name="i">The i.</param>
        private void PrintSingleRoomVoucher(CheckInResponse response, List<CTUCheckIn> cTUCheckInList, int i)
        {
            if (cTUCheckInList[i] != null)
            {
                // Service notes come from the PRINTKNOW constant, one per line, with empty lines
                // dropped. A third-party remark is added with the next number, so three notes make
                // it "4.remark".
                var valueList = Model.ServiceConnect.HotelConnect.SearchHSysConstant(new THSysConstant {_code = Constants.PRINTKNOW}).FirstOrDefault()._first_value;
                List<string> guides = valueList.Split("\r\n".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries).ToList();
                if (response.ThirdIsSuceess)
                {
                    guides.Add((guides.Count + 1).ToString() + "." + response.ThirdRemark);
                }

                CheckInPrintModel singleRoomPrintModel = new CheckInPrintModel();

                singleRoomPrintModel.InvoiceName = "宾客入住单";
                singleRoomPrintModel.HotelName = Common.User.GetHotel()._name;
                singleRoomPrintModel.PrintTime = DateTime.Now.ToString("yyyy-MM-d HH:mm");
                singleRoomPrintModel.InvoiceNo = Model.ServiceConnect.SerialNoConnect.GetBillNo("RZD");
                singleRoomPrintModel.LogoSourceA4 = CommonFun.GetHotelLogo();
                singleRoomPrintModel.SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png";
                singleRoomPrintModel.LogoSource76 = CommonFun.GetHotelLogo();
                singleRoomPrintModel.QRSource76 = CommonFun.GetHotelQR();

                singleRoomPrintModel.Address = MainGuest._address;
                // Only the field for the current source is filled: the unit, the mediation agency,
                // or, for KYSK, the row's guest name. Members also get card number, type name and
                // remaining points.
                singleRoomPrintModel.Company = Constants.KYDW.Equals(this.GuestSource) ? this.SelectedCustomer.CustormerName + "(单位)" : null;
                singleRoomPrintModel.Mediation = Constants.KYZJ.Equals(this.GuestSource) ? this.SelectedCustomer.CustormerName + "(中介)" : null;
                singleRoomPrintModel.Customer = Constants.KYSK.Equals(this.GuestSource) ? cTUCheckInList[i]._tuGestField._name + "(散客)" : null;
                if (Constants.KYHY.Equals(this.GuestSource))
                {
                    var member = Model.ServiceConnect.UserConnect.SearchUMember(new TUMember { _acc_no = this.SelectedCustomer.CustomerCode }).FirstOrDefault();
                    singleRoomPrintModel.CardID = member._card_no;
                    singleRoomPrintModel.CardType = Model.ServiceConnect.UserConnect.SearchUMemberType(new TUMemberType { _type_code = Model.ServiceConnect.UserConnect.SearchUMember(new TUMember { _acc_no = this.SelectedCustomer.CustomerCode }).FirstOrDefault()._member_type }).First()._type_name;
                    singleRoomPrintModel.AvailablePoints = member._remain_point.ToString();
                }

                singleRoomPrintModel.ClientName = cTUCheckInList[i]._tuGestField._name;
                singleRoomPrintModel.IdNo = cTUCheckInList[i]._tuGestField._cert_no;
                singleRoomPrintModel.InStandard = this.SelectedCheckInStandard.StandardName;
                singleRoomPrintModel.OrderNo = response.OrderNoList[i];
                singleRoomPrintModel.Price = cTUCheckInList[i]._tuOrderField._price.ToString();
                singleRoomPrintModel.RoomNo = cTUCheckInList[i]._trRoomField._room_no;
                singleRoomPrintModel.RoomType = cTUCheckInList[i].RoomTypeName;
                singleRoomPrintModel.Cashier = Common.User.GetUser()._name;
                singleRoomPrintModel.ClientTel = this.MainGuest._mobile;
                singleRoomPrintModel.Arrival = response.CheckinTime.Value.ToString("yyyy-MM-d HH:mm");
                singleRoomPrintModel.Departure = this.OutTime.Value.ToString("yyyy-MM-d HH:mm");
                singleRoomPrintModel.Remark = cTUCheckInList[i]._tuOrderField._remark;
                singleRoomPrintModel.ServiceGuides = guides;
                // The last argument is "1" when the row has a third-party order number that
                // differs from the response's order number, and "0" otherwise.
                if (response.OrderNoList[i] != cTUCheckInList[i]._tuOrderField._third_order_no && !string.IsNullOrWhiteSpace(cTUCheckInList[i]._tuOrderField._third_order_no))
                {
                    CommonPrint.Print("RZD", new List<string> { response.OrderNoList[i] }, false, singleRoomPrintModel,"1");
                }
                else
                {
                    CommonPrint.Print("RZD", new List<string> { response.OrderNoList[i] }, false, singleRoomPrintModel,"0");
                }
            }
        }

        /// <summary>
        /// Prints the team voucher.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="team">The team.</param>
        /// <param name="cTUCheckInList">The c tu check in list.</param>
        private void PrintTeamVoucher(CheckInResponse response, TUTeam team, List<CTUCheckIn> cTUCheckInList)
        {
            // Uses the same notes as the single slip. Rooms are grouped by room type title from
            // the order relation of the first order number, and room numbers are joined with
            // trailing spaces: rooms 101 and 102 of one type give "101 102 " and count "2".
            var valueList = Model.ServiceConnect.HotelConnect.SearchHSysConstant(new THSysConstant { _code = Constants.PRINTKNOW }).FirstOrDefault()._first_value;
            List<string> guides = valueList.Split("\r\n".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries).ToList();
            if (response.ThirdIsSuceess)
            {
                guides.Add((guides.Count + 1).ToString() + "." + response.ThirdRemark);
            }

            CheckInPrintModel multiRoomPrintModel = new CheckInPrintModel();

            multiRoomPrintModel.InvoiceName = "团队入住单";
            multiRoomPrintModel.HotelName = Common.User.GetHotel()._name;
            multiRoomPrintModel.PrintTime = DateTime.Now.ToString("yyyy-MM-d HH:mm");
            multiRoomPrintModel.InvoiceNo = Model.ServiceConnect.SerialNoConnect.GetBillNo("RZD");
            multiRoomPrintModel.LogoSourceA4 = CommonFun.GetHotelLogo();
            multiRoomPrintModel.SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png";
            multiRoomPrintModel.LogoSource76 = CommonFun.GetHotelLogo();
            multiRoomPrintModel.QRSource76 = CommonFun.GetHotelQR();

            multiRoomPrintModel.TeamName = team._team_name;
            multiRoomPrintModel.PublicPay = this.SelectTuMale._name;
            multiRoomPrintModel.OrderNo = response.RelaCode;
            var roomTypeInfo = Model.ServiceConnect.UserConnect.SearchAllOrderRela(new TUOrder { _order_no = response.OrderNoList[0] });
            List<BillInfo> bills = new List<BillInfo>();
            if (roomTypeInfo.Count() > 0)
            {
                var roomTypeInfoList = roomTypeInfo.GroupBy(x => x.RoomTypeTitle).Select(y => new
                {
                    RoomTypeName = y.Key
                }).ToList();
                
                foreach (var roomTypeItem in roomTypeInfoList)
                {
                    var roomList = roomTypeInfo.Where(x => x.RoomTypeTitle == roomTypeItem.RoomTypeName).ToList();
                    BillInfo billinfo = new BillInfo();
                    string roomListStr = null;
                    roomList.ForEach(x => roomListStr = roomListStr + x.RoomNumber + " ");
                    billinfo.RoomType = roomTypeItem.RoomTypeName;
                    billinfo.RoomNo = roomListStr;
                    billinfo.Count = roomList.Count.ToString();
                    bills.Add(billinfo);
                }
            }

            multiRoomPrintModel.RoomInfoList = bills;
            multiRoomPrintModel.Cashier = Common.User.GetUser()._name;
            multiRoomPrintModel.ClientTel = this.MainGuest._mobile;
            multiRoomPrintModel.Arrival = response.CheckinTime.Value.ToString("yyyy-MM-d HH:mm");
            multiRoomPrintModel.Departure = this.OutTime.Value.ToString("yyyy-MM-d HH:mm");
            multiRoomPrintModel.Remark = team._remark;
            multiRoomPrintModel.ServiceGuides = guides;
            CommonPrint.Print("TEAMRZD", new List<string> { response.OrderNoList[0] }, false, multiRoomPrintModel, "0");
        }

        /// <summary>
        /// Ctor_s the check in list.
        /// </summary>
        /// <param name="isAllCheckIn">if set to <c>true</c> [is all check in].</param>
        /// <returns>
        /// 审核信息  批处理
        /// </returns>
        private List<CTUCheckIn> CtorCheckInList(bool isAllCheckIn)
        {
            // Fills the rows before submission, changing the row objects in place. A row without a
            // guest name or cert number gets a copy of the first row's guest. With SameRoomControl
            // on, such rows share that cert number and DataCheck refuses them. A missing sex
            // becomes 1, a missing cert type becomes the selected one, and the spelling is derived
            // from the name.
            List<CTUCheckIn> cTUCheckInLists = new List<CTUCheckIn>();
            if (isAllCheckIn)
            {
                cTUCheckInLists = this.CheckInList.ToList();
            }
            else
            {
                cTUCheckInLists = this.SelectCheckInLists.ToList();
            }

            GetPingyin getpinyin = new GetPingyin();

            foreach (var cTUCheckIn in cTUCheckInLists)
            {
                if (string.IsNullOrWhiteSpace(cTUCheckIn._tuGestField._name) || string.IsNullOrWhiteSpace(cTUCheckIn._tuGestField._cert_no))
                {
                    cTUCheckIn._tuGestField = cTUCheckInLists[0]._tuGestField.Copy();
                }

                if (cTUCheckIn._tuGestField._sex == null)
                {
                    cTUCheckIn._tuGestField._sex = 1;
                }

                if (cTUCheckIn._tuGestField._cert_type == null)
                {
                    cTUCheckIn._tuGestField._cert_type = this.SelectedCertType.CertType;
                }

                //信息汇总 姓名 证件号拼音数字化处理 开房 抵离时间 男女
                cTUCheckIn._tuGestField._spell = getpinyin.Convert(cTUCheckIn._tuGestField._name, false);
                // Companions get the same defaults and spelling as the row's guest, and empty
                // slots in the companion array are skipped.
                foreach (var together in cTUCheckIn._Tutogethers)
                {
                    if (together != null)
                    {
                        if (together._sex == null)
                        {
                            together._sex = 1;
                        }

                        if (together._cert_type == null)
                        {
                            together._cert_type = this.SelectedCertType.CertType;
                        }

                        together._spell = getpinyin.Convert(together._name, false);
                    }
                }

                // Order fields copy the guest and the room, then take type, standard, hand-price
                // flag, source, channel, departure, days (0 counts as 1), call level and the two
                // switches from the form. The customer code goes to the member, unit or mediation
                // field according to the source.
                cTUCheckIn._tuOrderField._name = cTUCheckIn._tuGestField._name;
                cTUCheckIn._tuOrderField._cred_type_code = cTUCheckIn._tuGestField._cert_type;
                cTUCheckIn._tuOrderField._cred_no = cTUCheckIn._tuGestField._cert_no;
                cTUCheckIn._tuOrderField._spell = cTUCheckIn._tuGestField._spell;
                cTUCheckIn._tuOrderField._email = cTUCheckIn._tuGestField._email;
                cTUCheckIn._tuOrderField._room_no = cTUCheckIn._trRoomField._room_no;
                cTUCheckIn._tuOrderField._room_type_code = cTUCheckIn._trRoomField._room_type_code;
                cTUCheckIn._tuOrderField._standard_type = ( short )CheckInType;
                cTUCheckIn._tuOrderField._standard = this.SelectedCheckInStandard.StandardCode;
                cTUCheckIn._tuOrderField._is_handprice = cTUCheckIn.RoomPricePlan == Constants.FJFASGFJ ? 1 : 0;
                cTUCheckIn._tuOrderField._market_type = this.GuestSource;
                cTUCheckIn._tuOrderField._channel = this.CheckInChannel;
                cTUCheckIn._tuOrderField._due_check_out_time = this.OutTime;
                cTUCheckIn._tuOrderField._days = this.DayNum == 0 ? 1 : this.DayNum;
                cTUCheckIn._tuOrderField._call_level = ( short )this.SelectedCallLevel.CellCode;
                cTUCheckIn._tuOrderField._account_to = this.IsPaytoOther ? 1 : 0;
                cTUCheckIn._tuOrderField._free_talk = this.IsLocalCallFree ? 1 : 0;
                if (Constants.KYHY.Equals(this.GuestSource))
                {
                    cTUCheckIn._tuOrderField._member_acc_no = this.SelectedCustomer.CustomerCode;
                }
                else if (Constants.KYDW.Equals(this.GuestSource))
                {
                    cTUCheckIn._tuOrderField._unit_acc_no = this.SelectedCustomer.CustomerCode;
                }
                else if (Constants.KYZJ.Equals(this.GuestSource))
                {
                    cTUCheckIn._tuOrderField._medi_code = this.SelectedCustomer.CustomerCode;
                }
                // Rows without an order source are marked "0".
                if (string.IsNullOrWhiteSpace(cTUCheckIn._tuOrderField._order_source))
                {
                    cTUCheckIn._tuOrderField._order_source = "0";
                }
            }

            return cTUCheckInLists;
        }

        /// <summary>
        /// Ctor_s the team reserve reserve room check in type model.
        /// </summary>
        /// <param name="team">The team.</param>
        /// <param name="reserve">The reserve.</param>
        /// <param name="reserveRoomList">The reserve room list.</param>
        /// <param name="checkinType">Type of the checkin.</param>
        private void CtorTeamReserveReserveRoomCheckInTypeModel
            (
            ref TUTeam team,
            ref TUReserve reserve,
            ref List<TUReserveRoom> reserveRoomList,
            ref CheckIntype checkinType
            )
        {
            // Works out the submission kind from the tab and the reservation flag. The individual
            // tab gives 申请 with the reservation or 个人 without it. The team tab gives 预订 or 团体 and
            // builds the team record. Team and reservation are returned as null where they do not
            // apply.
            if (this.SelectedCheckInIndex == 0)
            {
                //只有个人没有团队
                team = null;

                //判断是否申请入住
                if (this.IsDestineCheckIn)
                {
                    //申请入住
                    checkinType = CheckIntype.申请;
                    reserve = this.ReserveModel;
                    reserveRoomList = this.ReserveRoomListModel.ToList();
                }
                else
                {
                    //新入住
                    checkinType = CheckIntype.个人;
                    reserve = null;
                    reserveRoomList = null;
                }
            }
            else if (this.SelectedCheckInIndex == 1)
            {
                // Team contact data comes from row 0's guest. The customer code goes to _menber_no
                // for KYHY and to _unit_acc_no for KYDW and KYZJ, and type 4 is stored as "1" in
                // _standard_type.
                team = new TUTeam
                {
                    _team_name = this.GroupName,
                    _channel = this.CheckInChannel,
                    _male_code = this.SelectTuMale._code,
                    _name = this.CheckInList[0]._tuGestField._name,
                    _cred_no = this.CheckInList[0]._tuGestField._cert_no,
                    _mobile = this.CheckInList[0]._tuGestField._mobile,
                    _menber_no = Constants.KYHY.Equals(this.GuestSource) ? this.SelectedCustomer.CustomerCode : string.Empty,
                    _out_time = this.OutTime,
                    _daynum = this.DayNum == 0 ? 1 : this.DayNum,
                    _market_type = this.GuestSource,
                    _unit_acc_no = Constants.KYDW.Equals(this.GuestSource) || Constants.KYZJ.Equals(this.GuestSource) ? this.SelectedCustomer.CustomerCode : string.Empty,
                    _isgroup = 1,
                    _standard_type = this.CheckInType == 4 ? "1" : this.CheckInType.ToString(),
                    _standard = this.SelectedCheckInStandard.StandardCode
                };
                if (this.IsDestineCheckIn)
                {
                    checkinType = CheckIntype.预订;
                    reserve = this.ReserveModel;
                    reserveRoomList = this.ReserveRoomListModel.ToList();
                }
                else
                {
                    checkinType = CheckIntype.团体;
                    reserve = null;
                    reserveRoomList = null;
                }
            }
        }
        #endregion

        #region PartialCheckIn_Click
        /// <summary>
        /// Gets the partial check in command.
        /// </summary>
        /// <value>The partial check in command.</value>
        public DelegateCommand PartialCheckInCommand
        {
            get { return new DelegateCommand(this.ExecPartialCheckIn, this.CanExecPartialCheckIn); }
        }

        /// <summary>
        /// 获取或设置PartialCheckIn_Click
        /// </summary>
        private void ExecPartialCheckIn()
        {
            this.CheckIn(false);
        }

        /// <summary>
        /// Determines whether [can exec partial check in].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can exec partial check in]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanExecPartialCheckIn()
        {
            return true;
        }
        #endregion

        #region Cancel_Click
        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        /// <value>The cancel command.</value>
        public DelegateCommand CancelCommand
        {
            get { return new DelegateCommand(this.ExecCancel, this.CanExecCancel); }
        }

        /// <summary>
        /// 获取或设置Cancel_Click
        /// </summary>
        private void ExecCancel()
        {
            // The reader is stopped before the close message, so no card read reaches a closing
            // form.
            this.StopTimerBeforeClosed();
            Messenger.Default.Send<string, CheckInNew>("Close");
        }

        /// <summary>
        /// Determines whether [can exec cancel].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can exec cancel]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanExecCancel()
        {
            return true;
        }
        #endregion

        #region 预离时间更改事件
        /// <summary>
        /// 预离时间更改.
        /// </summary>
        public DelegateCommand<object> OutDateChangCommand
        {
            get { return new DelegateCommand<object>(this.ExecOutDateChangCommand, this.CanExecOutDateChangCommand); }
        }

        /// <summary>
        /// Determines whether [can exec out date chang command].
        /// </summary>
        private bool CanExecOutDateChangCommand(object arg)
        {
            return true;
        }

        /// <summary>
        /// 预离时间更改.
        /// </summary>
        private void ExecOutDateChangCommand(object obj)
        {
            // Keeps departure and day count in step. Tag "1" sets the departure to now plus DayNum
            // days at the current time of day: DayNum 2 at 10:30 gives a departure two days on at
            // 10:30. Tags other than "1" and "2" are ignored.
            DateTime curDate = DateTime.Now;
            var tag = obj.ToString();
            switch (tag)
            {
                case "1":
                    this.OutTime = curDate.AddDays(this.DayNum);
                    break;
                case "2":
                    // Tag 2 recomputes the day count from the departure date as whole calendar
                    // days. A cleared departure leaves the day count as it is.
                    if (!this.OutTime.HasValue) break;
                    this.DayNum = (this.OutTime.Value.Date - curDate.Date).Days;
                    break;
            }
        }
        #endregion

        #region RemoveRoomCommand_Click
        /// <summary>
        /// Gets the remove command.
        /// </summary>
        /// <value>The remove command.</value>
        public DelegateCommand<object> RemoveCommand
        {
            get { return new DelegateCommand<object>(this.ExecRemove, this.CanExecRemove); }
        }

        /// <summary>
        /// Determines whether [can exec remove] the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>
        ///   <c>true</c> if [can exec remove] the specified object; otherwise, <c>false</c>.
        /// </returns>
        private bool CanExecRemove(object obj)
        {
            return true;
        }

        /// <summary>
        /// 获取或设置删除
        /// </summary>
        /// <param name="obj">The object.</param>
        private void ExecRemove(object obj)
        {
            // Removes the first row with the given room number, and an unknown number removes
            // nothing. When row 0 goes, the next row becomes first but keeps its own guest.
            var roomnum = obj.ToString();
            var checkIn = CheckInList.FirstOrDefault(x => x._trRoomField._room_no == roomnum);

            this.CheckInList.Remove(checkIn);
        }
        #endregion

        #region 清空搜索选中
        /// <summary>
        /// 清空搜索选中.
        /// </summary>
        public Telerik.Windows.Controls.DelegateCommand CustormerClearCommand
        {
            get { return new Telerik.Windows.Controls.DelegateCommand(this.ExecCustormerClearCommand, this.CanExecCustormerClearCommand); }
        }

        /// <summary>
        /// Determines whether [can exec custormer click command] the specified obj.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>
        ///   <c>true</c> if [can exec custormer click command] the specified obj; otherwise, <c>false</c>.
        /// </returns>
        private bool CanExecCustormerClearCommand(object obj)
        {
            return true;
        }

        /// <summary>
        /// Executes the custormer click.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void ExecCustormerClearCommand(object obj)
        {
            // Clearing the customer and then rebinding with an empty guest and the default type
            // resets the source to KYSK, reprices every row not priced by hand, and reloads the
            // standards.
            this.SelectedCustomer = null;
            ResetBind(new TUGuest());
        }
        #endregion

        #region CleanGuestBus
        /// <summary>
        /// 清除主客按钮.
        /// </summary>
        public DelegateCommand CleanMainGuestCommand
        {
            get { return new DelegateCommand(this.ExecCleanMainGuestCommand, this.CanExecCleanMainGuestCommand); }
        }

        /// <summary>
        /// Determines whether [can exec clean main guest command].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [can exec clean main guest command]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanExecCleanMainGuestCommand()
        {
            return true;
        }

        /// <summary>
        /// Executes the clean main guest command.
        /// </summary>
        private void ExecCleanMainGuestCommand()
        {
            this.IdImage = null;
            // Assigning null makes the next MainGuest read create a new empty guest.
            this.MainGuest = null;
            // The first row belongs to the main guest, so it takes the new empty one.
            if (this.CheckInList.Any()) this.CheckInList[0]._tuGestField = this.MainGuest;
            this.ConsumptionRecordStr = null;
        }
        #endregion

        #region RemarkRoomCommand_Click
        /// <summary>
        /// Gets the remark command.
        /// </summary>
        /// <value>The remark command.</value>
        public DelegateCommand<object> RemarkCommand
        {
            get { return new DelegateCommand<object>(this.ExecRemark, this.CanExecRemark); }
        }

        /// <summary>
        /// Determines whether [can exec remark] the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>
        ///   <c>true</c> if [can exec remark] the specified object; otherwise, <c>false</c>.
        /// </returns>
        private bool CanExecRemark(object obj)
        {
            return true;
        }

        /// <summary>
        /// 获取或设置添加备注.
        /// </summary>
        /// <param name="obj">The obj.</param>
        private void ExecRemark(object obj)
        {
            // Edits the row's remark in a modal dialog. The text is kept unless the dialog reports
            // Cancel.
            var roomnum = obj.ToString();
            var model = CheckInList.FirstOrDefault(x => x._trRoomField._room_no == roomnum);
            if (model != null)
            {
                var childWindow = new Remark(model._tuOrderField._remark) { Owner = Application.Current.MainWindow };
                childWindow.ShowDialog();
                var viewmodle = childWindow.DataContext as RemarkMV;
                if (viewmodle != null)
                {
                    if (!viewmodle.Cancel)
                    {
                        model._tuOrderField._remark = viewmodle.Txtremark;
                    }
                }
            }
        }
        #endregion
        #endregion
        #endregion

        #region Property

        /// <summary>
        /// 获取或设置SelectedCheckInIndex
        /// </summary>
        /// <value>The selected check in index.</value>
        public int SelectedCheckInIndex
        {
            get
            {
                return this._SelectedCheckInIndex;
            }
            set
            {
                // Tab 1 hides the credit-in controls, and tab 0 or any other value shows them.
                // CheckIn tries credit-in only on tab 0.
                this._SelectedCheckInIndex = value;
                if (this._SelectedCheckInIndex == 1)
                {
                    this.AliCreditInVisibility = Visibility.Collapsed;
                }
                else
                {
                    this.AliCreditInVisibility = Visibility.Visible;
                }

                this.RaisePropertyChanged("SelectedCheckInIndex");
            }
        }

        /// <summary>
        /// 获取或设置AliCreditInVisibility
        /// </summary>
        /// <value>The al i credit in visibility.</value>
        public Visibility AliCreditInVisibility
        {
            get
            {
                return this._AliCreditInVisibility;
            }
            set
            {
                this._AliCreditInVisibility = value;
                this.RaisePropertyChanged("AliCreditInVisibility");
            }
        }

        /// <summary>
        /// 主宾客
        /// </summary>
        public TUGuest MainGuest
        {
            get
            {
                // Creates an empty guest on demand, so every read returns an object and assigning
                // null only resets it.
                return this._MainGuest = this._MainGuest ?? ( this._MainGuest = new TUGuest() );
            }

            set
            {
                this._MainGuest = value;
                this.RaisePropertyChanged("MainGuest");
            }
        }

        /// <summary>
        /// 获取或设置IdImage
        /// </summary>
        /// <value>The id image.</value>
        public BitmapImage IdImage
        {
            get
            {
                return this.idImage;
            }

            set
            {
                this.idImage = value;
                this.RaisePropertyChanged("IdImage");
            }
        }

        /// <summary> 
        /// 获取或设置 CertTypeList
        /// </summary>
        /// <value>The certType list.</value>
        public ObservableCollection<CertModel> CertTypeList
        {
            get
            {
                // Built once from the cached cert constants. _second_value is the code stored on
                // guests and _name is the label, and the list keeps the order the cache or service
                // returns.
                if (this._CertTypeList == null)
                {
                    this._CertTypeList = new ObservableCollection<CertModel>();

                    var certModelList = this.GetCertModelList();
                    foreach (var item in certModelList)
                    {
                        var certModel = new CertModel();
                        certModel.CertType = item._second_value;
                        certModel.CertName = item._name;
                        this._CertTypeList.Add(certModel);
                    }
                }

                return this._CertTypeList;
            }

            set
            {
                this._CertTypeList = value;
                this.RaisePropertyChanged("CertTypeList");
            }
        }

        /// <summary>
        /// Reads cert types from the cache. When absent, it loads the system constants of type ZJ
        /// and caches them with the value 480. Errors are rethrown unchanged.
        /// </summary>
        private ObservableCollection<THSysConstant> GetCertModelList()
        {
            ObservableCollection<THSysConstant> result = null;
            try
            {
                if (!CacheHelper.IsContains(casheEnum.ZhengjianStr))
                {
                    result = Model.ServiceConnect.HotelConnect.SearchHSysConstant(new THSysConstant { _type = Constants.ZJ });
                    CacheHelper.Add(casheEnum.ZhengjianStr, result, 480);
                }
                else
                {
                    result = CacheHelper.Get<ObservableCollection<THSysConstant>>(casheEnum.ZhengjianStr);
                }
            }
            catch (Exception)
            {
                throw;
            }

            return result;
        }

        /// <summary>
        /// 获取或设置SelectedCertType
        /// </summary>
        /// <value>The selected cert type.</value>
        public CertModel SelectedCertType
        {
            get
            {
                // Falls back to the first cert type, so the cert type list must not be empty.
                if (this._SelectedCertType == null)
                {
                    this._SelectedCertType = this.CertTypeList[0];
                }

                return this._SelectedCertType;
            }

            set
            {
                this._SelectedCertType = value;
                this.RaisePropertyChanged("SelectedCertType");
            }
        }

        /// <summary>
        /// 获取或设置ConsumptionRecord
        /// </summary>
        /// <value>The consumption record.</value>
        public string ConsumptionRecordStr
        {
            get
            {
                if (this._ConsumptionRecordStr == null)
                {
                    this._ConsumptionRecordStr = "";
                }

                return this._ConsumptionRecordStr;
            }

            set
            {
                this._ConsumptionRecordStr = value;
                this.RaisePropertyChanged("ConsumptionRecordStr");
            }
        }

        /// <summary>
        /// 获取或设置SexList
        /// </summary>
        /// <value>The sex list.</value>
        public List<SexModel> SexList
        {
            get
            {
                // Entry Id 1 is XBN and Id 2 is XBV, and the rest of the code picks them by
                // position.
                if (this._SexList == null)
                {
                    this._SexList = new List<SexModel>();
                    this._SexList.Add(new SexModel { Id = 1, Sex = Constants.XBN });
                    this._SexList.Add(new SexModel { Id = 2, Sex = Constants.XBV });
                }

                return this._SexList;
            }

            set
            {
                this._SexList = value;
                this.RaisePropertyChanged("SexList");
            }
        }

        /// <summary>
        /// 获取或设置 SelectedSex
        /// </summary>
        /// <value>The selected sex.</value>
        public SexModel SelectedSex
        {
            get
            {
                // When null, the selection is rebuilt from MainGuest: _sex 0 picks the second
                // entry and anything else the first. The setter call also raises a change
                // notification from inside the getter.
                if (this._SelectedSex == null)
                {
                    this.SelectedSex = this.MainGuest._sex == null ? this.SexList[0] : this.MainGuest._sex == 0 ? this.SexList[1] : this.SexList[0];
                }

                return this._SelectedSex;
            }

            set
            {
                this._SelectedSex = value;
                this.RaisePropertyChanged("SelectedSex");
            }
        }

        /// <summary>
        /// 获取或设置UserList
        /// </summary>
        /// <value>The user list.</value>
        public ObservableCollection<HUser> UserList
        {
            get
            {
                if (this._UserList == null)
                {
                    this._UserList = new ObservableCollection<HUser>();
                }
                return this._UserList;
            }

            set
            {
                this._UserList = value;
                this.RaisePropertyChanged("UserList");
            }
        }

        /// <summary>
        /// 获取或设置SelectedBlackUser
        /// </summary>
        /// <value>The selected black user.</value>
        public HUser SelectedBlackUser
        {
            get
            {
                if (this._SelectedBlackUser == null)
                {
                    this._SelectedBlackUser = new HUser();
                }

                return this._SelectedBlackUser;
            }

            set
            {
                this._SelectedBlackUser = value;
                this.RaisePropertyChanged("SelectedBlackUser");
            }
        }

        /// <summary>
        /// 获取或设置团名
        /// </summary>
        /// <value>The group name.</value>
        public string GroupName
        {
            get
            {
                return this._groupName;
            }

            set
            {
                this._groupName = value;
                this.RaisePropertyChanged("GroupName");
            }
        }

        /// <summary>
        /// 获取或设置 MaleObc
        /// </summary>
        /// <value>The male obc.</value>
        public ObservableCollection<TUMaleModel> MaleObc
        {
            get
            {
                if (this._maleObc == null)
                {
                    this._maleObc = new ObservableCollection<TUMaleModel>();
                }

                return this._maleObc;
            }

            set
            {
                this._maleObc = value;
                this.RaisePropertyChanged("MaleObc");
            }
        }

        /// <summary>
        /// 获取或设置 SelectTuMale
        /// </summary>
        /// <value>The select tu male.</value>
        public TUMaleModel SelectTuMale
        {
            get
            {
                return this._selectTuMale;
            }

            set
            {
                this._selectTuMale = value;
                this.RaisePropertyChanged("SelectTuMale");
            }
        }

        /// <summary>
        /// 客户单位
        /// </summary>
        public CheckInCustomer SelectedCustomer
        {
            get
            {
                // Never returns null. A reset customer comes back as a new empty CheckInCustomer,
                // whose null CustomerType sends GetCheckInStandard to the default member type.
                if (this._SelectedCustomer == null)
                {
                    this._SelectedCustomer = new CheckInCustomer();
                }

                return this._SelectedCustomer;
            }

            set
            {
                this._SelectedCustomer = value;
                this.RaisePropertyChanged("SelectedCustomer");
            }
        }

        /// <summary>
        /// 获取或设置客户来源
        /// </summary>
        /// <value>The guest source.</value>
        public string GuestSource
        {
            get
            {
                return this._GuestSource;
            }

            set
            {
                // Setting the source alone reprices nothing. ResetOrderRoom has to follow, as it
                // does in ResetBind.
                this._GuestSource = value;
                this.RaisePropertyChanged("GuestSource");
            }
        }

        /// <summary>
        /// 获取或设置 DayNum
        /// </summary>
        /// <value>The nud.</value>
        public int DayNum
        {
            get
            {
                return this._DayNum;
            }

            // Setting the day count does not move OutTime. Tag "1" of the departure command, or a
            // standard lookup, does that.
            set
            {
                this._DayNum = value;
                this.RaisePropertyChanged("DayNum");
            }
        }

        /// <summary>
        /// 获取或设置离开时间Linkage Time Component
        /// </summary>
        /// <value>The out time.</value>
        public DateTime? OutTime
        {
            get
            {
                return this._OutTime;
            }

            set
            {
                // Setting the departure does not change DayNum. Tag "2" of the departure command,
                // or a standard lookup, does that.
                this._OutTime = value;
                this.RaisePropertyChanged("OutTime");
            }
        }

        /// <summary>
        /// 获取或设置 CheckInType
        /// </summary>
        public int CheckInType
        {
            get
            {
                return this._CheckInType;
            }

            set
            {
                // Setting the type alone reloads no standards or prices. The CheckInTypeChang
                // command does both.
                this._CheckInType = value;
                this.RaisePropertyChanged("CheckInType");
            }
        }

        /// <summary>
        /// 获取或设置是否启用修改MainGuset及COmpany
        /// </summary>
        /// <value><c>true</c> if this instance is modify; otherwise, <c>false</c>.</value>
        public bool IsModify
        {
            get
            {
                return this._isModify;
            }

            set
            {
                this._isModify = value;
                this.RaisePropertyChanged("IsModify");
            }
        }

        /// <summary>
        /// 获取或设置 IsModifyLeft
        /// </summary>
        /// <value><c>true</c> if this instance is modify left; otherwise, <c>false</c>.</value>
        public bool IsModifyLeft
        {
            get
            {
                return this._isModifyLeft;
            }

            set
            {
                this._isModifyLeft = value;
                this.RaisePropertyChanged("IsModifyLeft");
            }
        }

        /// <summary>
        /// 获取或设置CheckInStandardList
        /// </summary>
        /// <value>The check in standard list.</value>
        public ObservableCollection<CheckInStandard> CheckInStandardList
        {
            get
            {
                // First filled with every hotel standard, code and name only. GetCheckInStandard
                // clears and replaces this content, so the full list only shows before the first
                // reload.
                if (this._CheckInStandardList == null)
                {
                    this._CheckInStandardList = new ObservableCollection<CheckInStandard>();
                    var standardList = GetStandardList();
                    foreach (var item in standardList)
                    {
                        var checkInStandard = new CheckInStandard();
                        checkInStandard.StandardCode = item._standard_code;
                        checkInStandard.StandardName = item._standard_name;
                        this._CheckInStandardList.Add(checkInStandard);
                    }
                }

                return this._CheckInStandardList;
            }

            set
            {
                this._CheckInStandardList = value;
                this.RaisePropertyChanged("CheckInStandardList");
            }
        }
        /// <summary>
        /// Same cache pattern as the cert types, keyed by RuzhubiaozhunStr and loading every hotel
        /// standard.
        /// </summary>
        private static ObservableCollection<THStandard> GetStandardList()
        {
             
            ObservableCollection<THStandard> result = null;

            try
            {

                if (!CacheHelper.IsContains(casheEnum.RuzhubiaozhunStr))

                {

                    result = Model.ServiceConnect.HotelConnect.SearchHStandard(new THStandard());
                    CacheHelper.Add(casheEnum.RuzhubiaozhunStr, result, 480);
                }

                else
                {
                    result = CacheHelper.Get<ObservableCollection<THStandard>>(casheEnum.RuzhubiaozhunStr);
                }

            }

            catch (Exception)
            {
                throw;
            }

            return result;
        }
        /// <summary>
        /// 获取或设置入住标准
        /// </summary>
        /// <value>The selected check in standard.</value>
        public CheckInStandard SelectedCheckInStandard
        {
            get
            {
                // Never returns null. A missing selection becomes a blank standard with a null
                // code, which DataCheck refuses.
                if (this._SelectedCheckInStandard == null)
                {
                    this._SelectedCheckInStandard = new CheckInStandard();
                }

                return this._SelectedCheckInStandard;
            }

            set
            {
                this._SelectedCheckInStandard = value;
                this.RaisePropertyChanged("SelectedCheckInStandard");
            }
        }

        /// <summary>
        /// 获取或设置CheckInChannel
        /// </summary>
        /// <value>The check in channel.</value>
        public string CheckInChannel
        {
            get
            {
                return this._CheckInChannel;
            }

            set
            {
                this._CheckInChannel = value;
                this.RaisePropertyChanged("CheckInChannel");
            }
        }

        /// <summary>
        /// 获取或设置 IsUseAliCreditIn
        /// </summary>
        public bool IsUseAliCreditIn
        {
            get
            {
                return this._IsUseAliCreditIn;
            }

            set
            {
                this._IsUseAliCreditIn = value;
                this.RaisePropertyChanged("IsUseAliCreditIn");
            }
        }

        /// <summary>
        /// 获取或设置IsPaytoOther
        /// </summary>
        /// <value><c>true</c> if this instance is payto other; otherwise, <c>false</c>.</value>
        public bool IsPaytoOther
        {
            get
            {
                return this._IsPaytoOther;
            }

            set
            {
                this._IsPaytoOther = value;
                this.RaisePropertyChanged("IsPaytoOther");
            }
        }

        /// <summary>
        /// 获取或设置 IsLocalCallFree
        /// </summary>
        /// <value><c>true</c> if this instance is local call free; otherwise, <c>false</c>.</value>
        public bool IsLocalCallFree
        {
            get
            {
                return this._IsLocalCallFree;
            }

            set
            {
                this._IsLocalCallFree = value;
                this.RaisePropertyChanged("IsLocalCallFree");
            }
        }

        /// <summary>
        /// 获取或设置 CallLevelList
        /// </summary>
        /// <value>The call level list.</value>
        public ObservableCollection<CellLevelModel> CallLevelList
        {
            get
            {
                if (this._CallLevelList == null)
                {
                    // Call level codes 0 to 3 with their labels. CtorCheckInList stores the
                    // selected code as a short in _call_level.
                    this._CallLevelList = new ObservableCollection<CellLevelModel>();
                    this._CallLevelList.Add(new CellLevelModel { CellCode = 0, CellName = Constants.THJBQN });
                    this._CallLevelList.Add(new CellLevelModel { CellCode = 1, CellName = Constants.THJBSN });
                    this._CallLevelList.Add(new CellLevelModel { CellCode = 2, CellName = Constants.THJBGN });
                    this._CallLevelList.Add(new CellLevelModel { CellCode = 3, CellName = Constants.THJBBD });
                }

                return this._CallLevelList;
            }

            set
            {
                this._CallLevelList = value;
                this.RaisePropertyChanged("CallLevelList");
            }
        }

        /// <summary>
        /// 获取或设置 SelectedCallLevel
        /// </summary>
        /// <value>The selected call level.</value>
        public CellLevelModel SelectedCallLevel
        {
            get
            {
                return this._SelectedCallLevel;
            }

            set
            {
                this._SelectedCallLevel = value;
                this.RaisePropertyChanged("SelectedCallLevel");
            }
        }

        /// <summary>
        /// 获取或设置 CheckInList
        /// </summary>
        /// <value>The check in list.</value>
        public ObservableCollection<CTUCheckIn> CheckInList
        {
            get
            {
                if (this._CheckInList == null)
                {
                    this._CheckInList = new ObservableCollection<CTUCheckIn>();
                }

                return this._CheckInList;
            }

            set
            {
                this._CheckInList = value;
                this.RaisePropertyChanged("CheckInList");
            }
        }

        /// <summary>
        /// 获取或设置选中的房间对象
        /// </summary>
        /// <value>The selected check in item.</value>
        public CTUCheckIn SelectedCheckInItem
        {
            get
            {
                return this._SelectedCheckInItem;
            }

            set
            {
                this._SelectedCheckInItem = value;
                this.RaisePropertyChanged("SelectedCheckInItem");
            }
        }

        /// <summary>
        /// 获取或设置选中的房间对象LIST
        /// </summary>
        /// <value>The selected check in item.</value>
        public ObservableCollection<CTUCheckIn> SelectCheckInLists
        {
            get
            {
                if (this._SelectCheckInLists == null)
                {
                    this._SelectCheckInLists = new ObservableCollection<CTUCheckIn>();
                }

                return this._SelectCheckInLists;
            }

            set
            {
                this._SelectCheckInLists = value;
                this.RaisePropertyChanged("SelectCheckInLists");
            }
        }

        /// <summary>
        /// 获取或设置SelectRoomIsEnable
        /// </summary>
        /// <value><c>true</c> if [select room is enable]; otherwise, <c>false</c>.</value>
        public bool SelectRoomIsEnable
        {
            get
            {
                return this._selectRoomIsEnable;
            }

            set
            {
                this._selectRoomIsEnable = value;
                this.RaisePropertyChanged("SelectRoomIsEnable");
            }
        }
        /// <summary>
        /// 同行人
        /// </summary>
        public ObservableCollection<TUTogether> TuTogetherItem
        {
            get
            {
                // Created on first read, so the property never returns null.
                return this._tuTogetherItem ?? (this._tuTogetherItem = new ObservableCollection<TUTogether>());
            }

            set
            {
                this._tuTogetherItem = value;
                this.RaisePropertyChanged("TuTogetherItem");
            }
        }

        /// <summary>
        /// 获取或设置Reserve
        /// </summary>
        public TUReserve ReserveModel
        {
            get
            {
                return this._ReserveModel;
            }

            set
            {
                this._ReserveModel = value;
                this.RaisePropertyChanged("ReserveModel");
            }
        }

        /// <summary>
        /// 获取或设置ReserveRoomListModel
        /// </summary>
        public ObservableCollection<TUReserveRoom> ReserveRoomListModel
        {
            get
            {
                return this._ReserveRoomListModel;
            }

            set
            {
                this._ReserveRoomListModel = value;
                this.RaisePropertyChanged("ReserveRoomListModel");
            }
        }

        #region 自动匹配宾客
        public ObservableCollection<TUGuest> TuGuestCollection
        {
            // Created on first read, so bindings always get a collection.
            get { return _tuGuestCollection ?? (_tuGuestCollection = new ObservableCollection<TUGuest>()); }
            set
            {
                _tuGuestCollection = value;
                RaisePropertyChanged("TuGuestCollection");
            }
        }

        public bool IsOpenVm
        {
            get { return _isOpenVm; }
            set
            {
                _isOpenVm = value;
                RaisePropertyChanged("IsOpenVm");
            }
        }
        #endregion

        #region LeftProperty
        /// <summary>
        /// 获取或设置客户类型集合.
        /// </summary>
        public ObservableCollection<CustomerType> CustomerType
        {
            get
            {
                if (this._customerTypeObc == null)
                {
                    // Built on first read. It also selects the KYSK entry by setting the field
                    // directly, without a change notification.
                    this._customerTypeObc = new ObservableCollection<CustomerType>();
                    this._customerTypeObc.Add(new Model.UserModels.CustomerType() { CustType = "4", CustName = Constants.KYSK }); //老版本使用4散客
                    this._customerTypeObc.Add(new Model.UserModels.CustomerType() { CustType = "1", CustName = Constants.KYHY });
                    this._customerTypeObc.Add(new Model.UserModels.CustomerType() { CustType = "2", CustName = Constants.KYDW });
                    this._customerTypeObc.Add(new Model.UserModels.CustomerType() { CustType = "3", CustName = Constants.KYZJ });
                    _selecCustomerType = _customerTypeObc[0];
                }

                return this._customerTypeObc;
            }

            set
            {
                this._customerTypeObc = value;
                this.RaisePropertyChanged("CustomerType");
            }
        }

        /// <summary>
        /// 获取或设置客户类型
        /// </summary>
        public CustomerType SelectCustomerType
        {
            get
            {
                return this._selecCustomerType;
            }

            set
            {
                this._selecCustomerType = value;
                this.RaisePropertyChanged("SelectCustomerType");
            }
        }

        /// <summary>
        /// 获取或设置房价计算方式集合.
        /// </summary>
        public ObservableCollection<string> HousePlanObc
        {
            get
            {
                if (this._housePlanObc == null)
                {
                    // Only the standard plan and the manual plan are offered. Other plan labels
                    // are set by code, not picked from this list.
                    this._housePlanObc = new ObservableCollection<string>();
                    this._housePlanObc.Add(Constants.FJFASK);
                    this._housePlanObc.Add(Constants.FJFASGFJ);
                }

                return this._housePlanObc;
            }

            set
            {
                this._housePlanObc = value;
                this.RaisePropertyChanged("HousePlanObc");
            }
        }

        /// <summary>
        /// 客户类型
        /// </summary>
        public ObservableCollection<string> MarketType
        {
            get
            {
                if (this._marketType == null)
                {
                    // Built on first read. The first entry is selected by setting the field
                    // directly, without a change notification.
                    this._marketType = new ObservableCollection<string>();
                    this._marketType.Add(Constants.SK);
                    this._marketType.Add(Constants.BRSK);
                    this._marketType.Add(Constants.DW);
                    this._marketType.Add(Constants.HY);
                    this._marketType.Add(Constants.RZSCFL3);
                    _selectMarketType = _marketType[0];
                }

                return this._marketType;
            }

            set
            {
                this._marketType = value;
                this.RaisePropertyChanged("MarketType");
            }
        }

        /// <summary>
        /// Gets or sets the select market type.
        /// </summary>
        public string SelectMarketType
        {
            get
            {
                return this._selectMarketType;
            }

            set
            {
                this._selectMarketType = value;
                this.RaisePropertyChanged("SelectMarketType");
            }
        }

        /// <summary>
        /// 获取或设置入住标准集合.
        /// </summary>
        public ObservableCollection<CheckInStandard> CheckInStandardObc
        {
            get
            {
                return this._checkInStandardObc ?? (this._checkInStandardObc = new ObservableCollection<CheckInStandard>());
            }

            set
            {
                this._checkInStandardObc = value;
                this.RaisePropertyChanged("CheckInStandardObc");
            }
        }

        /// <summary>
        /// Gets or sets the check in room model obc.
        /// </summary>
        public ObservableCollection<CheckInRoomModel> CheckInRoomModelObc
        {
            get
            {
                return this._checkInRoomModelObc ?? (this._checkInRoomModelObc = new ObservableCollection<CheckInRoomModel>());
            }

            set
            {
                this._checkInRoomModelObc = value;
                this.RaisePropertyChanged("CheckInRoomModelObc");
            }
        }

        /// <summary>
        /// Gets or sets the tu order.
        /// </summary>
        public TUOrder TuOrder
        {
            get
            {
                // Created on first read with _account_to, _need_breakfast and _free_talk set to 1.
                return this._tuOrder ?? (this._tuOrder = new TUOrder
                {
                    _account_to = 1,
                    _need_breakfast = 1,
                    _free_talk = 1
                });
            }

            set
            {
                this._tuOrder = value;
                this.RaisePropertyChanged("TuOrder");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [price is enable].
        /// </summary>
        public bool PriceIsEnable
        {
            get
            {
                return this._priceIsEnable;
            }

            set
            {
                this._priceIsEnable = value;
                this.RaisePropertyChanged("PriceIsEnable");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is stardand.
        /// </summary>
        public bool IsStardand
        {
            get
            {
                return this._isStardand;
            }

            set
            {
                this._isStardand = value;
                this.RaisePropertyChanged("IsStardand");
            }
        }

        /// <summary>
        /// 主客
        /// </summary>
        public Visibility CheckInVisibility
        {
            get
            {
                return this._isCheckInVisibility;
            }

            set
            {
                this._isCheckInVisibility = value;
                this.RaisePropertyChanged("CheckInVisibility");
            }
        }

        public Visibility SelectRoomVisibility
        {
            get
            {
                return this._SelectRoomVisibility;
            }

            set
            {
                this._SelectRoomVisibility = value;
                this.RaisePropertyChanged("SelectRoomVisibility");
            }
        }

        /// <summary>
        /// 用于计时器
        /// </summary>
        public DateTime TimeStart
        {
            // Starts at the time the view model was created.
            get
            {
                return timestart;
            }

            set
            {
                timestart = value;
                this.RaisePropertyChanged("TimeStart");
            }
        }
        #endregion

        /// <summary>委托函数1</summary>
        public delegate void DeleFunc();
        #endregion
    }
}
