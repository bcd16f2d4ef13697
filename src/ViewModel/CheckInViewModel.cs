/*
 * Runs a hotel check-in form. The constructor starts a background lookup of an authorization flag,
 * runs Init when the type is "1", and for a non-empty room code looks up the room and pre-fills
 * the guest from the police file share. Init and BookingInit both call CommmonInit to pick default
 * sex, certificate, price plan and level, and to load the operator list off the UI thread, then
 * build the room rows in CheckInRoomModelObc. When an ID reader type is configured, a 3-second
 * timer polls the card reader on a thread-pool thread and sends each read either to the selected
 * room row, if a grid has focus, or to MainGuest, passing UI work through the dispatcher.
 * StopTimerBeforeClosed and StartTimer stop and rebuild that timer.
 */
using Common.InterfaceFile.ID;
using Common.ViewModelBase;
using log4net;
using Model;
using Model.UserModels;
using Model.UserService;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Common.Command;
using System.Windows.Controls;
using Common;
using CheckIn.View;
using Model.ServiceConnect;
using Common.Event;
namespace CheckIn.ViewModel
{
    /// <summary>
    /// 入住登记ViewModel
    /// </summary>
    public partial class CheckInViewModel : BaseViewModel
    {
        #region 定义相关属性

        /// <summary>
        /// Created and hooked to OnTimedEvent in CommmonInit, but that method neither sets its
        /// interval nor starts it.
        /// </summary>
        System.Timers.Timer keypressTimer;

        /// <summary>
        /// Polls the card reader every 3 seconds; GenerateTimer builds it only when dllName is not
        /// blank, StopTimerBeforeClosed disposes it and StartTimer rebuilds it.
        /// </summary>
        System.Timers.Timer idReaderTimer;

        public bool InsertText;

        public int DelayTime;

        /// <summary>
        /// Holds the last guest read from the card, or the stored guest record that matched it;
        /// idTimer_Elapsed writes and reads it on the timer's thread-pool thread.
        /// </summary>
        public TUGuest tempGuest;

        /// <summary>
        /// 入住类型
        /// </summary>
        private string _checkInType;
        /// <summary>
        /// 信用预约备注
        /// </summary>
        private string _creditRemark;

        /// <summary>
        /// A background thread, so it does not keep the process alive, and it may still be running
        /// while the rest of the form is set up.
        /// </summary>
        private Thread configThread;
        /// <summary>
        /// Cache for GetCurRoom; null until a lookup succeeds or when the last lookup found no
        /// room.
        /// </summary>
        private Model.RoomService.TRRoom curRoom;
        /// <summary>
        /// Starts as "0" and is overwritten from configThread; a read before that thread finishes,
        /// or after it failed, sees "0".
        /// </summary>
        private string flag = "0";
        /// <summary>
        /// Read once per instance from local settings; a null or whitespace value means Init and
        /// BookingInit create no card polling timer.
        /// </summary>
        string dllName = LocalConfigProperties.GetLocalSettingIdReaderType();
        string lockIsActived = LocalConfigProperties.GetLocalSettingLockerIsActived();

        /// <summary>
        /// 按日改价
        /// </summary>

        private bool _isEditDay = false;
        private RelayCommand _checkInCommand;
        private bool _priceIsEnable;
        private string _selectHousePlan;
        private ObservableCollection<string> _housePlanObc;
        private CheckInStandard _selectCheckInStandard;
        private ObservableCollection<CheckInStandard> _checkInStandardObc;
        private TUOrder _tuOrder;
        private ObservableCollection<CustomerType> _customerTypeObc;
        private CustomerType _selecCustomerType;
        private CheckInCustomer _selectCustomer;
        private TUGuest _mainGuest;
        private ObservableCollection<TUGuest> _tuGuestCollection;
        private List<CertModel> _certModelList;
        private CertModel _certModel;
        private List<SexModel> _sexList;
        private SexModel _sexModel;
        private ObservableCollection<Model.HUser> _thUserList;
        private Model.HUser _thUserModel;
        /// <summary>
        /// 是否开启多房入住
        /// </summary>
        private bool _isOpenVm = false;
        /// <summary>
        /// 优惠标准
        /// </summary>
        private bool _preferentialStandard = false;
        /// <summary>
        /// 钟点房标准
        /// </summary>
        private bool _hourStandard = false;
        private CellLevelModel _selectCellLevel;
        private ObservableCollection<CellLevelModel> _cellLevelObc;
        private ObservableCollection<CheckInRoomModel> _checkInRoomModelObc;
        private CheckInRoomModel _selectCheckInRoomModel;
        private ObservableCollection<string> _marketType;
        private string _selectMarketType;
        private ObservableCollection<Model.UserService.TUMaleModel> _maleModelObc;
        /// <summary>
        /// 选择的主账户
        /// </summary>
        private Model.UserService.TUMaleModel _selectTuMaleModel;
        /// <summary>
        /// 是否选择临时账户
        /// </summary>
        private bool _isSelectTemBtn = false;
        /// <summary>
        /// 团体
        /// </summary>
        private TUTeam _tuTeamModel;
        private ObservableCollection<Model.HotelService.THSettlement> _selectSysTypeObc;
        private bool _isTeam = false;
        private bool _isStardand = false;
        private BitmapImage idImage;
        /// <summary>
        /// 是否是信用预约入住
        /// </summary>
        private bool _isCreditCheckIn = false;
        private string error;
        private bool _isEnabled = true;
        private bool _selectRoomIsEnable = true;
        private bool _normalStandard = true;
        private List<string> ValidatedProperties = new List<string>() { "_name", "_cert_no", "StandardName" };

        /// <summary>
        /// Room the form was opened for; the constructor treats only the empty string as having no
        /// room.
        /// </summary>
        public string RoomCode { get; set; }


        #endregion

        #region 属性

        private bool _isCreditEnabled = true;

        #endregion

        #region 构造函数
        EventHandler closeWindowHandler;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="roomCode"></param>
        /// <param name="type"></param>
        public CheckInViewModel(string roomCode, string type)
        {
            // Both fields are set before Init runs, because Init reads RoomCode.
            RoomCode = roomCode;
            _checkInType = type;
            // The remote authorization query runs alongside the rest of construction; nothing in
            // this class waits for the thread to finish.
            configThread = new Thread(GetAuthorizedConfig);
            configThread.IsBackground = true;
            configThread.Priority = ThreadPriority.Highest;
            configThread.Start();
            // Only type "1" builds defaults and rows here; any other type leaves
            // CheckInRoomModelObc as it is.
            if (type == "1")//预订入住
            {
                this.Init();
            }

            // Only an empty string skips this block. A room code that matches no room skips the
            // police lookup.
            if (roomCode != "")//空房入住
            {
                // After Init has run for the same code, curRoom is already cached, so no second
                // room query is made.
                GetCurRoom(RoomCode);
                if (curRoom != null)
                {
                    string roomno = curRoom._room_no;
                    // Row 0 exists only when Init created it, so for other types the police data
                    // reaches MainGuest alone.
                    GetGuestInofobyPolice(roomno, 0);
                }
            }
        }
        /// <summary>
        /// 查询当前房缓存并赋值公共对象
        /// </summary>
        /// <param name="roomCode"></param>
        private void GetCurRoom(string roomCode)
        {
            // A window opened without a room prices by its first room row.
            if (string.IsNullOrEmpty(roomCode) && CheckInRoomModelObc.Any())
            {
                roomCode = CheckInRoomModelObc[0].RoomCode;
            }
            // Queries only when nothing is cached or the code changed; two calls with the same
            // code hit the room service once, as long as the first call found a room.
            if (curRoom == null || curRoom._room_code != roomCode)
            {
                Model.RoomService.TRRoom tquery = new Model.RoomService.TRRoom();
                tquery._room_code = roomCode;
                Model.RoomService.TRRoom[] arrRoom = Model.ServiceConnect.RoomConnect.SearchRRoom(tquery);
                // FirstOrDefault leaves curRoom null when no room matches, and callers check for
                // that before using it.
                curRoom = arrRoom.FirstOrDefault();
            }
        }
        /// <summary>
        /// 通过公安系统获取用户信息
        /// </summary>
        /// <param name="roomno"></param>
        private void GetGuestInofobyPolice(string roomno, int rowIndex)
        {
            // Any failure ends in the catch below: a service error, a null reply, fewer than seven
            // fields, or a sex or birthday that does not parse. Fields assigned before the failure
            // stay assigned.
            try
            {
                String guestStr = ReadPoliceFileShare.GetGuestByRoomId(roomno);
                // An empty reply leaves both MainGuest and the row unchanged.
                if (guestStr != "")
                {
                    // Fields are read by position: 0 name, 1 sex, 3 certificate number, 4
                    // birthday, 5 address, 6 regions. Field 2 is not read, and the certificate
                    // type is set to "0".
                    string[] guestInfoAarry = guestStr.Split(',');
                    // MainGuest is filled only while its name is still null, so a name already
                    // entered or read from a card is kept.
                    if (MainGuest._name == null)
                    {
                        MainGuest._name = guestInfoAarry[0].ToString();
                        MainGuest._sex = Convert.ToInt16(guestInfoAarry[1].ToString());
                        MainGuest._cert_type = "0";
                        MainGuest._cert_no = guestInfoAarry[3].ToString();
                        MainGuest._birthday = Convert.ToDateTime(guestInfoAarry[4].ToString());
                        MainGuest._address = guestInfoAarry[5].ToString();
                        MainGuest._regions = guestInfoAarry[6].ToString();
                        // Sex 2 selects the second SexList entry and any other value the first,
                        // the same rule CommmonInit uses.
                        SexModel = MainGuest._sex == 2 ? SexList[1] : SexList[0];
                    }
                    //可连住处理
                    // A reservation's rows are made later (BookingInit), so without the given row only
                    // MainGuest is filled.
                    if (rowIndex < CheckInRoomModelObc.Count)
                    {
                        // The row's guest is filled even when MainGuest was left alone, so the row
                        // and MainGuest can hold different people.
                        CheckInRoomModelObc[rowIndex].BottomTuGuest._name = guestInfoAarry[0].ToString();
                        CheckInRoomModelObc[rowIndex].BottomTuGuest._sex = Convert.ToInt16(guestInfoAarry[1].ToString());
                        CheckInRoomModelObc[rowIndex].BottomTuGuest._cert_type = "0";
                        CheckInRoomModelObc[rowIndex].BottomTuGuest._cert_no = guestInfoAarry[3].ToString();
                        CheckInRoomModelObc[rowIndex].BottomTuGuest._birthday = Convert.ToDateTime(guestInfoAarry[4].ToString());
                        CheckInRoomModelObc[rowIndex].BottomTuGuest._address = guestInfoAarry[5].ToString();
                        CheckInRoomModelObc[rowIndex].BottomTuGuest._regions = guestInfoAarry[6].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is neither logged nor rethrown, so construction goes on with
                // whatever was filled.
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "公安系统异常！" +
                    "若无法恢复，可先【关闭此功能】" });
            }
        }
        /// <summary>
        /// 查询授权信息
        /// </summary>
        private void GetAuthorizedConfig()
        {
            try
            {
                // Runs on configThread, not the UI thread.
                var setting = Common.User.GetHotel();
                string hotelCode = setting._qlyhotelcode;
                flag = UserConnect.CheckAliOfflineRegistration(hotelCode);
            }
            catch (Exception ex)
            {
                // Only the message is logged, and flag keeps its previous value.
                ILog logger = LogManager.GetLogger(typeof(CheckInViewModel));
                logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// 公共的构造方法
        /// </summary>
        public void CommmonInit()
        {
            // The handlers attach to the MainGuest and TuOrder objects held at this moment; an
            // object that replaces either one later is not subscribed by this method.
            MainGuest.PropertyChanged += MainGuest_PropertyChanged;
            TuOrder.PropertyChanged += TuOrder_PropertyChanged;
            //性别
            if (MainGuest._sex == null)
            {
                SexModel = SexList[0];
            }
            else
            {
                // Sex mapping: null or 1 selects the first SexList entry, 2 the second, and any
                // other value the first.
                if (MainGuest._sex == 1 && MainGuest._sex != null)
                {
                    SexModel = SexList[0];
                }
                else if (MainGuest._sex == 2 && MainGuest._sex != null)
                {
                    SexModel = SexList[1];
                }
                else
                {
                    SexModel = SexList[0];
                }
            }

            //证件类型
            if (string.IsNullOrWhiteSpace(MainGuest._cert_type))
            {
                CertModel = CertModelList[0];
            }
            else
            {
                // The certificate type is used as an index into CertModelList. With three entries,
                // "2" selects index 2, while "7" or a non-number such as "ID" falls back to index
                // 0.
                int certTypeIndex = 0;
                if (int.TryParse(MainGuest._cert_type, out certTypeIndex))
                {
                    if (certTypeIndex >= CertModelList.Count)
                    {
                        CertModel = CertModelList[0];
                    }
                    else
                    {
                        CertModel = CertModelList[Convert.ToInt16(MainGuest._cert_type)];
                    }
                }
                else
                {
                    CertModel = CertModelList[0];
                }

            }
            //价格策略
            if (HousePlanObc.Count > 0)
            {
                // The first plan is the default; BookingInit may later replace both the list and
                // this selection.
                SelectHousePlan = HousePlanObc[0];
            }
            //级别
            if (CellLevelObc.Any()) SelectCellLevel = CellLevelObc[0];
            //操作人
            //BackgroundWorker用于获取操作用户列表
            BackgroundWorker worker = new BackgroundWorker();
            // The operator list loads on a worker thread so the form does not wait for it, and
            // ThUserList is assigned when the query returns.
            worker.DoWork += OnBackgroundWorkerDoWork;
            worker.RunWorkerCompleted += OnBackgroundWorkerRunWorkerCompleted;
            worker.RunWorkerAsync();
            // The current user is selected at once, before the operator list arrives.
            ThUserModel = Common.User.GetUser();




            // Created here rather than in the constructor, so it exists only once Init or
            // BookingInit has run.
            keypressTimer = new System.Timers.Timer();
            keypressTimer.Elapsed += OnTimedEvent;
        }

        private void OnBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Removing both handlers after the work completes drops the worker's references to
            // this view model's methods.
            BackgroundWorker worker = sender as BackgroundWorker;
            worker.DoWork -= OnBackgroundWorkerDoWork;
            worker.RunWorkerCompleted -= OnBackgroundWorkerRunWorkerCompleted;
        }

        private void OnBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker's thread, with an empty THUser object passed as the query.
            ThUserList = WareHouseConnect.QueryHUser(new Model.HotelService.THUser());
        }

        /// <summary>
        /// 初始化-入住登记
        /// </summary>
        private void Init()
        {
            // CommmonInit runs first, so SelectHousePlan and the sex and certificate defaults are
            // set before the row below copies SelectHousePlan.
            CommmonInit();

            if (TuOrder._days == null)//初始化入住天数
            {
                // Defaults to one day when no day count is set.
                TuOrder._days = 1;
            }

            //初始化标准和离店时间
            if (TuOrder._due_check_out_time == null)
            {
                // GetSkStandard is called only when no due check-out time has been set yet.
                GetSkStandard();
            }
            //房价标准集合
            CheckInRoomModelObc.Clear();


            // With a room code the form gets exactly one checked row; without one the list stays
            // empty.
            if (!string.IsNullOrEmpty(RoomCode))
            {
                CheckInRoomModelObc.Add(new CheckInRoomModel());
                CheckInRoomModelObc[0].IsCheck = true;
                GetCurRoom(RoomCode);
                // The room type is copied to the order only when the room was found.
                if (curRoom != null) TuOrder._room_type_code = curRoom._room_type_code;
                CheckInRoomModelObc[0].BottomTuGuest = new TUGuest();
                // The row holds the TuOrder object itself, not a copy, so edits through the row
                // show up in TuOrder and the other way round. BookingInit instead gives each row
                // its own TUOrder.
                CheckInRoomModelObc[0].BottomTuOrder = TuOrder;
                // The row shares the standard and plan collections with the view model, so later
                // changes to those collections show up in the row.
                CheckInRoomModelObc[0].BottomCheckInStandardObc = CheckInStandardObc;
                if (CheckInRoomModelObc.Any()) CheckInRoomModelObc[0].BottomSelectCheckInStandard = SelectCheckInStandard;
                CheckInRoomModelObc[0].BottomHousePlanObc = HousePlanObc;
                CheckInRoomModelObc[0].BottomSelectHousePlan = SelectHousePlan;
            }
            if (!string.IsNullOrWhiteSpace(dllName))
            {
                // Card polling starts only when a reader type is configured.
                GenerateTimer();
            }
        }

        /// <summary>
        /// 预订初始化
        /// </summary>
        public void BookingInit()
        {
            //房号不允许修改,如果修改房号需要发送线路消息
            SelectRoomIsEnable = false;
            // Reads from BookingPar.DestineManagementBusModel, which must already be filled; a
            // null reservation throws here.
            MainGuest._name = BookingPar.DestineManagementBusModel._Reserve._name;
            MainGuest._mobile = BookingPar.DestineManagementBusModel._Reserve._mobile;
            MainGuest._cert_no = BookingPar.DestineManagementBusModel._Reserve._cred_no;
            TuOrder._days = BookingPar.DestineManagementBusModel._Reserve._daynum;
            //如果是信用预约单，则是信用预约入住，不允许手动切换
            if (BookingPar.DestineManagementBusModel._Reserve._order_type == "6")
            {
                // Order type "6" forces credit check-in and locks both the credit toggle and room
                // selection.
                IsCreditCheckIn = true;
                IsCreditEnabled = false;
                SelectRoomIsEnable = false;
            }
            // The due check-out date comes from server time plus the day count, and the time of
            // day comes from the first standard's OutTime. For example, _days 2 and OutTime 12:00
            // give noon two days after the server's current date; a null OutTime gives 00:00. The
            // date is formatted with ToShortDateString and parsed back with DateTime.Parse, both
            // using the current culture.
            if (BookingPar.DestineManagementBusModel.CheckInStandardObc != null && BookingPar.DestineManagementBusModel.CheckInStandardObc.Count > 0)
            {
                string day = Model.ServiceConnect.HotelConnect.GetDateTime().AddDays(TuOrder._days.GetValueOrDefault()).ToShortDateString();
                string hour = BookingPar.DestineManagementBusModel.CheckInStandardObc[0].OutTime.GetValueOrDefault().ToString("HH:mm");
                TuOrder._due_check_out_time = DateTime.Parse(day + " " + hour);
            }
            // CommmonInit runs before the customer blocks below, which may replace the plan list
            // and the selection it sets.
            CommmonInit();


            //会员
            if (!string.IsNullOrWhiteSpace(BookingPar.DestineManagementBusModel._Reserve._menber_no))
            {
                // The reservation's member account number is looked up, and only the first match
                // is used.
                ObservableCollection<MemberClient> memberList = UserConnect.QueryUMember(new TUMember() { _acc_no = BookingPar.DestineManagementBusModel._Reserve._menber_no });
                ObservableCollection<TUMemberType> memberTypeList = UserConnect.SearchUMemberType(new TUMemberType());
                if (memberList.Any())
                {
                    // The member type's name is found by matching its type code; if none matches,
                    // the label is the card number alone.
                    List<TUMemberType> memberModelList = memberTypeList.Where(x => x._type_code == memberList[0]._member_type).ToList();
                    var memberName = string.Empty;
                    if (memberModelList.Any())
                    {
                        // For example, type name "Gold" and card "8001" give "(Gold8001)", which
                        // is appended after the member's name and a slash.
                        memberName = "(" + memberModelList[0]._type_name + memberList[0]._card_no + ")";
                    }
                    else
                    {
                        memberName = "(" + memberList[0]._card_no + ")";
                    }
                    CheckInCustomer clientModel = new CheckInCustomer
                    {
                        CustomerType = "1",
                        MemberType = memberList[0]._member_type,
                        CustomerCode = memberList[0]._acc_no,
                        CustormerName = memberList[0]._name + "/" + memberName,
                        CustormerOther = memberList[0]._card_no
                    };
                    // Fixed positions: CustomerType[1] and MarketType[3] are the entries chosen
                    // for a member.
                    SelectCustomer = clientModel;
                    SelectCustomerType = CustomerType[1];
                    SelectMarketType = MarketType[3];
                    // The plan list is replaced with the member plan followed by FJFASGFJ, so
                    // FJFASGFJ sits at index 1, the index chosen below for hand-priced rooms.
                    HousePlanObc.Clear();
                    HousePlanObc.Add(Common.Constants.FJFAHY);
                    HousePlanObc.Add(Common.Constants.FJFASGFJ);
                    SelectHousePlan = HousePlanObc[0];
                }
            }
            //协议单位
            if (!string.Empty.Equals(BookingPar.DestineManagementBusModel._Reserve._unit_acc_no) && BookingPar.DestineManagementBusModel._Reserve._unit_acc_no != null)
            {
                // Member, unit and agent are checked in that order. Each one found overwrites
                // SelectCustomer, both type selections and the plan list, so the last one present
                // wins.
                ObservableCollection<TUProtocolUnit> TUProtocolUnit = UserConnect.SearchUProtocolUnit(new TUProtocolUnit() { _archives_no = BookingPar.DestineManagementBusModel._Reserve._unit_acc_no });

                if (TUProtocolUnit.Any())
                {
                    CheckInCustomer clientModel = new CheckInCustomer
                    {
                        CustomerType = "2",
                        CustomerCode = TUProtocolUnit[0]._archives_no,
                        CustormerName = TUProtocolUnit[0]._name,
                        StandardCode = TUProtocolUnit[0]._standard,
                    };
                    // A unit uses CustomerType[2] and MarketType[2], and carries its standard code
                    // into the customer.
                    SelectCustomer = clientModel;
                    SelectCustomerType = CustomerType[2];
                    SelectMarketType = MarketType[2];
                    HousePlanObc.Clear();
                    HousePlanObc.Add(Common.Constants.FJFADW);
                    HousePlanObc.Add(Common.Constants.FJFASGFJ);
                    SelectHousePlan = HousePlanObc[0];
                }
            }
            //中介
            if (!string.Empty.Equals(BookingPar.DestineManagementBusModel._Reserve._medi_code) && BookingPar.DestineManagementBusModel._Reserve._medi_code != null)
            {
                // An agent uses CustomerType[3] and MarketType[4], with the agent plan first and
                // FJFASGFJ second.
                ObservableCollection<TUMedi> TUMediation = UserConnect.SearchUMedi(new TUMedi() { _medi_code = BookingPar.DestineManagementBusModel._Reserve._medi_code });

                if (TUMediation.Any())
                {
                    CheckInCustomer clientModel = new CheckInCustomer
                    {
                        CustomerType = "3",
                        CustomerCode = TUMediation[0]._medi_code,
                        CustormerName = TUMediation[0]._medi_name,
                        StandardCode = TUMediation[0]._standard,
                    };
                    SelectCustomer = clientModel;
                    SelectCustomerType = CustomerType[3];
                    SelectMarketType = MarketType[4];
                    HousePlanObc.Clear();
                    HousePlanObc.Add(Common.Constants.FJFAZJ);
                    HousePlanObc.Add(Common.Constants.FJFASGFJ);
                    SelectHousePlan = HousePlanObc[0];
                }
            }
            // Standards and the selected standard are taken from the booking model, replacing
            // whatever CommmonInit left.
            CheckInStandardObc = BookingPar.DestineManagementBusModel.CheckInStandardObc;
            SelectCheckInStandard = BookingPar.DestineManagementBusModel._SelectStandard;

            // Rows are rebuilt from the reservation, so any rows added before are dropped.
            CheckInRoomModelObc.Clear();
            // Standard type "2" sets the hourly flag, "3" the preferential flag, and any other
            // value the normal flag. Only one flag is set here; the others are not cleared.
            if (BookingPar.DestineManagementBusModel._Reserve._standard_type == "2")
            {
                HourStandard = true;
            }
            else if (BookingPar.DestineManagementBusModel._Reserve._standard_type == "3")
            {
                PreferentialStandard = true;
            }
            else
            {
                NormalStandard = true;
            }

            foreach (ResserveRoomModel r in BookingPar.DestineManagementBusModel._ReserveRoomList)
            {
                CheckInRoomModel checkInRoomModel = new CheckInRoomModel();
                // Only reserved rooms that have a room number and state "0" become rows; all
                // others are skipped.
                if (!string.IsNullOrEmpty(r._RoomNumber) && r._ReserveRoom._state == "0")
                {
                    checkInRoomModel.RoomNo = r._RoomNumber;
                    checkInRoomModel.RoomCode = r._ReserveRoom._room_code;
                    checkInRoomModel.RoomType = r._RoomTypeTitle;
                    checkInRoomModel.RoomTypeCode = r._ReserveRoom._roomtype_code;
                    checkInRoomModel.BottomTuGuest = new TUGuest();
                    // Each row gets its own order that carries the room type, unlike Init, which
                    // shares TuOrder.
                    checkInRoomModel.BottomTuOrder = new TUOrder() { _room_type_code = r._ReserveRoom._roomtype_code };
                    // TuOrder._price is overwritten for each included room, so after the loop it
                    // holds the last included room's price.
                    TuOrder._price = r._ReserveRoom._price;
                    if (r._ReserveRoom._is_handprice == 1)
                    {
                        // A hand-priced room selects the second plan; this indexes position 1 of
                        // HousePlanObc, so the list needs at least two entries.
                        SelectHousePlan = HousePlanObc[1];
                    }
                    checkInRoomModel.Status = r._ReserveRoom._state;

                    checkInRoomModel.BottomHousePlanObc = HousePlanObc;
                    checkInRoomModel.BottomSelectHousePlan = SelectHousePlan;
                    // Price, due time and days are copied from TuOrder into the row's own order as
                    // values taken when the row is built.
                    checkInRoomModel.BottomTuOrder._price = TuOrder._price;
                    checkInRoomModel.BottomTuOrder._due_check_out_time = TuOrder._due_check_out_time;
                    checkInRoomModel.BottomTuOrder._days = TuOrder._days;
                    checkInRoomModel.BottomCheckInStandardObc = CheckInStandardObc;
                    checkInRoomModel.BottomSelectCheckInStandard = SelectCheckInStandard;
                    checkInRoomModel.IsCheck = true;
                    CheckInRoomModelObc.Add(checkInRoomModel);
                }
            }
            // Card polling starts only when a reader type is configured, as in Init.
            if (!string.IsNullOrWhiteSpace(dllName))
            {
                GenerateTimer();
            }
        }

        private void GenerateTimer()
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so idTimer_Elapsed
            // passes UI work through the dispatcher; AutoReset defaults to true, so the event
            // repeats every 3000 ms.
            idReaderTimer = new System.Timers.Timer();

            idReaderTimer.Interval = 3000;//3秒读取一次

            idReaderTimer.Elapsed += idTimer_Elapsed;

            idReaderTimer.Start();
        }

        /// <summary>
        /// 定时读取身份证
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void idTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                string result = null;
                // The reader file is checked on every tick.
                var bExists = IdInterface.FileExists();
                if (!bExists)
                {
                    // Showing the message and stopping the timer both happen on the UI thread, so
                    // a missing file stops polling after this tick.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                   {
                       CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = Constants.IDFileNotExists });

                       this.StopTimerBeforeClosed();

                   }));
                }
                else
                {
                    // The ref result is not examined here; the returned guest is used directly.
                    tempGuest = IdInterface.ReadCard(ref result);
                    // A null certificate number skips the stored-guest and member lookups.
                    if (tempGuest._cert_no != null)
                    {
                        // This assignment is replaced at once by the next line. There, sex 0
                        // selects the second SexList entry and null or any other value the first;
                        // the police and CommmonInit paths use 2 for the second entry instead.
                        SexModel = new SexModel() { Id = tempGuest._sex == null ? 1 : (int)tempGuest._sex };
                        SexModel = tempGuest._sex != null ? (tempGuest._sex == 0 && tempGuest._sex != null ? SexList[1] : SexList[0]) : SexList[0];
                        // A stored guest must match both certificate number and name.
                        ObservableCollection<TUGuest> guestInfo = UserConnect.SearchUGuest(new TUGuest() { _cert_no = tempGuest._cert_no, _name = tempGuest._name });
                        if (guestInfo.Count != 0)
                        {
                            TUGuest guest = guestInfo.First();
                            //表中存储的照片缺失，取本次读取的临时对象存储的照片
                            if (guest != null)
                            {
                                // The card's photo is kept on the stored record, which then
                                // becomes tempGuest for the rest of this tick.
                                guest._photo = tempGuest._photo;
                                tempGuest = guest;
                                //表中有客户数据  表中没有客户数据 是为首次进行读卡，数据信息为空，无法得知

                                //根据客户档案查询 市场来源和客源类型
                                ObservableCollection<MemberClient> mInfo = UserConnect.QueryUMember(new TUMember() { _archives_no = tempGuest._archives_no });
                                if (mInfo.Count > 0)
                                {
                                    // Market and customer types change for any member found, but
                                    // SelectCustomer changes only for member state 2 or 3.
                                    SelectMarketType = MarketType[3];
                                    SelectCustomerType = CustomerType[1];
                                    CheckInCustomer clientModel = new CheckInCustomer();
                                    if (mInfo.First()._member_state == 2 || mInfo.First()._member_state == 3)
                                    {
                                        clientModel.CustormerName = mInfo.First()._name;
                                        clientModel.CustomerType = "1";
                                        clientModel.MemberType = mInfo.First()._member_type;
                                        clientModel.CustomerCode = mInfo.First()._acc_no;
                                        clientModel.CustormerOther = mInfo.First()._card_no;
                                        SelectCustomer = clientModel;
                                    }

                                    //重新切换对象应用与绑定，执行加载事件刷新界面
                                    Application.Current.Dispatcher.Invoke(new Action(() =>
                                    {
                                        // ChangedCust runs on the UI thread, and Invoke waits for
                                        // it to finish.
                                        ChangedCust();
                                    }));
                                }
                            }
                        }
                    }

                    //判断当前的焦点控件是否为入住单的GridView，需要绑定到GridView的数据上；否则绑定到预登记生成的MainGuest上
                    bool gridFocused = false;
                    // Keyboard.FocusedElement must be read on the UI thread; Invoke blocks until
                    // it has run, so gridFocused is set before the check below.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        //获取当前焦点控件
                        var focusedElement = Keyboard.FocusedElement as UIElement;

                        if (focusedElement != null)
                        {
                            //获取当前控件的类型是否与 GridView控件类型匹配
                            var type = focusedElement.GetType();
                            // Any focused control whose type name contains "GridView" counts as
                            // the grid.
                            gridFocused = type.Name.Contains("GridView");
                        }
                    }));
                    //入住单操作
                    if (SelectCheckInRoomModel != null && gridFocused == true)
                    {
                        // The card read goes to the selected row only while a grid holds focus.
                        int index = CheckInRoomModelObc.IndexOf(SelectCheckInRoomModel);
                        if (tempGuest._cert_no != null)
                        {
                            // The row's guest is replaced only when both name and certificate
                            // number differ, so reading the same card on every 3-second tick does
                            // not reassign it, and a guest who matches either field is kept.
                            if (CheckInRoomModelObc[index].BottomTuGuest._name != tempGuest._name && CheckInRoomModelObc[index].BottomTuGuest._cert_no != tempGuest._cert_no)
                            {
                                CheckInRoomModelObc[index].BottomTuGuest = tempGuest;
                            }
                        }
                        // Only row 0 updates IdImage; for other rows the guest is set but the
                        // picture does not change.
                        if (CheckInRoomModelObc[index].BottomTuGuest._photo != null)
                        {
                            //如果只有一间房，则读取的人需要给入住单中的第一个人，且给页面照片赋值
                            if (index == 0)
                            {
                                //客放图片赋值
                                if (CheckInRoomModelObc[index].BottomTuGuest._photo.Length > 0)
                                {
                                    // The stream is built on the timer thread, but the BitmapImage
                                    // is created on the UI thread, which then owns it.
                                    MemoryStream memStream = new MemoryStream(CheckInRoomModelObc[index].BottomTuGuest._photo);
                                    memStream.Seek(0, SeekOrigin.Begin);
                                    Application.Current.Dispatcher.Invoke(new Action(() =>
                                    {
                                        var image = new BitmapImage();

                                        image.BeginInit();
                                        image.StreamSource = memStream;
                                        image.EndInit();
                                        IdImage = image;
                                    }));
                                }
                            }
                        }

                    }
                    else if (tempGuest._cert_no != null)//预登记操作
                    {
                        //针对客放对象赋值
                        MainGuest = tempGuest;
                        // With no grid row receiving it, MainGuest is replaced by the card's guest
                        // object; the photo is shown only when it has bytes.
                        if (MainGuest._photo != null && MainGuest._photo.Length > 0)
                        {
                            MemoryStream memStream = new MemoryStream(MainGuest._photo);
                            memStream.Seek(0, SeekOrigin.Begin);
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                var image = new BitmapImage();

                                image.BeginInit();
                                image.StreamSource = memStream;
                                image.EndInit();
                                IdImage = image;
                            }));
                        }


                    }
                }
            }
            catch (Exception ex)
            {
                // The timer is not stopped here, so the next tick tries again; only the message is
                // logged.
                MessageBox.Show(ex.Message);
                ILog logger = LogManager.GetLogger(typeof(CheckInViewModel));
                logger.Error(ex.Message);
            }

        }
        /// <summary>
        /// 关闭读卡设备
        /// </summary>
        public void StopTimerBeforeClosed()
        {
            // Only an enabled timer is stopped and disposed. A second call does nothing because
            // Enabled is then false, and the field still points to the disposed timer, which
            // StartTimer checks.
            if (idReaderTimer != null && idReaderTimer.Enabled)
            {
                idReaderTimer.Stop();
                idReaderTimer.Enabled = false;
                idReaderTimer.Dispose();
            }
        }


        public void StartTimer()
        {
            if (idReaderTimer != null)
            {
                // A new timer replaces the field because the stopped one was disposed; if no timer
                // was ever built (no reader type), nothing starts.
                idReaderTimer = new System.Timers.Timer();

                idReaderTimer.Interval = 3000;//3秒读取一次

                idReaderTimer.Elapsed += idTimer_Elapsed;

                idReaderTimer.Start();
            }
        }
        #endregion

    }
}
