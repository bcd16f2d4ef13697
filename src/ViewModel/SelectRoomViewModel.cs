/*
 * Drives a room-picking screen: it loads the room types for the requested code, fetches the rooms
 * that may be chosen, groups them by building and floor into RoomByTypeList, and tracks which
 * rooms the user ticks. The constructor stores the SelectRoomPar and calls Init. Init takes its
 * rooms from the parameterless FilterRoom when no BookTime is given, and otherwise from the
 * service-side RoomConnect.FilterRoom over the booked date range. Each RoomClient's
 * PropertyChanged is wired to roomClient_PropertyChanged, which keeps SelectRoomClientObc, the
 * per-type summary in ShowSelectRoomObc, SumCount and CanOk in step. Assigning RoomType filters
 * the floor views so that only rooms of that type, and only floors that still hold any, stay
 * visible.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Common;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using Telerik.Windows.Controls;
using TRRoom = Model.RoomService.TRRoom;

namespace CheckIn.ViewModel
{
    public class SelectRoomViewModel : BaseViewModel
    {


        #region 属性
        /// <summary>
        /// Parameters given to the constructor and read by Init, FilterRoom and the tick handler;
        /// FilterRoom writes BookTime back into it when IsBook is set and BookTime was empty.
        /// </summary>
        private Model.UserModels.SelectRoomPar _par;
        /// <summary>
        /// Re-entry guard for the single-selection block in roomClient_PropertyChanged; it is true
        /// only while that block unticks other rooms.
        /// </summary>
        private bool _isChanged;
        /// <summary>
        /// Filled once by the constructor from the room type search; the getter creates an empty
        /// list on first read so bindings never see null.
        /// </summary>
        public List<TRRoomType> RoomTypes
        {
            get
            {
                return _roomTypes ?? (_roomTypes = new List<TRRoomType>());
            }
            set
            {
                _roomTypes = value;
                RaisePropertyChanged("RoomTypes");
            }
        }

        //房间类型
        private TRRoomType _roomType = new TRRoomType();
        /// <summary>
        /// The setter reapplies two levels of filtering: first each floor's room view, then the
        /// list of floors. Init changes only the code on the existing instance, which doesn't run
        /// this setter, so no filter is applied until RoomType is assigned.
        /// </summary>
        public TRRoomType RoomType
        {
            get { return _roomType; }
            set
            {
                _roomType = value;
                RaisePropertyChanged("RoomType");

                foreach (RoomByType roomByType in RoomByTypeList)
                {
                    // IsEmpty is true when the floor has no room of the selected type once this
                    // filter is applied. The outer filter below reads it.
                    ICollectionView view = CollectionViewSource.GetDefaultView(roomByType.RoomList);
                    // Contains is evaluated against the RoomType just stored, so the assignment
                    // must come before this loop.
                    view.Filter = Contains;

                    roomByType.IsEmpty = view.IsEmpty;
                }

                ICollectionView typeListView = CollectionViewSource.GetDefaultView(RoomByTypeList);
                // Groups whose filtered room list came out empty are hidden here. This needs to
                // run after the loop above, because it reads the IsEmpty values that the loop has
                // just refreshed.
                typeListView.Filter = ContainsR;

            }
        }

        private List<TRRoomType> _roomTypes;
        private ObservableCollection<RoomByType> _roomByTypeList;

        /// <summary>
        /// Filter for the outer floor list; anything that isn't a RoomByType is hidden, as is any
        /// floor whose rooms were all filtered out.
        /// </summary>
        private bool ContainsR(object obj)
        {

            var item = obj as RoomByType;
            return item != null && !item.IsEmpty;
        }


        //返回选中类型的房间
        public bool Contains(object obj)
        {
            var item = obj as RoomClient;
            if (item == null)
                return false;
            // Matches on room type code only. The code is read from RoomType, so this filter needs
            // a non-null RoomType when a view refreshes.
            return item.Room._room_type_code == RoomType._room_type_code;
        }

        //所有房间集合
        public ObservableCollection<RoomByType> RoomByTypeList
        {
            // Init clears and refills this same instance rather than replacing it, so bound views
            // get collection change notifications, and the default views that the RoomType setter
            // filters stay attached.
            get { return _roomByTypeList ?? (_roomByTypeList = new ObservableCollection<RoomByType>()); }
            set
            {
                _roomByTypeList = value;
                RaisePropertyChanged("RoomByTypeList");
            }
        }

        private bool _canOk;
        //是否选择房间

        public bool CanOk
        {
            // Set only by roomClient_PropertyChanged: true when at least one room is in
            // SelectRoomClientObc, false when none is.
            get { return _canOk; }
            set
            {
                _canOk = value;
                RaisePropertyChanged("CanOk");

            }
        }

        //Obc里选择的房间
        private ObservableCollection<RoomClient> _selectRoomClientObc;

        /// <summary>
        /// Ticked rooms in the order the tick events arrived; roomClient_PropertyChanged adds and
        /// removes entries, and InitShow reads it to build the summary.
        /// </summary>
        public ObservableCollection<RoomClient> SelectRoomClientObc
        {
            get { return _selectRoomClientObc ?? (_selectRoomClientObc = new ObservableCollection<RoomClient>()); }
            set
            {
                _selectRoomClientObc = value;
                RaisePropertyChanged("SelectRoomClientObc");
            }
        }

        //显示选择的房间
        private ObservableCollection<ShowSelectRoom> _showSelectRoomObc;

        /// <summary>
        /// Summary rows, one per distinct RoomType text among the selected rooms; InitShow clears
        /// and rebuilds it after every tick change.
        /// </summary>
        public ObservableCollection<ShowSelectRoom> ShowSelectRoomObc
        {
            get
            {
                if (_showSelectRoomObc == null)
                {
                    _showSelectRoomObc = new ObservableCollection<ShowSelectRoom>();
                }
                return _showSelectRoomObc;
            }
            set
            {
                _showSelectRoomObc = value;
                RaisePropertyChanged("ShowSelectRoomObc");
            }
        }

        //总共选择房间数目
        private int _sumCount;
        /// <summary>
        /// Number of entries in SelectRoomClientObc, copied there by InitShow.
        /// </summary>
        public int SumCount
        {
            get { return _sumCount; }
            set
            {
                _sumCount = value;
                RaisePropertyChanged("SumCount");
            }
        }

        //需要预Room数
        private int needcount;
        public int NeedCount
        {
            get { return needcount; }
            set
            {
                needcount = value;
                RaisePropertyChanged("NeedCount");
            }
        }
        #endregion
        /// <summary>
        /// RoomTypes is loaded before Init runs, and Init reads _par, so the field must be set
        /// first.
        /// </summary>
        public SelectRoomViewModel(Model.UserModels.SelectRoomPar par)
        {
            _par = par;
            // The search is filtered by the requested type code, so RoomTypes holds whatever the
            // service returns for that code.
            TRRoomType[] roomTyps = RoomConnect.SearchRRoomType(new TRRoomType() { _room_type_code = par.Roomtype_code });
            RoomTypes = roomTyps.ToList();
            Init();
        }

        #region
        /// <summary>
        /// Builds RoomByTypeList from the building tree and the room set chosen below; each floor
        /// becomes one group holding RoomClient wrappers.
        /// </summary>
        void Init()
        {
            TRBuilding tBuilding = new TRBuilding();
            ObservableCollection<Model.BuildingCategory> layers = RoomConnect.SearchRBuilding(tBuilding);

            //取得所有可用房间
            TRRoom filter = new TRRoom();
            if (RoomType != null)
            {
                // Writes the requested code into the current RoomType instance; the parameterless
                // FilterRoom reads it from there.
                RoomType._room_type_code = _par.Roomtype_code;
                if (!string.IsNullOrWhiteSpace(RoomType._room_type_code))
                {
                    filter._room_type_code = RoomType._room_type_code;
                }
            }

            //取得所有符合条件房间(LF(null),排房()，预Room(有时间))
            TRRoom[] tRRooms;

            // Without a BookTime the current-state filter is used; with one, the service filters
            // by the date range, the type and SelectRoomType.
            if (_par.BookTime == null)
            {
                tRRooms = FilterRoom();
            }
            else
            {
                DateTime start = _par.BookTime.Value;

                // Days must have a value whenever BookTime does, because .Value throws otherwise.
                // Example: BookTime at 14:00 with Days 2 gives an end two days later at 14:00.
                DateTime end = _par.BookTime.Value.AddDays(_par.Days.Value);
                tRRooms = RoomConnect.FilterRoom(start, end, RoomType, _par.SelectRoomType);


            }


            //取得Title
            List<Model.BuildingCategory> buildList = layers.Where(x => x._parent_code == "0").ToList();
            // Categories whose parent code is "0" are treated as buildings; all others are floors,
            // matched to their building below through _parent_code.
            List<Model.BuildingCategory> layList = layers.Where(x => x._parent_code != "0").ToList();

            // Cleared before rebuilding so that a repeated Init doesn't duplicate groups.
            RoomByTypeList.Clear();
            foreach (BuildingCategory build in buildList)
            {
                string buildingCode = build._code;
                foreach (BuildingCategory layerTemp in layList)
                {
                    string layerCode = layerTemp._code;

                    // Skips floors that belong to a different building; the rooms are matched on
                    // the codes, and the groups get the titles.
                    if (layerTemp._parent_code != build._code) continue;
                    RoomByType roomByType = new RoomByType();

                    // The building title is set only on the first group added for that building,
                    // so it shows once per building. A floor dropped for having no rooms isn't in
                    // the list, so the title moves on to the next floor that has rooms.
                    if (RoomByTypeList.Where(x => x.Buliding == build._title).Count() <= 0)
                    {
                        roomByType.Buliding = build._title;
                    }
                    roomByType.Layer = layerTemp._title;
                    // A room lands on this floor only when both its building code and its floor
                    // code match; rooms with any other codes are left out of every group.
                    List<TRRoom> levelRoom = tRRooms.Where(x => x._building == buildingCode && x._floor == layerCode).ToList();
                    roomByType.RoomList = new List<RoomClient>();
                    foreach (TRRoom cr in levelRoom)
                    {
                        RoomClient cRoom = new RoomClient();
                        // Every wrapper reports its IsCheck changes to roomClient_PropertyChanged;
                        // that is how the selection lists are kept up to date.
                        cRoom.PropertyChanged += roomClient_PropertyChanged;
                        cRoom.Room = cr;
                        // OC and OD are both shown as the single state YL; Room still holds the
                        // original state code.
                        if (cr._room_state_code == Constants.OC || cr._room_state_code == Constants.OD)
                        {
                            cRoom.RState = Constants.YL;
                        }
                        else
                        {
                            cRoom.RState = cr._room_state_code;
                        }
                        roomByType.RoomList.Add(cRoom);
                    }
                    // Floors with no matching rooms are not added, so the grid only lists floors
                    // that have something to pick.
                    if (roomByType.RoomList.Any())
                    {

                        RoomByTypeList.Add(roomByType);
                    }
                }
            }
        }
        #endregion


        #region 房型筛选房间

        /// <summary>
        /// Returns the rooms available now: it searches by type, state and publish flag, then drops
        /// the caller's own room, rooms held by order relations and type "6" orders, and, when
        /// IsBook is set, rooms reserved on each booked day.
        /// </summary>
        private TRRoom[] FilterRoom()
        {
            TRRoom roomFilter = new TRRoom();
            //筛选条件为房型
            if (RoomType != null && !string.IsNullOrWhiteSpace(RoomType._room_type_code))
            {
                roomFilter._room_type_code = RoomType._room_type_code;
            }

            // "1" limits the search to VC and VD states, and "2" to OC and OD; any other value
            // applies no state filter.
            if (_par.SelectRoomType == "1")
            {
                // The states are passed as a comma-separated list of quoted codes in the
                // _room_state_inCode field.
                roomFilter._room_state_inCode = "'" + Constants.VC + "','" + Constants.VD + "'";
            }
            else if (_par.SelectRoomType == "2")
            {
                roomFilter._room_state_inCode = "'" + Constants.OC + "','" + Constants.OD + "'";
            }
            roomFilter._publish = 1;

            TRRoom[] accordingRooms = RoomConnect.SearchRRoom(roomFilter);
            List<TRRoom> ownRoomList = accordingRooms.ToList();
            // Drops the room given in RoomCode. When no room matches, Find returns null and
            // List.Remove(null) returns false, so nothing is removed.
            ownRoomList.Remove(ownRoomList.Find(x => x._room_code == _par.RoomCode));
            accordingRooms = ownRoomList.ToArray();

            #region 新排房处理
            bool _isTeam = _par.IsTeam;
            bool _isLF = _par.IsLF;
            {
                // Runs unless IsLF and IsTeam are both true; with both set, no relation or type
                // "6" rooms are removed.
                if (!_isLF || !_isTeam)
                {
                    List<Model.UserService.TUOrder> accordingOrder = new List<Model.UserService.TUOrder>();//已分房间的客单

                    ObservableCollection<Model.UserService.TUOrderRela> accordingOrderRela = new ObservableCollection<Model.UserService.TUOrderRela>();

                    // Relations in state "3" are taken by group mark: "2" when only IsLF is set,
                    // "1" when only IsTeam is set, and both marks when neither is set.
                    if (!_isTeam && _isLF)
                    {
                        UserConnect.SearchUOrderRela(new TUOrderRela() { _in_state = "3", _group_mark = "2" }).ToList().ForEach(or => { accordingOrderRela.Add(or); });

                    }
                    else if (!_isLF && _isTeam)
                    {
                        UserConnect.SearchUOrderRela(new TUOrderRela() { _in_state = "3", _group_mark = "1" }).ToList().ForEach(or => { accordingOrderRela.Add(or); });
                    }
                    else
                    {
                        var alls = UserConnect.SearchUOrderRela(new TUOrderRela() { _in_state = "3"});
                        var teamOrLfRelas = alls.Where(x => x._group_mark == "1" || x._group_mark == "2").ToList();
                        foreach (var re in teamOrLfRelas)
                        {
                            accordingOrderRela.Add(re);
                        }

                    }
                    // Every order is fetched once and joined to the relations in memory by order
                    // number.
                    ObservableCollection<Model.UserService.TUOrder> allOrdersList = UserConnect.SearchUOrder(new TUOrder());
                    foreach (Model.UserService.TUOrderRela rela in accordingOrderRela)
                    {
                        // Example: two relations both pointing at order number N add N's orders
                        // twice; the later removals by room code then just find nothing the second
                        // time.
                        IEnumerable<Model.UserService.TUOrder> relaOrders = allOrdersList.Where((x) =>  rela != null && x._order_no == rela._order_no);
                        accordingOrder.AddRange(relaOrders);

                    }
                    List<TRRoom> rooms = accordingRooms.ToList();//可选择房间初始化完毕
                    if (allOrdersList.Count > 0)
                    {
                        // Rooms on type "6" orders are removed from the whole order list, whatever
                        // their relation state.
                        List<Model.UserService.TUOrder> tmpOrderList = allOrdersList.Where(x => x._order_type == "6").ToList();//zhuo yong
                        if (tmpOrderList.Count > 0)
                        {
                            foreach (Model.UserService.TUOrder item in tmpOrderList)
                            {
                                List<TRRoom> tmpRoomList = accordingRooms.Where(x => x._room_code == item._room_code).ToList();
                                if (tmpRoomList.Any())
                                {
                                    // Removal is by reference. That works because rooms and
                                    // tmpRoomList both hold the instances from accordingRooms, and
                                    // only the first match is removed.
                                    rooms.Remove(tmpRoomList[0]);
                                }
                            }
                        }
                    }

                    foreach (Model.UserService.TUOrder order in accordingOrder)//去除排房和team（包括临时）房间
                    {
                        List<TRRoom> tmpRoomList = accordingRooms.Where(x => x._room_code == order._room_code).ToList();
                        if (tmpRoomList.Any())
                        {
                            rooms.Remove(tmpRoomList[0]);
                        }
                    }
                    accordingRooms = rooms.ToArray();

                }
                #endregion
                // Reservations are checked day by day, and any room reserved on any of those days
                // is taken out.
                if (_par.IsBook)//筛选LF,team,排房已被锁住的房间
                {
                    int int_Days = 0;
                    // This writes the current time into the shared _par when BookTime is missing,
                    // so later readers of _par see that value.
                    if (!_par.BookTime.HasValue) _par.BookTime = DateTime.Now;
                    int_Days = !_par.Days.HasValue ? 1 : _par.Days.Value;
                    DateTime bookTime = _par.BookTime.Value;
                    List<TRRoom> sList = accordingRooms.ToList();
                    // Example: BookTime on day D with Days 3 queries reservations starting on D,
                    // D+1 and D+2; with no Days set only D is checked.
                    for (int z = 0; z < int_Days; z++)
                    {
                        ObservableCollection<Model.UserService.TUReserve> reserve = UserConnect.SearchUReserve(new TUReserve() { _in_time1 = bookTime.AddDays(z) });
                        if (reserve.Count > 0)
                        {
                            foreach (Model.UserService.TUReserve uRe in reserve)
                            {
                                ObservableCollection<Model.UserModels.ResserveRoomModel> rmList = UserConnect.SearchUReserveRoom(new TUReserveRoom() { _main_order_no = uRe._order_no });
                                if (rmList.Count > 0)
                                {
                                    foreach (Model.UserModels.ResserveRoomModel roomItem in rmList)
                                    {
                                        if (roomItem._ReserveRoom._room_code != null)
                                        {
                                            // FirstOrDefault gives null when the room was already
                                            // removed or never present, and Remove(null) then does
                                            // nothing.
                                            sList.Remove(sList.Where(r => r._room_code == roomItem._ReserveRoom._room_code).FirstOrDefault());
                                        }

                                    }
                                }
                            }
                        }
                    }
                    accordingRooms = sList.ToArray();
                }
                return accordingRooms;
            }
        }

        #endregion


        #region 根据时间筛选房间
        //房间使用时间段筛选
        private TRRoom[] FilterRoom(DateTime StartDate, DateTime EndDate, string selectRoomType)
        {
            // Builds the rooms free over a date range: vacant, published rooms with the lock flag
            // of 1 and the current type, plus departing rooms when selectRoomType is "1", minus
            // rooms under a state-2 repair plan or reserved on any night of the range, sorted by
            // room number.
            List<TRRoom> roomLists = new List<TRRoom>();
            TRRoom roomFilter = new TRRoom();
            //筛选条件为房型
            if (RoomType != null && !string.IsNullOrWhiteSpace(RoomType._room_type_code))
            {
                roomFilter._room_type_code = RoomType._room_type_code;
            }
            roomFilter._room_state_inCode = "'" + Constants.VC + "','" + Constants.VD + "'";
            roomFilter._publish = 1;
            roomFilter._lock_room = 1;

            TRRoom[] accordingRooms = RoomConnect.SearchRRoom(roomFilter);
            roomLists = accordingRooms.ToList();

            // For "1", rooms whose orders are due to check out on or before the start date are
            // added even though they aren't vacant yet.
            if (selectRoomType == "1")
            {
                ObservableCollection<TUOrder> orders = UserConnect.SearchUOrder(new TUOrder() { _room_type_code = RoomType._room_type_code });
                if (orders.Count > 0)
                {
                    // Every order of this type needs a _due_check_out_time, because .Value throws
                    // on an order without one.
                    List<TUOrder> onlyLeaves = orders.Where(order => StartDate.Date >= order._due_check_out_time.Value.Date).ToList();
                    if (onlyLeaves.Count > 0)
                    {
                        foreach (TUOrder or in onlyLeaves)
                        {
                            TRRoom[] leaveRooms = RoomConnect.SearchRRoom(new TRRoom() { _room_code = or._room_code });

                            if (leaveRooms.Count() > 0)
                            {
                                // The marker is appended to the fetched room's _room_no, so it
                                // appears in the display and also takes part in the sort below.
                                leaveRooms[0]._room_no = leaveRooms[0]._room_no + "(预离)";
                                roomLists.Add(leaveRooms[0]);

                            }
                        }
                    }
                }
            }

            // The repair loop runs from 0 to ts.Days inclusive. Example: start on the 10th and end
            // on the 12th gives ts.Days 2, so repair plans for the 10th, 11th and 12th are
            // checked.
            TimeSpan ts = EndDate - StartDate;
            //进行序时别
            for (int i = 0; i <= ts.Days; i++)
            {
                ObservableCollection<TRRepairPlan> obcRepair = RoomConnect.SearchRRepairPlan(new TRRepairPlan() { _where_time = StartDate.AddDays(i), _state = 2 });
                if (obcRepair.Count > 0)
                {
                    foreach (TRRepairPlan repairPalan in obcRepair)
                    {
                        List<TRRoom> repairRoom = RoomConnect.SearchRRoom(new TRRoom() { _room_code = repairPalan._room_code, _room_type_code = RoomType._room_type_code }).ToList();
                        if (repairRoom.Count() > 0 && !string.IsNullOrWhiteSpace(repairRoom[0]._room_code))
                        {
                            // Every entry with that room code is removed, which includes a room
                            // added twice above.
                            List<TRRoom> removeRepair = roomLists.Where(x => x._room_code == repairRoom[0]._room_code).ToList();
                            if (removeRepair.Count > 0)
                            {
                                foreach (TRRoom removeroom in removeRepair)
                                {
                                    roomLists.Remove(removeroom);

                                }
                            }
                        }
                    }
                }
            }
            //今日单店在住时间
            for (int i = 0, j = (EndDate.Date - StartDate.Date).Days; i < j; i++)
            {
                // This loop counts whole dates and stops before the end date. Example: 10th to
                // 12th checks reservations starting on the 10th and 11th, but not the 12th.
                ObservableCollection<TUReserve> reserveList = UserConnect.SearchUReserve(new TUReserve() { _in_time1 = StartDate.Date.AddDays(i), _state = "0" });
                if (reserveList.Count > 0)
                {
                    foreach (TUReserve tu in reserveList)
                    {
                        ObservableCollection<Model.UserModels.ResserveRoomModel> reserveRoomlist = UserConnect.SearchUReserveRoom(new TUReserveRoom() { _main_order_no = tu._order_no, _state = "0", _roomtype_code = RoomType._room_type_code });
                        if (reserveRoomlist.Count > 0)
                        {
                            foreach (Model.UserModels.ResserveRoomModel rr in reserveRoomlist)
                            {
                                if (!string.IsNullOrWhiteSpace(rr._ReserveRoom._room_code))
                                {
                                    List<TRRoom> reserveRoom = RoomConnect.SearchRRoom(new TRRoom() { _room_code = rr._ReserveRoom._room_code }).ToList();
                                    if (reserveRoom.Count() > 0)
                                    {
                                        List<TRRoom> removelist = roomLists.Where(x => x._room_code == reserveRoom[0]._room_code).ToList();
                                        if (removelist.Count() > 0)
                                        {
                                            foreach (TRRoom removeroom in removelist)
                                            {
                                                roomLists.Remove(removeroom);

                                            }
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }
            // Plain string comparison on _room_no, so "1001" sorts before "101"; a null _room_no
            // on the left side would throw.
            roomLists.Sort(delegate(TRRoom rlist1, TRRoom rlist2) { return rlist1._room_no.CompareTo(rlist2._room_no); });
            accordingRooms = roomLists.ToArray();

            return accordingRooms;
        }
        #endregion

        #region roomClient PropertyChanged
        /// <summary>
        /// Handles every room's IsCheck change. In order, it fills in the room type, enforces
        /// single selection when required, updates the selection list, and refreshes the summary
        /// and CanOk.
        /// </summary>
        private void roomClient_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IsCheck":
                    {
                        RoomClient roomClient = sender as RoomClient;

                        // The type title and TRoomType are looked up only once per wrapper, the
                        // first time it is ticked or unticked, and then cached on the wrapper.
                        if (string.IsNullOrWhiteSpace(roomClient.RoomType))
                        {
                            TRRoomType[] typeara = RoomConnect.SearchRRoomType(new TRRoomType() { _room_type_code = roomClient.Room._room_type_code });
                            if (typeara.Any())
                            {
                                roomClient.RoomType = typeara[0]._room_type_title;
                                roomClient.TRoomType = typeara[0];
                            }
                        }
                        #region Box选正确
                        // When SelectBoxType is false only one room may stay ticked, so every
                        // other ticked room is unticked. _isChanged is set first so that, if those
                        // unticks raise IsCheck again, the nested handler calls skip this block
                        // instead of sweeping the list again.
                        if (!_isChanged && !_par.SelectBoxType)
                        {
                            _isChanged = true;

                            foreach (RoomByType room in RoomByTypeList)
                            {
                                foreach (RoomClient roomc in room.RoomList)
                                {
                                    if (roomc.IsCheck && roomc != roomClient)
                                    {
                                        roomc.IsCheck = false;
                                    }
                                }
                            }

                            // Cleared once the sweep is done, so the next user tick can enforce
                            // single selection again.
                            _isChanged = false;
                        } 
                        #endregion
                        // An unticked room that is in the list is removed; otherwise the room is
                        // appended.
                        if (!roomClient.IsCheck && SelectRoomClientObc.Contains(roomClient))
                        {
                            SelectRoomClientObc.Remove(roomClient);
                        }
                        else
                        {
                            SelectRoomClientObc.Add(roomClient);
                        }
                        // Must run after the list update so that SumCount and the summary reflect
                        // this change.
                        InitShow();
                        if (SelectRoomClientObc.Count > 0)
                        {
                            CanOk = true;
                        }
                        else
                        {
                            CanOk = false;
                        }
                        break;
                    }
            }
        }
        #endregion

        //初始化显示界面
        private void InitShow()
        {
            // Rebuilds the summary from scratch rather than patching it, so it always matches the
            // current SelectRoomClientObc.
            SumCount = SelectRoomClientObc.Count;
            ShowSelectRoomObc.Clear();
            foreach (RoomClient room in SelectRoomClientObc)
            {
                // Groups by the RoomType text. Example: two Standard rooms and one Suite give two
                // rows, Standard with Num 2 and Suite with Num 1.
                if (ShowSelectRoomObc.Where(x => x.RoomType == room.RoomType).Count() <= 0)
                {
                    ShowSelectRoom sj = new ShowSelectRoom();
                    sj.RoomType = room.RoomType;
                    sj.Num = 1;
                    sj.RoomList.Add(room);
                    ShowSelectRoomObc.Add(sj);
                }
                else
                {
                    ShowSelectRoom sj = ShowSelectRoomObc.Where(x => x.RoomType == room.RoomType).First();
                    sj.Num = sj.Num + 1;
                    sj.RoomList.Add(room);
                }
            }

        }
    }
}
