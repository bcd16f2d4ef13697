/*
 * Keeps a check-in order, its customer, its main guest and its list of room entries in step.
 * Property-change handlers react to edits of the order's days or departure, the customer name and
 * the guest name. The rate methods rebuild the rate-plan list, check-in standards, departure time
 * and price for the customer kind or for hour or preferential mode. TuOrder_PropertyChanged keeps
 * days and departure consistent, and _isEditDay stops each update from recomputing the other.
 * GetSkStandard and the two mode methods fill TuOrder, then copy its price, departure and
 * hand-price flag into every entry of CheckInRoomModelObc. InitSelectRoom builds those entries as
 * copies of TuOrder, each with its own looked-up price.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Common;
using Common.ViewModelBase;
using CheckIn.ViewModel;
using Model.RoomService;
using Model.UserModels;
using Model.UserService;
using TRRoom = Model.RoomService.TRRoom;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using System.Windows;
using Model.ServiceConnect;
using Model.Common;
using System.Timers;
using Model.HotelService;

namespace CheckIn.ViewModel
{
    public partial class CheckInViewModel : BaseViewModel
    {
        #region 方法

        void TuOrder_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            // Both strings are used only in the "_days" branch, where the departure is rebuilt by
            // formatting a date and a time with the current culture's short formats and parsing
            // them back together.
            var datasetime = string.Empty;
            var timeTimespan = string.Empty;
            switch (e.PropertyName)
            {
                case "_days":
                    // A set _isEditDay means this change came from this handler's own update in
                    // the other branch, so the flag is cleared and nothing is recomputed.
                    if (_isEditDay)
                    {
                        _isEditDay = false;
                        return;
                    }
                    // A zero day count is not allowed: it is forced to 1 and the handler returns.
                    // If that assignment raises "_days" again, the flag is clear, so the departure
                    // is rebuilt from 1 day in that nested call.
                    if (TuOrder._days == 0)
                    {
                        TuOrder._days = 1;
                        return;
                    }

                    // When no departure time is set yet, only the day count changes.
                    if (TuOrder._due_check_out_time.HasValue)
                    {
                        // Set before assigning the departure, so a "_due_check_out_time" change
                        // raised by that assignment returns at once and does not recompute the
                        // days.
                        _isEditDay = true;

                        timeTimespan = TuOrder._due_check_out_time.Value.ToShortTimeString();
                        // The new departure keeps its time of day but moves to the hotel's current
                        // date plus the day count. With 3 days and a departure at 14:00, it
                        // becomes three days after the hotel's date at 14:00.
                        datasetime = HotelConnect.GetDateTime().AddDays(Convert.ToDouble(TuOrder._days)).ToShortDateString();
                        TuOrder._due_check_out_time = DateTime.Parse(datasetime + " " + timeTimespan);
                    }
                    break;
                case "_due_check_out_time":  //计算的结果集 天数
                    // A cleared departure leaves the days as they are.
                    if (_isEditDay || !TuOrder._due_check_out_time.HasValue)
                    {
                        _isEditDay = false;
                        return;
                    }
                    // Set before _days is assigned, so a "_days" change raised by that assignment
                    // returns at once and does not move the departure again.
                    _isEditDay = true;
                    // Whole calendar days between the hotel's current date and the departure date.
                    // The time of day is ignored, so leaving at 23:00 tomorrow counts as 1.
                    var compareday = (int)(TuOrder._due_check_out_time.Value.Date - HotelConnect.GetDateTime().Date).TotalDays;
                    // A departure on the hotel's own date counts as 1 day, the same floor the
                    // "_days" branch keeps. A departure before that date gives a negative count,
                    // which is assigned as it is.
                    if (compareday == 0)
                    {
                        compareday = 1;
                    }
                    // When the count already matches, assigning it changes nothing. The flag is
                    // cleared here because no "_days" change may come to clear it, and it would
                    // otherwise swallow the next real edit.
                    if (compareday == TuOrder._days)
                    {
                        _isEditDay = false;
                    }

                    TuOrder._days = compareday;
                    break;
            }
        }

        void SelectCustomer_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to the customer name matters. Only a blank name does anything, and it
            // undoes the customer choice.
            if (e.PropertyName != "CustormerName") return;
            if (string.IsNullOrWhiteSpace(SelectCustomer.CustormerName))
            {
                // Resets type and market to their first entries, the rate plans to the walk-in
                // pair, and the rates through GetSkStandard. GetSkStandard may divert to hour or
                // preferential mode.
                SelectCustomerType = CustomerType[0];
                SelectMarketType = MarketType[0]; //市场类别 2012-9-18 add
                HousePlanObc.Clear();
                HousePlanObc.Add(Constants.FJFASK);
                HousePlanObc.Add(Constants.FJFASGFJ);
                SelectHousePlan = HousePlanObc[0];
                GetSkStandard();

                // Clearing CustomerType to empty makes a later ChangedCust fall into its default,
                // walk-in branch.
                SelectCustomer.CustomerCode = string.Empty; //  2012-09-21 add 单位，症结，会员档案编号
                SelectCustomer.CustomerType = string.Empty;
                SelectCustomer.CustormerOther = string.Empty;
                SelectCustomer.MemberType = string.Empty;
            }
        }

        void MainGuest_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "_name":
                    // An empty or whitespace name turns IsOpenVm off, and no lookup runs.
                    if (string.IsNullOrWhiteSpace(MainGuest._name))
                    {
                        IsOpenVm = false;
                        return;
                    }
                    // A set InsertText flag swallows exactly one name change and is then cleared.
                    if (InsertText)
                    {
                        InsertText = false;
                        return;
                    }
                    // With a positive DelayTime, the lookup waits for a pause in typing. Setting
                    // Interval on a started System.Timers.Timer restarts its count, so each new
                    // change pushes TextChanged back by DelayTime milliseconds. With zero or less,
                    // TextChanged runs on every change.
                    if (DelayTime > 0)
                    {
                        keypressTimer.Interval = DelayTime;
                        keypressTimer.Start();
                    }
                    else
                    {
                        TextChanged();
                    }

                    break;
                // A certificate number change is matched but does nothing.
                case "_cert_no":
                    break;
            }
        }

        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            // The timer is stopped first, so TextChanged runs once per pause in typing and does
            // not repeat at each interval.
            keypressTimer.Stop();
            TextChanged();
        }

        /// <summary>
        /// Sets type, market category, rate-plan list and rates to match the selected customer's
        /// kind. "1" is member, "2" is corporate (unit), "3" is agent, and anything else is
        /// walk-in. The SelectCustomer_PropertyChanged handler is attached once per customer.
        /// </summary>
        public void ChangedCust()
        {
            SelectCustomer.PropertyChanged -= SelectCustomer_PropertyChanged;
            SelectCustomer.PropertyChanged += SelectCustomer_PropertyChanged;
            // Each known kind picks fixed positions in CustomerType and MarketType. It then sets a
            // two-entry plan list, with the kind's own plan first and FJFASGFJ second, selects the
            // first entry and reloads the rates for that kind.
            switch (SelectCustomer.CustomerType)
            {
                case "1":
                    SelectCustomerType = CustomerType[1];
                    SelectMarketType = MarketType[3]; //市场类别 2012-9-18 add
                    HousePlanObc.Clear();
                    HousePlanObc.Add(Constants.FJFAHY);
                    HousePlanObc.Add(Constants.FJFASGFJ);
                    SelectHousePlan = HousePlanObc[0];
                    GetMemberStandard();
                    break;
                case "2":
                    SelectCustomerType = CustomerType[2];
                    SelectMarketType = MarketType[2]; //市场类别 2012-9-18 add
                    HousePlanObc.Clear();
                    HousePlanObc.Add(Constants.FJFADW);
                    HousePlanObc.Add(Constants.FJFASGFJ);
                    SelectHousePlan = HousePlanObc[0];
                    GetUnitStandard();
                    break;
                case "3":
                    SelectCustomerType = CustomerType[3];
                    SelectMarketType = MarketType[4]; //市场类别 2012-9-18 add
                    HousePlanObc.Clear();
                    HousePlanObc.Add(Constants.FJFAZJ);
                    HousePlanObc.Add(Constants.FJFASGFJ);
                    SelectHousePlan = HousePlanObc[0];
                    GetMediStandard();
                    break;
                // Unlike the other branches, the default leaves SelectCustomerType unchanged and
                // sets only the market, the walk-in plans and the walk-in rates.
                default:
                    SelectMarketType = MarketType[0];
                    HousePlanObc.Clear();
                    HousePlanObc.Add(Constants.FJFASK);
                    HousePlanObc.Add(Constants.FJFASGFJ);
                    SelectHousePlan = HousePlanObc[0];
                    GetSkStandard();
                    break;
            }
        }

        /// <summary>
        /// 初始化选择的房间
        /// </summary>
        /// <param name="roomList"></param>
        public void InitSelectRoom(ObservableCollection<RoomClient> roomList)
        {
            // Each picked room becomes one entry. A room whose code is already listed is looked up
            // and priced but then dropped at the end of the loop.
            foreach (var room in roomList)
            {
                // The entry's order starts as a copy of every listed TuOrder field, with the room
                // number, room code and room type taken from the picked room.
                var roomModel = new CheckInRoomModel
                                    {
                                        RoomNo = room.Room._room_no, //房号
                                        RoomCode = room.Room._room_code, //房间
                                        RoomType = room.RoomType, //房间类型
                                        RoomTypeCode = room.Room._room_type_code, //房间类型编号
                                        BottomTuGuest = new TUGuest(),
                                        BottomTuOrder = new TUOrder
                                                            {
                                                                _account_to = TuOrder._account_to, //结算权限
                                                                _activity_code = TuOrder._activity_code, //活动代码
                                                                _address = TuOrder._address, //客户地址
                                                                _breakfast = TuOrder._breakfast, //早点类别
                                                                _call_level = TuOrder._call_level, //叫醒等级
                                                                _channel = TuOrder._channel,
                                                                _check_in_time = TuOrder._check_in_time,
                                                                _create_time = TuOrder._create_time,
                                                                _cred_no = TuOrder._cred_no, //证照号码
                                                                _cred_type_code = TuOrder._cred_type_code, //证照类别
                                                                _days = TuOrder._days, //天数
                                                                _due_check_out_time = TuOrder._due_check_out_time, //预离时间
                                                                _email = TuOrder._email,
                                                                _free_talk = TuOrder._free_talk, //免费通话
                                                                _guarantee_no = TuOrder._guarantee_no, //保证单号
                                                                _hotelcode = TuOrder._hotelcode, //酒店代码
                                                                _id = TuOrder._id,
                                                                _in_class_no = TuOrder._in_class_no, //进入口岸班次号
                                                                _in_creater = TuOrder._in_creater, //开单员
                                                                _invoice_no = TuOrder._invoice_no, //发票号
                                                                _is_handprice = TuOrder._is_handprice, //手动变价
                                                                _market_type = TuOrder._market_type, //行销方式
                                                                _medi_code = TuOrder._medi_code, //中间人代码
                                                                _member_acc_no = TuOrder._member_acc_no, //会员账号
                                                                _need_breakfast = TuOrder._need_breakfast, //是否早点
                                                                _order_no = TuOrder._order_no, //订单编号
                                                                _others = TuOrder._others, //其他信息
                                                                _park_no = TuOrder._park_no, //停车场编号
                                                                _price = TuOrder._price, //房价
                                                                _rela_code = TuOrder._rela_code, //单位类别
                                                                _remark = TuOrder._remark, //备注
                                                                _room_manage_remark = TuOrder._room_manage_remark, //房态管理说明
                                                                _room_manage_state = TuOrder._room_manage_state, //房态管理状态
                                                                _room_no = room.Room._room_no, //房号
                                                                _room_type_code = room.Room._room_type_code, //房间类型
                                                                _room_code = room.Room._room_code,
                                                                _salesman = TuOrder._salesman, //营销员
                                                                _secrecy = TuOrder._secrecy, //保密
                                                                _standard = TuOrder._standard, //入住标准
                                                                _standard_type = TuOrder._standard_type, //入住类型
                                                                _thAccountses = TuOrder._thAccountses, //脱机
                                                                _trAutoScheme = TuOrder._trAutoScheme, //房费方案
                                                                _unit_acc_no = TuOrder._unit_acc_no //单位账号
                                                            },
                                        IsCheck = true
                                    };
                // The order's guest name comes from the new, empty guest object, not from the main
                // order.
                roomModel.BottomTuOrder._name = roomModel.BottomTuGuest._name; //入住客人
                // Hour mode wins over preferential mode, and both win over the customer kind, the
                // same order GetSkStandard uses.
                if (HourStandard)  //小时钟点
                {
                    // Departure is the local clock plus the standard's hour count, or plus 3 hours
                    // when the count is zero or less. With 4 hours at 13:30, it is 17:30.
                    if (SelectCheckInStandard.TimeLength > 0)
                    {
                        roomModel.BottomTuOrder._due_check_out_time =
                            DateTime.Now.AddHours(
                                Convert.ToDouble(SelectCheckInStandard.TimeLength));
                    }
                    else
                    {
                        roomModel.BottomTuOrder._due_check_out_time = System.DateTime.Now.AddHours(3);
                    }
                    // The room is looked up again by code to get its type. The hourly price is
                    // keyed by standard code and room type. When either lookup is empty, the
                    // copied order price stays.
                    var tempRoom = RoomConnect.SearchRRoom(new TRRoom { _room_code = room.Room._room_code });
                    if (tempRoom.Any())
                    {
                        var roomPrice = RoomConnect.SearchRHourRoomPrice(new TRHourRoomPrice
                        {
                            _z_code = SelectCheckInStandard.StandardCode,
                            _room_code = tempRoom[0]._room_type_code
                        });
                        if (roomPrice.Any())
                        {
                            roomModel.BottomTuOrder._price = roomPrice[0]._price;
                        }
                    }
                }
                else if (PreferentialStandard)  //优惠时段需要计算房间原价针对于全价其他的优惠走营销代码策略去计算
                {
                    // Departure is always tomorrow, at the standard's OutTime or at 12:00. Unlike
                    // GetPreferentialMode, this never checks whether the time is still ahead
                    // today.
                    var datasetime = DateTime.Now.AddDays(1).ToShortDateString();
                    var timespan = SelectCheckInStandard.OutTime;
                    if (timespan != null)
                    {
                        roomModel.BottomTuOrder._due_check_out_time = DateTime.Parse(datasetime + " " + timespan.Value.ToString("HH:mm"));
                    }
                    else
                    {
                        roomModel.BottomTuOrder._due_check_out_time = DateTime.Parse(datasetime + " 12:00");
                    }


                    var tempRoom = RoomConnect.SearchRRoom(new TRRoom { _room_code = room.Room._room_code });


                    if (tempRoom.Any())
                    {

                        // The price is the special plan's full price for this room type, as the
                        // Chinese comment notes.
                        var roomPrice = RoomConnect.SearchRSpecialRoomPrice(
                            new TRSpecialRoomPrice
                            {
                                _plan_code = SelectCheckInStandard.StandardCode,
                                _room_code = tempRoom[0]._room_type_code
                            });
                        if (roomPrice.Any())
                        {
                            roomModel.BottomTuOrder._price = roomPrice[0]._full_price;
                        }
                    }
                }
                else
                {
                    // Each customer kind tries its own table first, keyed by room type, and falls
                    // back to a per-kind column of the room type. Member uses the member-type
                    // discount price, then _members_price.
                    switch (SelectCustomer.CustomerType)
                    {
                        case "1": //会员
                            var tempRoomList = RoomConnect.SearchRRoom(new TRRoom { _room_code = room.Room._room_code });
                            if (tempRoomList.Any())
                            {
                                var roomPriceList = UserConnect.QueryURoomPrice(new TURoomPrice
                                                                                   { _type_code = SelectCustomer.MemberType, _roomtype_code = tempRoomList[0]._room_type_code });
                                if (roomPriceList.Any())
                                {
                                    roomModel.BottomTuOrder._price = roomPriceList[0]._discount_price;
                                }
                                else  //方法2
                                {
                                    var roomTypeList =
                                        RoomConnect.SearchRRoomType(new TRRoomType
                                                                        { _room_type_code = tempRoomList[0]._room_type_code });
                                    if (roomTypeList.Any())
                                    {
                                        roomModel.BottomTuOrder._price = roomTypeList[0]._members_price;
                                    }
                                }
                            }
                            break;
                        case "2"://单位
                            // Corporate uses the protocol price under the customer's archive code,
                            // then _agreement_price.
                            var tempRoomUnitList = RoomConnect.SearchRRoom(new TRRoom { _room_code = room.Room._room_code });
                            if (tempRoomUnitList.Any())
                            {
                                var roomUnitPriceList =
                                    UserConnect.SearchUProtocolPrice(new TUProtocolPrice
                                                                         {
                                                                             _archives_no = SelectCustomer.CustomerCode,
                                                                             _room_type_code = tempRoomUnitList[0]._room_type_code
                                                                         });
                                if (roomUnitPriceList.Any())
                                {
                                    roomModel.BottomTuOrder._price = roomUnitPriceList[0]._price;
                                }
                                else  //方法2
                                {
                                    var roomTypeList =
                                        RoomConnect.SearchRRoomType(new TRRoomType
                                                                        { _room_type_code = tempRoomUnitList[0]._room_type_code });
                                    if (roomTypeList.Any())
                                    {
                                        roomModel.BottomTuOrder._price = roomTypeList[0]._agreement_price;
                                    }
                                }
                            }
                            break;
                        case "3"://中间人
                            // Agent uses the rake-back room price under the customer's code as
                            // _medi_code, then _mediation_price.
                            var tempRoomMediList = RoomConnect.SearchRRoom(new TRRoom { _room_code = room.Room._room_code });
                            if (tempRoomMediList.Any())
                            {
                                var roomMediPriceList =
                                    UserConnect.SearchUMedRakeBack(new TUMedRakeBack
                                                                       {
                                                                           _medi_code = SelectCustomer.CustomerCode,
                                                                           _room_type_code = tempRoomMediList[0]._room_type_code
                                                                       });
                                if (roomMediPriceList.Any())
                                {
                                    roomModel.BottomTuOrder._price = roomMediPriceList[0]._room_price;
                                }
                                else  //方法2
                                {
                                    var roomTypeList =
                                        RoomConnect.SearchRRoomType(new TRRoomType
                                                                        { _room_type_code = tempRoomMediList[0]._room_type_code });
                                    if (roomTypeList.Any())
                                    {
                                        roomModel.BottomTuOrder._price = roomTypeList[0]._mediation_price;
                                    }
                                }
                            }
                            break;
                        default:
                            // Walk-in uses the discount price of the first member type found with
                            // _system_default "0". With no such type the code stays empty, and the
                            // room type's _individual_price is the fallback.
                            var type = UserConnect.SearchUMemberType(new TUMemberType { _system_default = "0" });
                            var memberCode = string.Empty;
                            if (type.Count > 0)
                            {
                                memberCode = type[0]._type_code;
                            }
                            var tempRoomNoMember = RoomConnect.SearchRRoom(new TRRoom { _room_code = room.Room._room_code });
                            if (tempRoomNoMember.Any())
                            {
                                var roomPriceList = UserConnect.QueryURoomPrice(new TURoomPrice { _type_code = memberCode, _roomtype_code = tempRoomNoMember[0]._room_type_code });
                                if (roomPriceList.Any())
                                {
                                    roomModel.BottomTuOrder._price = roomPriceList[0]._discount_price;
                                }
                                else  //方法2
                                {
                                    var roomTypeList = RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = tempRoomNoMember[0]._room_type_code });
                                    if (roomTypeList.Any())
                                    {
                                        roomModel.BottomTuOrder._price = roomTypeList[0]._individual_price;
                                    }
                                }
                            }
                            break;
                    }
                }
                // Every entry shares the screen's standard list and current selection.
                roomModel.BottomCheckInStandardObc = CheckInStandardObc;
                roomModel.BottomSelectCheckInStandard = SelectCheckInStandard;
                // The first entry shares the live HousePlanObc, so later rebuilds of that list
                // show up in it. Later entries get their own snapshot copy with the first plan
                // selected.
                if (CheckInRoomModelObc.Count > 0)
                {
                    roomModel.BottomHousePlanObc = new ObservableCollection<string>();
                    foreach (var s in HousePlanObc)
                    {
                        roomModel.BottomHousePlanObc.Add(s);
                    }
                    roomModel.BottomSelectHousePlan = roomModel.BottomHousePlanObc[0];
                }
                else
                {
                    roomModel.BottomHousePlanObc = HousePlanObc;
                    roomModel.BottomSelectHousePlan = SelectHousePlan;
                }

                // Duplicates are matched by room code against entries already listed, including
                // ones added earlier in this loop.
                var existRoom = CheckInRoomModelObc.Where(x => x.RoomCode == room.Room._room_code);
                if (!existRoom.Any())
                {
                    roomModel.BottomSelectHousePlan.Equals(Constants.FJFASGFJ);
                    CheckInRoomModelObc.Add(roomModel);
                    // Count - 1 is the index of the entry just added, passed with its room number
                    // for the guest's certificate details.
                    GetGuestInofobyPolice(roomModel.RoomNo, CheckInRoomModelObc.Count - 1); // 个人证件信息
                }
            }
        }

        /// <summary>
        /// 初始化團隊考勤表下拉表值
        /// </summary>
        public void InitTeamMale()
        {
            // The query has no filter. When the list is empty, SelectTuMaleModel keeps whatever it
            // held.
            MaleModelObc = UserConnect.SearchUMaleModel(new TUMaleModel());
            if (MaleModelObc.Count != 0)
            {
                SelectTuMaleModel = MaleModelObc[0];
            }
        }

        /// <summary>
        /// 优惠时段
        /// </summary>
        private void GetPreferentialMode()
        {
            // Both lists are rebuilt even when no special plan is found. In that case the order's
            // departure and price stay as they were.
            CheckInStandardObc.Clear();
            HousePlanObc.Clear();
            HousePlanObc.Add(Constants.FJFATS);
            HousePlanObc.Add(Constants.FJFASGFJ);
            SelectHousePlan = HousePlanObc[0];
            // Only special plans with _limit_logo "1" become standards, each carrying its own
            // departure time.
            var listspecial = RoomConnect.SearchRSpecialRoom(new TRSpecialRoom { _limit_logo = "1" });
            foreach (var s in listspecial)
            {
                var skstandard = new CheckInStandard
                                     {
                                         StandardCode = s._plan_code,
                                         StandardName = s._planname,
                                         OutTime = s._out_time //优惠时段 的预离时间
                                     };
                CheckInStandardObc.Add(skstandard);
            }
            if (CheckInStandardObc.Count > 0)
            {
                // An existing selection is kept unless its StandardCode is null, so
                // SelectCheckInStandard must not itself be null here.
                if (SelectCheckInStandard.StandardCode == null)
                {
                    SelectCheckInStandard = CheckInStandardObc[0];
                }
                if (CheckInRoomModelObc.Any())
                {
                    CheckInRoomModelObc[0].BottomSelectCheckInStandard = SelectCheckInStandard;
                }
                // The departure uses the first listed plan's OutTime. Convert.ToDateTime of the
                // bare time string gives that time on today's system date. When the hotel's time
                // is later, departure is tomorrow: 14:00 against an OutTime of 12:00 gives
                // tomorrow at 12:00.
                var outTime = CheckInStandardObc[0].OutTime;
                var dataTime = HotelConnect.GetDateTime();
                var timespan = string.Empty;
                var departureDate = string.Empty;
                if (outTime != null)
                {
                    timespan = outTime.Value.ToShortTimeString();
                    if (DateTime.Compare(dataTime, Convert.ToDateTime(timespan)) == 1)
                    {
                        departureDate = dataTime.AddDays(1).ToShortDateString();
                    }
                    else
                    {
                        departureDate = dataTime.ToShortDateString();
                    }
                }
                if (outTime != null)
                {
                    TuOrder._due_check_out_time = DateTime.Parse(departureDate + " " + outTime.Value.ToString("HH:mm"));
                }
                else
                {
                    // Without an OutTime, departure is 12:00 by the same rule: tomorrow when the
                    // hotel's time is already past it.
                    TuOrder._due_check_out_time = NoonDeparture(dataTime);
                }
                // After GetSpecialPrice, the order's price, departure and hand-price flag are
                // copied into every room entry, overwriting their own values.
                GetSpecialPrice();
                if (CheckInRoomModelObc.Count > 0)
                {
                    foreach (var c in CheckInRoomModelObc)
                    {
                        c.BottomTuOrder._price = TuOrder._price;
                        c.BottomTuOrder._due_check_out_time = TuOrder._due_check_out_time;
                        c.BottomTuOrder._is_handprice = TuOrder._is_handprice;
                    }
                }
            }
        }

        /// <summary>
        /// 小时钟点房模式
        /// </summary>
        private void GetHourMode()
        {
            // Same shape as GetPreferentialMode, but the standards come from hour rooms with
            // _limit_logo "1" and carry an hour count instead of a departure time.
            CheckInStandardObc.Clear();
            HousePlanObc.Clear();
            HousePlanObc.Add(Constants.FJFAZD); //钟点房（小时）
            HousePlanObc.Add(Constants.FJFASGFJ);
            SelectHousePlan = HousePlanObc[0];
            var listhour = RoomConnect.SearchRHourRoom(new TRHourRoom { _limit_logo = "1" });
            foreach (var h in listhour)
            {
                var skstandard = new CheckInStandard
                                     {
                                         StandardCode = h._z_code,
                                         StandardName = h._z_name,
                                         TimeLength = h._time_length //小时数
                                     };
                CheckInStandardObc.Add(skstandard);
            }
            if (CheckInStandardObc.Count > 0)
            {
                // As in preferential mode, a selection with a non-null code survives the rebuild
                // even if it is not in the new list.
                if (SelectCheckInStandard.StandardCode == null)
                {
                    SelectCheckInStandard = CheckInStandardObc[0];
                }
                if (CheckInRoomModelObc.Any())
                {
                    CheckInRoomModelObc[0].BottomSelectCheckInStandard = SelectCheckInStandard;
                }
                // Unlike preferential mode, the selected standard's hour count is used, counted
                // from the hotel's time: 4 hours at 13:30 gives 17:30.
                if (SelectCheckInStandard.TimeLength > 0)
                {
                    TuOrder._due_check_out_time = HotelConnect.GetDateTime().AddHours(Convert.ToDouble(SelectCheckInStandard.TimeLength));
                }
                else
                {
                    // Without an hour count, departure is the hotel's time plus 3 hours.
                    TuOrder._due_check_out_time = HotelConnect.GetDateTime().AddHours(3);
                }
                // After GetHourPrice, the order's price, departure and hand-price flag overwrite
                // those of every room entry.
                GetHourPrice();
                if (CheckInRoomModelObc.Count > 0)
                {
                    foreach (var c in CheckInRoomModelObc)
                    {
                        c.BottomTuOrder._price = TuOrder._price;
                        c.BottomTuOrder._due_check_out_time = TuOrder._due_check_out_time;
                        c.BottomTuOrder._is_handprice = TuOrder._is_handprice;
                    }
                }
            }
        }



        /// <summary>
        /// 散客的价格和入住标准信息
        /// </summary>
        private void GetSkStandard()
        {
            // The stay modes take over walk-in pricing entirely, so the rest of this method runs
            // only for a normal stay.
            if (PreferentialStandard)
            {
                GetPreferentialMode();
                return;
            }
            if (HourStandard)
            {
                GetHourMode();
                return;
            }
            HousePlanObc.Clear();
            HousePlanObc.Add(Constants.FJFASK);
            HousePlanObc.Add(Constants.FJFASGFJ);
            SelectHousePlan = HousePlanObc[0];
            //到期日
            string endday = null;
            // The departure date is the hotel's date plus the order's days: with 2 days, two days
            // after the hotel's current date.
            endday = HotelConnect.GetDateTime().AddDays(Convert.ToDouble(TuOrder._days)).ToShortDateString();

            var timespan = " 12:00";
            // The walk-in rates come from the member type with _system_default "0" for the
            // logged-in user's hotel. It is queried directly, not through the cached
            // GetSkMemberType.
            var type = UserConnect.SearchUMemberType(new TUMemberType { _system_default = "0", _hotel_code = User.GetHotel()._hotel_code });
            if (type.Count > 0)
            {
                // The standard list is cleared only when such a type exists. Without one, the
                // previous standards stay listed.
                CheckInStandardObc.Clear();
                ObservableCollection<THStandard> standardObservableCollection = new ObservableCollection<THStandard>();
                // A type with no check-in standard code leaves the list empty, which falls through
                // to the 12:00 departure.
                if (!string.IsNullOrEmpty(type[0]._checkin_standard))
                {
                    standardObservableCollection = HotelConnect.SearchHStandard(new THStandard
                                                                               { _standard_code = type[0]._checkin_standard });
                }
                foreach (var s in standardObservableCollection)
                {
                    var skstandard = new CheckInStandard { StandardCode = s._standard_code, StandardName = s._standard_name, OutTime = s._out_time };
                    CheckInStandardObc.Add(skstandard);
                }
                if (CheckInStandardObc.Count > 0)
                {
                    // Unlike the hour and preferential modes, the selection is always replaced
                    // with the first standard.
                    SelectCheckInStandard = CheckInStandardObc[0];
                    if (CheckInRoomModelObc.Any())
                    {
                        CheckInRoomModelObc[0].BottomSelectCheckInStandard = SelectCheckInStandard;
                    }
                    // The first standard's departure time is used. Without one, the current local
                    // time of day is put on the departure date.
                    if (standardObservableCollection[0]._out_time != null)
                    {
                        var outTime = standardObservableCollection[0]._out_time.Value.ToShortTimeString();

                        TuOrder._due_check_out_time = DateTime.Parse(endday + " " + outTime);
                    }
                    else
                    {
                        TuOrder._due_check_out_time = System.DateTime.Parse(endday + " " + DateTime.Now.ToString("HH:mm"));
                    }
                }
                else
                {

                    // No standards for the type, or no type at all, gives a 12:00 departure on the
                    // computed date.
                    TuOrder._due_check_out_time = DateTime.Parse(endday + timespan);
                }

            }
            else
            {
                TuOrder._due_check_out_time = DateTime.Parse(endday + timespan);
            }
            // GetCurRoom fills curRoom for RoomCode. When it stays null, the order's price is left
            // as it was.
            GetCurRoom(RoomCode);
            if (curRoom != null)
            {
                // The price is the default member type's discount price for the current room type,
                // or else the room type's individual price. With no type found, only the fallback
                // is tried.
                var roompricelist = type.Count > 0
                    ? UserConnect.QueryURoomPrice(new TURoomPrice { _type_code = type[0]._type_code, _roomtype_code = curRoom._room_type_code })
                    : new ObservableCollection<TURoomPrice>();
                if (roompricelist.Any())
                {
                    TuOrder._price = roompricelist[0]._discount_price;
                }
                else  //方法2
                {
                    var roomTypeList = RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = curRoom._room_type_code });
                    if (roomTypeList.Any())
                    {
                        TuOrder._price = roomTypeList[0]._individual_price;
                    }
                }
            }

            // Like the mode methods, this ends by copying the order's price, departure and
            // hand-price flag into every room entry.
            if (CheckInRoomModelObc.Count > 0)
            {
                foreach (var c in CheckInRoomModelObc)
                {
                    c.BottomTuOrder._price = TuOrder._price;
                    c.BottomTuOrder._due_check_out_time = TuOrder._due_check_out_time;
                    c.BottomTuOrder._is_handprice = TuOrder._is_handprice;
                }
            }
        }

        /// <summary>
        /// Loads every standard once and stores the list in CacheHelper under HStandard with the
        /// value 480. Later calls return whatever the cache holds under that key instead of
        /// querying.
        /// </summary>
        private static ObservableCollection<THStandard> GetStandardList()
        {

            ObservableCollection<THStandard> thStandardObservableCollection;
            if (!CacheHelper.IsContains(casheEnum.HStandard))
            {
                thStandardObservableCollection = HotelConnect.SearchHStandard(new THStandard());

                // Only a miss adds to the cache, so the first query's result is served until the
                // entry is gone.
                CacheHelper.Add(casheEnum.HStandard, thStandardObservableCollection, 480);
            }
            else
            {
                thStandardObservableCollection = CacheHelper.Get<ObservableCollection<THStandard>>(casheEnum.HStandard);
            }
            return thStandardObservableCollection;

        }

        /// <summary>
        /// Same cache-or-load pattern as GetStandardList, under the MemberType key.
        /// </summary>
        private static ObservableCollection<TUMemberType> GetSkMemberType()
        {
            ObservableCollection<TUMemberType> type;

            //If判断项:AllowCache和None Cache模式判断
            if (!CacheHelper.IsContains(casheEnum.MemberType))
            {
                // Unlike the query in GetSkStandard, this one has no hotel code, so it can match
                // member types of any hotel.
                type = UserConnect.SearchUMemberType(new TUMemberType { _system_default = "0" });

                CacheHelper.Add(casheEnum.MemberType, type, 480);
            }
            else
            {
                type = CacheHelper.Get<ObservableCollection<TUMemberType>>(casheEnum.MemberType);
            }
            return type;

        }
        #endregion
    }
}
