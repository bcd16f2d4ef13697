/*
 * Runs the whole check-in save for the form. It checks the main guest, the standard and the ticked
 * rooms, builds one TUCheckIn per ticked room, and sends everything in a single
 * UserConnect.CheckIn call. Only an exact success reply runs the follow-up steps, in this order:
 * credit check-in for a single non-team room, the order-source "4" external check-in, printing the
 * registration form, totalling the deposit and opening the deposit dialog, door-lock cards, and
 * OnCloseWindow. MainGuest, TuOrder and _checkInType are changed in place, so values set on a
 * failed attempt remain on the next attempt unless a later step overwrites them. IsCreditCheckIn
 * and _creditRemark carry the credit result into the print and deposit steps.
 */
#region system

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using CheckIn.ChildWindow;
using Common;
using Common.Event;
using Common.OperationRemindServiceReference;
using Common.ShowWindow;
using Common.Utils;
using Model.HotelModels;
using Model.RoomModels;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;

#endregion
namespace CheckIn.ViewModel
{
    public partial class CheckInViewModel : Common.ViewModelBase.BaseViewModel
    {


        /// <summary>
        /// 保存数据
        /// </summary>
        private void Save()
        {
  
            // Maps _checkInType onto its team form first, so the code sent to the server matches
            // IsTeam. Per the comment further down, "2" and "4" mark reservation check-ins, and a
            // team stays in that reservation family: "2" or "4" becomes "4", and any other value
            // becomes "3". Example: a reservation check-in "2" saved as a team is sent as "4", and
            // a walk-in "1" is sent as "3".
            if (IsTeam)
            {
                // The team name is the one team-only requirement. The guest name and certificate
                // checks further down skip teams, whose main guest is filled later from the rooms.
                if (string.IsNullOrWhiteSpace((TuTeamModel._team_name)))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.TEAMNAMENOTNULL });
                    return;
                }
                if (_checkInType == "2" || _checkInType == "4")
                {
                    _checkInType = "4";
                }
                else
                {
                    _checkInType = "3";
                }

            }
            else if (_checkInType == "3" || _checkInType == "4")
            {
                // A team attempt that stopped before the check-in turns back to its own type.
                _checkInType = _checkInType == "4" ? "2" : "1";
            }
            //天数不能为负数
            if (TuOrder._days < 0)
            {
                // Zero days passes; only a negative count stops the save. The remap above gives
                // the same result on a repeat attempt: a team "4" stays "4" and "3" stays "3".
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.DAYNUM });
                return;
            }

            //获取数据
            if (string.IsNullOrWhiteSpace(MainGuest._name) && !IsTeam)
            {
                // For a team, a blank main guest name is allowed here. The team block further down
                // copies the name and certificate from the first ticked room that has both.
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.GUESTNAMENOTNULL });
                return;
            }


            // One converter serves the main guest here and every room guest in the loop below.
            GetPingyin getPingyin = new GetPingyin();

            //非团队时生成客人姓名拼音
            if (!IsTeam)
            {
                // The main guest's spell is built from the name only for non-team saves. For a
                // team the name may still be blank at this point, and each room guest gets its own
                // spell inside the room loop.
                MainGuest._spell = getPingyin.Convert(MainGuest._name, false);
            }

            // The main guest's certificate number is required only outside a team. The room loop
            // and the fill step later copy this number into rooms whose guest has none.
            if (string.IsNullOrWhiteSpace(MainGuest._cert_no) && !IsTeam) //如果是团队 取消客人身份证问题  后续放到成员列表里面
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.GUESTCERTIDNOTNULL });
                return;
            }

            //判断性别
            switch (SexModel.Id)
            {
                // Only Ids 0, 1 and 2 are copied to MainGuest._sex. Any other Id leaves the value
                // already on MainGuest unchanged.
                case 0:
                    MainGuest._sex = 0;
                    break;
                case 1:
                    MainGuest._sex = 1;
                    break;
                case 2:
                    MainGuest._sex = 2;
                    break;
            }

            //证件类型
            if (CertModel != null)
            {
                // The certificate type goes to both the guest and the order. With no CertModel
                // selected, both keep whatever they already held.
                MainGuest._cert_type = CertModel.CertType;
                TuOrder._cred_type_code = CertModel.CertType;
            }

            //标准
            if (!string.IsNullOrWhiteSpace(SelectCheckInStandard.StandardCode))
            {
                // A standard code is required. The same code is used in the room loop to look up
                // hour and special prices, in the deposit step, and on the team record.
                TuOrder._standard = SelectCheckInStandard.StandardCode;
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.STRSUPPSTARND });
                return;
            }

            //判断客户编号
            if (!string.IsNullOrWhiteSpace(SelectCustomer.CustomerType))
            {
                // Routes the selected customer code by CustomerType: "1" to the member account,
                // "2" to the unit account, "3" to the agency code. Any other type sets none of
                // them. None of these fields is cleared here, so a value already on TuOrder stays.
                switch (SelectCustomer.CustomerType)
                {
                    case "1":
                        TuOrder._member_acc_no = SelectCustomer.CustomerCode;
                        break;
                    case "2":
                        TuOrder._unit_acc_no = SelectCustomer.CustomerCode;
                        break;
                    case "3":
                        TuOrder._medi_code = SelectCustomer.CustomerCode;
                        break;
                }
            }

            //0为自定义价格；1为正常；
            if (!string.IsNullOrWhiteSpace(SelectHousePlan))
            {
                // Sets the order-level hand-price flag to 1 only when the plan text equals
                // FJFASGFJ, otherwise 0. With no plan selected the flag keeps its prior value.
                // Each room repeats the same test on its own plan in the loop.
                if (SelectHousePlan.Equals(Constants.FJFASGFJ))
                    TuOrder._is_handprice = 1;
                else
                    TuOrder._is_handprice = 0;

            }

            // The channel is copied only when one is selected; otherwise TuOrder keeps its current
            // channel.
            if (!string.IsNullOrWhiteSpace(SelectMarketType))
            {
                TuOrder._channel = SelectMarketType;     //渠道
            }

            // The market type is stored as the customer type's CustName text. The deposit step
            // later compares that text with KYSK, KYHY, KYDW and KYZJ, and the print step makes
            // the same comparison on SelectCustomerType.
            if (SelectCustomerType != null)
            {
                TuOrder._market_type = SelectCustomerType.CustName;   //市场类型
            }


            // Both strings collect room numbers, each followed by "|", so one message can list
            // every blocked room. For example, occupied rooms 8101 and 8102 give "8101|8102|", and
            // the RZTSOCOD text is appended when the message is shown.
            string occupiedRooms = string.Empty;     //正在入住房号
            string unsupportedRooms = string.Empty;    //不支持选择的标准房号


            //下面列表支持为空就不能入住
            if (CheckInRoomModelObc.Count <= 0)
            {
                // This only checks that the grid has rows. Whether any row is ticked is checked
                // later against trRoom.
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.NOROOM });
                return;
            }

            // lTuTogether gathers the companions of every ticked room into one array for the
            // CheckIn call.
            List<TUTogether> lTuTogether = new List<TUTogether>();
            List<TUGuest> lTuGuest = new List<TUGuest>();


            //入住列表列表
            List<TUCheckIn> lTuCheckIn = new List<TUCheckIn>();
            // Builds one TUCheckIn per ticked row. Each row's current state is read from the
            // server by room code rather than taken from the row.
            foreach (CheckInRoomModel checkInRoomModel in CheckInRoomModelObc)
            {
                if (checkInRoomModel.IsCheck)
                {
                    //判断房态
                    var trRoomList =
                        RoomConnect.SearchRRoom(new Model.RoomService.TRRoom() { _room_code = checkInRoomModel.RoomCode });    //获取当前房间的状态值

                    // The state checks run only when the server returns a record with a non-empty
                    // state code. The rest of this iteration also reads trRoomList[0], for the
                    // price lookups and the room _id.
                    if (trRoomList.Any() && !string.IsNullOrEmpty(trRoomList[0]._room_state_code))
                    {
                        // Rooms in state OC or OD are only collected here. The loop goes on, so
                        // every such room is named in one message after the loop.
                        if (trRoomList[0]._room_state_code.Equals(Constants.OC) || trRoomList[0]._room_state_code.Equals(Constants.OD))
                        {
                            //已入住的房间不能再入住
                            occupiedRooms += trRoomList[0]._room_no + "|";
                        }
                        else
                        {
                            // OO and OS stop the whole save at once with their own message.
                            // Because these return inside the loop, rooms already collected as
                            // occupied are not reported when a later room hits one of these
                            // states.
                            if (trRoomList[0]._room_state_code.Equals(Constants.OO))
                            {
                                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.OOTIP });
                                return;
                            }
                            if (trRoomList[0]._room_state_code.Equals(Constants.OS))
                            {
                                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.OSTIP });
                                return;
                            }
                            // A VD room asks for confirmation. Any result other than true cancels
                            // the whole save, not just this room.
                            if (trRoomList[0]._room_state_code.Equals(Constants.VD))
                            {
                                if (UMessageBox.Show(Constants.TOOLTIPTITLE, Constants.VDTIP) != true)
                                {
                                    return;
                                }
                            }

                        }
                    }



                    //1为普通房；2为钟点房；3为特价房
                    //判断是否正常标准
                    if (NormalStandard)
                    {
                        // The three standard flags are tested in this order, and the first true
                        // one sets _standard_type to 1, 2 or 3. The flags do not change inside the
                        // loop, so every room sets the same value. If no flag is true,
                        // _standard_type keeps its earlier value.
                        TuOrder._standard_type = 1;
                    }
                    //判断是否是钟点房标准，如果是，需要判断该房间类型是否支持，如果不支持则将房号添加至unsupportedRooms
                    else if (HourStandard)
                    {
                        TuOrder._standard_type = 2;
                        // An hour standard needs a price row for this standard code and the room's
                        // type code; the type code is passed in the _room_code field of the query.
                        // If no row comes back, the room number is collected for the unsupported
                        // message after the loop.
                        var trHourRoomPrice = RoomConnect.SearchRHourRoomPrice(new TRHourRoomPrice() { _z_code = SelectCheckInStandard.StandardCode, _room_code = trRoomList[0]._room_type_code });

                        if (!trHourRoomPrice.Any())
                        {
                            unsupportedRooms += trRoomList[0]._room_no + "|";
                        }
                    }
                    //判断是否是特价标准，如果是，需要判断该房间类型是否支持，如果不支持则将房号添加至unsupportedRooms
                    else if (PreferentialStandard)
                    {
                        TuOrder._standard_type = 3;
                        // Special-price standards use the same test against the plan code, and
                        // rooms without a matching row are collected the same way.
                        var specialRoomPrices = RoomConnect.SearchRSpecialRoomPrice(new TRSpecialRoomPrice() { _plan_code = SelectCheckInStandard.StandardCode, _room_code = trRoomList[0]._room_type_code });

                        if (!specialRoomPrices.Any())
                        {
                            unsupportedRooms += trRoomList[0]._room_no + "|";
                        }
                    }

                    // The room's _id comes from the server record just read, while its code and
                    // number come from the grid row. The guest and order are the row's
                    // BottomTuGuest and BottomTuOrder, which the steps below complete.
                    TUCheckIn tuCheckIn = new TUCheckIn
                    {
                        _trRoomField = new Model.UserService.TRRoom()
                        {
                            _room_code = checkInRoomModel.RoomCode,
                            _room_no = checkInRoomModel.RoomNo,
                            _id = trRoomList[0]._id
                        },
                        _tuGestField = checkInRoomModel.BottomTuGuest,
                        _tuOrderField = checkInRoomModel.BottomTuOrder

                    };

                    // Each blank field of the room guest is filled separately from MainGuest. A
                    // room guest with a name but no certificate keeps its own name and gets the
                    // main guest's number. For a team these fields can still be blank here,
                    // because MainGuest is filled from the rooms only later.
                    if (string.IsNullOrEmpty(tuCheckIn._tuGestField._name))
                    {
                        tuCheckIn._tuGestField._name = MainGuest._name;
                    }

                    if (string.IsNullOrEmpty(tuCheckIn._tuGestField._cert_no))
                    {
                        tuCheckIn._tuGestField._cert_no = MainGuest._cert_no;
                    }
                    if (tuCheckIn._tuGestField._photo == null)
                    {
                        tuCheckIn._tuGestField._photo = MainGuest._photo;
                    }

                    // Spell is recomputed for every room from the name as it stands after the fill
                    // above, so it follows a name copied from MainGuest.
                    tuCheckIn._tuGestField._spell = getPingyin.Convert(tuCheckIn._tuGestField._name, false);


                    // _sex is tested for null, so a room guest with any sex already set keeps it,
                    // including 0.
                    if (tuCheckIn._tuGestField._sex == null)
                    {
                        tuCheckIn._tuGestField._sex = MainGuest._sex;
                    }

                    if (string.IsNullOrEmpty(tuCheckIn._tuGestField._cert_type))
                    {
                        tuCheckIn._tuGestField._cert_type = MainGuest._cert_type;
                    }

                    // The per-room hand-price flag follows the row's own plan, using the same rule
                    // as the order-level flag. A row without a plan keeps its order's existing
                    // flag.
                    if (!string.IsNullOrWhiteSpace(checkInRoomModel.BottomSelectHousePlan))
                    {
                        if (checkInRoomModel.BottomSelectHousePlan.Equals(Constants.FJFASGFJ))
                            tuCheckIn._tuOrderField._is_handprice = 1; //0为自定义价格；1为正常；
                        else
                            tuCheckIn._tuOrderField._is_handprice = 0;
                    }

                    // Only ticked rows that got this far are added. A return in the state checks
                    // above discards every list built so far.
                    lTuCheckIn.Add(tuCheckIn);

                    lTuTogether.AddRange(checkInRoomModel.TuTogetherItem);
                    lTuGuest.Add(checkInRoomModel.BottomTuGuest);
                }
            }

            // Occupied rooms are reported before unsupported ones. If both lists have entries,
            // only the occupied message is shown.
            if (!string.IsNullOrWhiteSpace(occupiedRooms))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = occupiedRooms + Constants.RZTSOCOD });
                return;
            }

            // Example: if an hour standard has no price row for room 8203's type, the message is
            // "8203|" followed by the NOTSUPPSTARND text.
            if (!string.IsNullOrWhiteSpace(unsupportedRooms))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = unsupportedRooms + Constants.NOTSUPPSTARND });
                return;
            }

            // The ticked rows are captured here and reused for the door-lock step after the server
            // call. In the room array sent to CheckIn, _id comes from the row's Id, whereas the
            // TUCheckIn entries above took it from the server record.
            var listCheckInRoomModel = CheckInRoomModelObc.Where(checkRoom => checkRoom.IsCheck == true).ToList();
            var trRooms = (listCheckInRoomModel.Select(checkInRoomModel => new Model.UserService.TRRoom { _room_code = checkInRoomModel.RoomCode, _room_no = checkInRoomModel.RoomNo, _id = checkInRoomModel.Id })).ToList();

            Model.UserService.TRRoom[] trRoom = trRooms.ToArray();

            // A fresh reservation object is sent for non-reservation types. Its _order_type and
            // _order_source are still compared after the call, so those branches read whatever a
            // new TUReserve holds.
            TUReserve tuReserve = new TUReserve();//预订单

            ObservableCollection<TUReserveRoom> tuReserveRoom = new ObservableCollection<TUReserveRoom>(); //传预抵房间    

            // For reservation check-ins, the reservation and its room list come from BookingPar.
            // Only reserved rooms in state "0" whose room code matches a ticked row are sent, so
            // reserved rooms the user did not tick are left out.
            if (_checkInType == "2" || _checkInType == "4") //等于2或4的时候是预定入住 获取订单信息
            {
                tuReserve = BookingPar.DestineManagementBusModel._Reserve;
                tuReserveRoom.Clear();
                //是预定入住的时候  需要获取预订单xiagn房
                foreach (var room in BookingPar.DestineManagementBusModel._ReserveRoomList)
                {
                    if (room._ReserveRoom._state == "0")
                    {
                        // A reserved room is included when any ticked row has its room code.
                        var tickedRooms = CheckInRoomModelObc.Where(x => x.RoomCode == room._ReserveRoom._room_code && x.IsCheck == true);
                        if (tickedRooms.Count() > 0)
                            tuReserveRoom.Add(room._ReserveRoom);
                    }
                }

                //不能跨日期信用住入住
                if (tuReserve._order_type == "6")
                {
                    // Order type "6", which the code's comment marks as credit stay, may not be
                    // checked in more than a day late. yesterdayDate is midnight of the day before
                    // today, and only dates are compared. An arrival dated yesterday or today
                    // passes; one dated two days ago is refused. _in_time is cast from a nullable
                    // value, so it has to be set for these orders.
                    DateTime date = DateTime.Now;
                    date = date.AddDays(-1);
                    DateTime yesterdayDate = date.Date;
                    date = (DateTime)tuReserve._in_time;
                    if (yesterdayDate > date.Date)
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "线上信用住订单超过24小时,不允许入住!" });
                        return;
                    }
                }
            
            }


            // trRoom holds only ticked rows, so this catches a grid that has rows but none ticked.
            // The earlier count check only caught an empty grid.
            if (trRoom.Count() <= 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.NOROOM });
                return;
            }

            // tuTeam and obcSysConstant stay empty for non-team saves, but they are always passed
            // to CheckIn.
            TUTeam tuTeam = new TUTeam();

            ObservableCollection<THSysConstant> obcSysConstant = new ObservableCollection<THSysConstant>();

            if (IsTeam && CheckInRoomModelObc.Count > 0)
            {
                //如果一个客人信息没有获取到直接跳过,判断是否为团队登记，则以默认挂账方式以及需进行挂账的费用信息填入,并用第一个房间的客人信息填入
                if (string.IsNullOrWhiteSpace(MainGuest._name) || string.IsNullOrWhiteSpace((MainGuest._cert_no)))
                {
                    // A team's main guest is completed from the first ticked room whose guest has
                    // both a name and a certificate number. If no room qualifies, the team is sent
                    // with whatever MainGuest holds.
                    foreach (var roomModel in CheckInRoomModelObc)
                    {
                        if (roomModel.IsCheck && !string.IsNullOrWhiteSpace(roomModel.BottomTuGuest._name) && !string.IsNullOrWhiteSpace(roomModel.BottomTuGuest._cert_no))
                        {
                            MainGuest._name = roomModel.BottomTuGuest._name;
                            MainGuest._cert_no = roomModel.BottomTuGuest._cert_no;
                            break;
                        }
                    }
                }



                // Team fields are copied from TuOrder only after all of TuOrder's fields above
                // were set. This includes _standard_type from the room loop, which is sent in its
                // text form "1", "2" or "3".
                tuTeam._team_name = TuTeamModel._team_name;
                tuTeam._name = MainGuest._name;
                tuTeam._cred_no = MainGuest._cert_no;
                tuTeam._out_time = TuOrder._due_check_out_time;
                tuTeam._daynum = TuOrder._days;     //天数
                tuTeam._menber_no = TuOrder._member_acc_no;   //会员编号
                tuTeam._unit_acc_no = TuOrder._unit_acc_no;    //单位编号
                tuTeam._standard = TuOrder._standard;     //标准
                tuTeam._standard_type = TuOrder._standard_type.ToString();  //标准类型
                // The chained assignment stores the selected payment code both on the record sent
                // to the server and back on TuTeamModel.
                tuTeam._male_code = TuTeamModel._male_code = SelectTuMaleModel._code;      //代付类型

                // With payment code "0" (public pay, per the comment), each selected system type
                // becomes a THSysConstant that carries only its code. For any other code the list
                // is sent empty.
                if (SelectTuMaleModel._code == "0")//公付
                {
                    foreach (var constant in SelectSysTypeObc)
                    {
                        var sysConstant = new THSysConstant
                        {
                            _code = constant._code
                        };
                        obcSysConstant.Add(sysConstant);
                    }
                }
            }

            //未填写客人信息的房间使用主客人信息
            if (lTuCheckIn.Count > 0)
            {
                // Any room guest still missing a name or a certificate number is overwritten from
                // MainGuest: name, certificate, cert type, mobile, birthday, address, sex,
                // nationality and weixin. For a team, this is where rooms without their own guest
                // get the guest chosen in the team block above.
                foreach (var checkIn in lTuCheckIn)
                {
                    if (string.IsNullOrWhiteSpace(checkIn._tuGestField._name) || string.IsNullOrWhiteSpace(checkIn._tuGestField._cert_no))
                    {
                        checkIn._tuGestField._name = MainGuest._name;
                        checkIn._tuGestField._cert_no = MainGuest._cert_no;
                        checkIn._tuGestField._cert_type = MainGuest._cert_type;
                        checkIn._tuGestField._mobile = MainGuest._mobile;
                        checkIn._tuGestField._birthday = MainGuest._birthday;
                        checkIn._tuGestField._address = MainGuest._address;
                        checkIn._tuGestField._sex = MainGuest._sex;
                        checkIn._tuGestField._nationality = MainGuest._nationality;
                        checkIn._tuGestField._weixin = MainGuest._weixin;
                    }
                }
            }




            // Only the operator's IP and name are sent with the check-in.
            var tHUser = new THUser
            {
                _ip = _thUserModel._ip,
                _name = _thUserModel._name
            };


            // The value GetCheckIn returns for the final _checkInType is passed as the last
            // argument of the server call.
            var workStationNo = GetCheckIn(_checkInType);
            // Any exception from the server call or from the follow-up steps is caught below and
            // shown as its message. Nothing in this method reverses a server check-in that already
            // succeeded.
            try
            {

                // Everything goes to the server in one call: main guest, order, room array, type,
                // reservation, team, public-pay codes, reserved rooms, companions, per-room
                // check-ins, operator and the workstation value.
                var message = Model.ServiceConnect.UserConnect.CheckIn(MainGuest, TuOrder, trRoom, _checkInType, tuReserve, tuTeam, obcSysConstant.ToList(), tuReserveRoom.ToArray(), lTuTogether.ToArray(), lTuCheckIn.ToArray(), tHUser, workStationNo);

                // Only an exact match with the success text is reported as success and continues
                // to the credit, printing, deposit and lock steps. Any other text is shown as the
                // server's error.
                if (message != null)
                {
                    if (message.Equals(Constants.SUCCESS))
                    {
                        //入住结果
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.SUCCESS });

                        //判断是否是信用住   
                        if (!IsTeam && trRoom.Count() == 1)
                        {
                            // The credit steps run only for a non-team save of exactly one room.
                            // That room's order is read back by room code, and a blank TUOrder is
                            // used when none is found.
                            string credResult = null;
                            var uOrderTemp = UserConnect.SearchUOrder(new TUOrder() { _room_code = trRoom[0]._room_code });
                            var uOrder = new TUOrder();
                            if (uOrderTemp.Count > 0)
                            {
                                uOrder = uOrderTemp.First();
                            }
                            // For a credit-stay reservation ("6"), the credit check-in is
                            // requested without a prompt. A reply starting with the success text
                            // counts as success, and its text after the first three characters
                            // becomes _creditRemark; for example, a six-character reply keeps its
                            // last three characters. Any other reply is logged with the room and
                            // check-in time, clears IsCreditCheckIn so that the deposit dialog
                            // opens later, and is shown.
                            if (tuReserve._order_type == "6") //信用住入住
                            {
                                var result = Model.ServiceConnect.UserConnect.HandleCreditCheckIn(uOrder, tuReserve, CheckInRoomModelObc[0].BottomTuGuest);
                                if (!result.StartsWith(Constants.SUCCESS))
                                {
                                    // Each failure log takes its hotel, room, order and price from
                                    // the order read above, and the operator from Common.User. If
                                    // no order was found, these fields come from a blank TUOrder.
                                    TUCheckInLog log = new TUCheckInLog();
                                    log._hotel_code = uOrder._hotelcode;
                                    log._ip = Common.User.GetUser()._ip;
                                    log._name = Common.User.GetUser()._name;
                                    log._room_no = uOrder._room_no;
                                    log._order_no = uOrder._order_no;
                                    log._price = uOrder._price;
                                    log._business_type = "Y2-0";
                                    log._bigbusiness_type = Constants.LogType.入住日志;
                                    log._create_time = DateTime.Now;
           
                                    if (tuReserve._order_type == "6")
                                    {
                                        log._business_detail = "入住日志(更新信用住订单已入住状态失败:/房间号:" + log._room_no + "/入住时间：" + uOrder._check_in_time + ")";
                                        UserConnect.SaveUCheckInLog(log);
                                    }
                                    IsCreditCheckIn = false;
                                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = result });
                                }
                                else if (result.Length > 2)
                                {
                                    _creditRemark = result.Substring(3, result.Length - 3);
                                }
                            }
                            else if (flag == "1")
                            {
                                // When flag is "1", the guest's eligibility is checked first, and
                                // the reply picks the branch: the success text, "1", "0", or
                                // anything else. IsCreditCheckIn holds the user's earlier choice
                                // and decides whether to prompt, proceed or report.
                                credResult = UserConnect.CheckQualification(uOrder, CheckInRoomModelObc[0].BottomTuGuest);
                                if (credResult == Constants.SUCCESS)
                                {
                                    // Eligible guest: if credit stay was not already chosen, the
                                    // user is asked. Yes sets IsCreditCheckIn and runs the credit
                                    // call; no leaves it false. If credit stay was already chosen,
                                    // the call runs without asking.
                                    if (IsCreditCheckIn == false)
                                    {
                                        if (UMessageBox.Show(Constants.TOOLTIPTITLE, "该用户可享受信用住服务免押金、免排队、免查房、秒退房,是否使用信用住?") == true)
                                        {
                                            IsCreditCheckIn = true;
                                            var result = Model.ServiceConnect.UserConnect.HandleCreditCheckIn(uOrder, tuReserve, CheckInRoomModelObc[0].BottomTuGuest);
                                            if (!result.StartsWith(Constants.SUCCESS))
                                            {
                                                TUCheckInLog log = new TUCheckInLog();
                                                log._hotel_code = uOrder._hotelcode;
                                                log._ip = Common.User.GetUser()._ip;
                                                log._name = Common.User.GetUser()._name;
                                                log._room_no = uOrder._room_no;
                                                log._order_no = uOrder._order_no;
                                                log._price = uOrder._price;
                                                log._business_type = "Y2-0";
                                                log._bigbusiness_type = Constants.LogType.入住日志;
                                                log._create_time = DateTime.Now;
                                         
                                                if (tuReserve._order_type == "6")
                                                {
                                                    log._business_detail = "入住日志(更新信用住订单已入住状态失败:/房间号:" + log._room_no + "/入住时间：" + uOrder._check_in_time + ")";
                                                    UserConnect.SaveUCheckInLog(log);
                                                }
                                                else
                                                {
                                                    // The failure detail depends on the order type: "6"
                                                    // logs a failed state update, and other types log a
                                                    // failed creation. In this flag branch the order
                                                    // type is never "6", because that case was taken
                                                    // above, so the creation text is written.
                                                    log._business_detail = "入住日志(创建信用住订单失败:/房间号:" + log._room_no + "/入住时间：" + uOrder._check_in_time + ")";
                                                    UserConnect.SaveUCheckInLog(log);
                                                }
                                                IsCreditCheckIn = false;
                                                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = result });
                                            }
                                            else if (result.Length > 2)
                                            {
                                                _creditRemark = result.Substring(3, result.Length - 3);
                                            }
                                        }
                                        else
                                        {
                                            IsCreditCheckIn = false;
                                        }

                                    }
                                    else
                                    {
                                        // Credit stay was already chosen before saving, so the
                                        // credit call runs without a prompt, with the same failure
                                        // logging and remark handling.
                                        var result = Model.ServiceConnect.UserConnect.HandleCreditCheckIn(uOrder, tuReserve, CheckInRoomModelObc[0].BottomTuGuest);
                                        if (!result.StartsWith(Constants.SUCCESS))
                                        {
                                            TUCheckInLog log = new TUCheckInLog();
                                            log._hotel_code = uOrder._hotelcode;
                                            log._ip = Common.User.GetUser()._ip;
                                            log._name = Common.User.GetUser()._name;
                                            log._room_no = uOrder._room_no;
                                            log._order_no = uOrder._order_no;
                                            log._price = uOrder._price;
                                            log._business_type = "Y2-0";
                                            log._bigbusiness_type = Constants.LogType.入住日志;
                                            log._create_time = DateTime.Now;   
                                            if (tuReserve._order_type == "6")
                                            {
                                                log._business_detail = "入住日志(更新信用住订单已入住状态失败:/房间号:" + log._room_no + "/入住时间：" + uOrder._check_in_time + ")";
                                                UserConnect.SaveUCheckInLog(log);
                                            }
                                            else
                                            {
                                                log._business_detail = "入住日志(创建信用住订单失败:/房间号:" + log._room_no + "/入住时间：" + uOrder._check_in_time + ")";
                                                UserConnect.SaveUCheckInLog(log);
                                            }
                                            IsCreditCheckIn = false;
                                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = result });
                                        }
                                        else if (result.Length > 2)
                                        {
                                            _creditRemark = result.Substring(3, result.Length - 3);
                                        }
                                    }
                                }
                                else if (credResult == "1")
                                {
                                    // Reply "1" means the guest can use credit stay after signing.
                                    // The user is asked with that prompt, and a yes runs the same
                                    // credit call, failure log and remark handling.
                                    if (UMessageBox.Show(Constants.TOOLTIPTITLE, "该用户签约后可享受信用住服务免押金、免排队、免查房、秒退房,是否签约并使用信用住?") == true)
                                    {
                                        IsCreditCheckIn = true;
                                        var result = Model.ServiceConnect.UserConnect.HandleCreditCheckIn(uOrder, tuReserve, CheckInRoomModelObc[0].BottomTuGuest);
                                        if (!result.StartsWith(Constants.SUCCESS))
                                        {
                                            TUCheckInLog log = new TUCheckInLog();
                                            log._hotel_code = uOrder._hotelcode;
                                            log._ip = Common.User.GetUser()._ip;
                                            log._name = Common.User.GetUser()._name;
                                            log._room_no = uOrder._room_no;
                                            log._order_no = uOrder._order_no;
                                            log._price = uOrder._price;
                                            log._business_type = "Y2-0";
                                            log._bigbusiness_type = Constants.LogType.入住日志;
                                            log._create_time = DateTime.Now;
                                            if (tuReserve._order_type == "6")
                                            {
                                                log._business_detail = "入住日志(更新信用住订单已入住状态失败:/房间号:" + log._room_no + "/入住时间：" + uOrder._check_in_time + ")";
                                                UserConnect.SaveUCheckInLog(log);
                                            }
                                            else
                                            {
                                                log._business_detail = "入住日志(创建信用住订单失败:/房间号:" + log._room_no + "/入住时间：" + uOrder._check_in_time + ")";
                                                UserConnect.SaveUCheckInLog(log);
                                            }
                                            IsCreditCheckIn = false;
                                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = result });
                                        }
                                        else if (result.Length > 2)
                                        {
                                            _creditRemark = result.Substring(3, result.Length - 3);
                                        }
                                    }
                                    else
                                    {
                                        IsCreditCheckIn = false;
                                    }
                                }
                                else if (credResult == "0")
                                {
                                    // Reply "0" means no eligibility. The message appears only if
                                    // credit stay had been chosen; otherwise nothing is shown.
                                    if (IsCreditCheckIn == true)
                                    {
                                        IsCreditCheckIn = false;
                                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该用户无信用住资格,请检查" });
                                    }
                                }
                                else
                                {
                                    // Any other reply is treated as error text. It is shown and
                                    // logged only when credit stay had been chosen, and the choice
                                    // is cleared so that the deposit dialog opens.
                                    if (IsCreditCheckIn == true)
                                    {
                                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = credResult });
                                        IsCreditCheckIn = false;

                                        TUCheckInLog log = new TUCheckInLog();
                                        log._hotel_code = uOrder._hotelcode;
                                        log._ip = Common.User.GetUser()._ip;
                                        log._name = Common.User.GetUser()._name;
                                        log._room_no = uOrder._room_no;
                                        log._order_no = uOrder._order_no;
                                        log._price = uOrder._price;
                                        log._business_type = "Y2-0";
                                        log._business_detail = "入住日志(校验信用住资格失败:/房间号:" + log._room_no + "/入住时间：" + uOrder._check_in_time + ")";
                                        log._bigbusiness_type = Constants.LogType.入住日志;
                                        log._create_time = DateTime.Now;
                                        UserConnect.SaveUCheckInLog(log);
                                    }
                                }
                            }
                            else
                            {
                                // Neither a credit-stay reservation nor flag "1": a chosen credit
                                // stay is cleared and reported, so the deposit step runs as
                                // normal.
                                if (IsCreditCheckIn == true)
                                {
                                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该酒店没有签约阿里信用住,请检查" });
                                    IsCreditCheckIn = false;
                                }
                            }
                        }

                        //针对去哪儿OTA订单
                        if (tuReserve._order_source == "4")
                        {
                            //这里只需对该预订单对应的订单做处理
                            var uOrderTemp = UserConnect.SearchUOrder(new TUOrder() { _rela_code = tuReserve._order_no });
                            // The order-source "4" step runs for team and non-team saves alike.
                            // Every order whose _rela_code equals the reservation number is passed
                            // in one call. The outcome is logged either way with business type
                            // "Y2-4", using the first order found, or a blank one, for the log
                            // fields.
                            var uOrder = new TUOrder();
                            if (uOrderTemp.Count > 0)
                            {
                                uOrder = uOrderTemp.First();
                            }
                            string result = UserConnect.QunarCheckIn(uOrderTemp.ToList(), tuReserve, CheckInRoomModelObc[0].BottomTuGuest);
                            if (result == Constants.SUCCESS)
                            {
                                TUCheckInLog log = new TUCheckInLog();
                                log._hotel_code = uOrder._hotelcode;
                                log._ip = Common.User.GetUser()._ip;
                                log._name = Common.User.GetUser()._name;
                                log._room_no = uOrder._room_no;
                                log._order_no = uOrder._order_no;
                                log._price = uOrder._price;
                                log._creater = Common.User.GetUser()._name;
                                log._business_type = "Y2-4";
                                log._business_detail = "入住日志(OTA去哪儿入住" + "/入住时间：" + uOrder._check_in_time;
                                // _bigbusiness_type takes the first two characters of the business
                                // type, so "Y2-4" gives "Y2".
                                log._bigbusiness_type = log._business_type.Substring(0, 2);
                                log._create_time = DateTime.Now;
                                UserConnect.SaveUCheckInLog(log);
                            }
                            else
                            {
                                TUCheckInLog log = new TUCheckInLog();
                                log._hotel_code = uOrder._hotelcode;
                                log._ip = Common.User.GetUser()._ip;
                                log._name = Common.User.GetUser()._name;
                                log._room_no = uOrder._room_no;
                                log._order_no = uOrder._order_no;
                                log._price = uOrder._price;
                                log._creater = Common.User.GetUser()._name;
                                log._business_type = "Y2-4";
                                log._business_detail = "入住日志(OTA去哪儿入住" + "/接口调用失败,失败原因:" + result + " /入住时间：" + uOrder._check_in_time;
                                log._bigbusiness_type = log._business_type.Substring(0, 2);
                                log._create_time = DateTime.Now;
                                UserConnect.SaveUCheckInLog(log);
                            }
                        }

                        //打印登记单

                        string orderNo = "";
                        // The order of the first ticked room is read back by room number. Its
                        // RelaCode becomes orderNo, which the team deposit step uses to find the
                        // team. These lines sit before the print try block, so their exceptions
                        // reach the outer catch rather than the print message.
                        var orderRela = new AccountsOrder();
                        var orders = UserConnect.QueryUOrder(new TUOrder() { _room_no = lTuCheckIn.First()._trRoomField._room_no });
                        orderRela = orders.FirstOrDefault();
                        orderNo = orderRela.RelaCode;
                        // Printing exceptions are caught here and shown with a prefix, and the
                        // deposit and lock steps still run.
                        try
                        {
                            if (IsTeam)
                            {
                                // The PRINTKNOW constant's first value is split on carriage-return
                                // and line-feed characters, with empty entries dropped, so
                                // "a\r\nb" gives two lines. A credit remark is appended with the
                                // next number: with two lines it is added as "3." followed by the
                                // remark.
                                string str = HotelConnect.SearchHSysConstant(new Model.HotelService.THSysConstant { _code = Constants.PRINTKNOW }).FirstOrDefault()._first_value;
                                var remarks = str.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();

                                if (!string.IsNullOrWhiteSpace(_creditRemark))
                                {
                                    remarks.Add((remarks.Count + 1) + "." + _creditRemark);
                                }
                                // The team form carries the team name, the payment type name and
                                // the order's RelaCode. Room lines, times and the remark are added
                                // below from the stored order.
                                PrintDocument.PrintModel.CheckInPrintModel model = new PrintDocument.PrintModel.CheckInPrintModel()
                                {
                                    InvoiceName = "团队入住单",
                                    HotelName = User.GetHotel()._name,
                                    PrintTime = DateTime.Now.ToString("yyyy-MM-d HH:mm"),
                                    InvoiceNo = SerialNoConnect.GetBillNo("RZD"),
                                    LogoSourceA4 = CommonFun.GetHotelLogo(),
                                    SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png",
                                    LogoSource76 = CommonFun.GetHotelLogo(),
                                    QRSource76 = CommonFun.GetHotelQR(),
                                    TeamName = TuTeamModel._team_name,
                                    PublicPay = SelectTuMaleModel._name,
                                    OrderNo = orderRela.RelaCode,
                                };
                                // The order's rooms are grouped by room type title, one print line
                                // per type. Room numbers are joined with a trailing "、": starting
                                // from null, rooms 8101 and 8102 give "8101、8102、" and a count of
                                // "2".
                                var orderRooms =
                                    UserConnect.SearchAllOrderRela(new TUOrder() { _order_no = orderRela._order_no });


                                List<PrintDocument.PrintModel.BillInfo> roomInfoList =
                                    new List<PrintDocument.PrintModel.BillInfo>();
                                if (orderRooms.Count > 0)
                                {
                                    var roomTypes =
                                        orderRooms.GroupBy(x => x.RoomTypeTitle).Select(y => new { RoomTypeName = y.Key }).ToList();//按照房型分组显示

                                    foreach (var roomTypeItem in roomTypes)
                                    {
                                        PrintDocument.PrintModel.BillInfo roomInfo = new PrintDocument.PrintModel.BillInfo();
                                        string roomListStr = null;
                                        var listRoom = orderRooms.Where(orderRoom => orderRoom.RoomTypeTitle == roomTypeItem.RoomTypeName).ToList();
                                        listRoom.ForEach(room => roomListStr += room.RoomNo + "、");
                                        roomInfo.RoomType = roomTypeItem.RoomTypeName;
                                        roomInfo.RoomNo = roomListStr;
                                        roomInfo.Count = listRoom.Count.ToString();
                                        roomInfoList.Add(roomInfo);

                                    }
                                }
                                model.RoomInfoList = roomInfoList;
                                model.Cashier = Common.User.GetUser()._name;
                                model.ClientTel = MainGuest._mobile;
                                // Team arrival and departure are read from the stored order
                                // through .Value, so both times must be set on it.
                                model.Arrival = orderRela._check_in_time.Value.ToString("yyyy-MM-d HH:mm");
                                model.Departure = orderRela._due_check_out_time.Value.ToString("yyyy-MM-d HH:mm");
                                model.Remark = orderRela._remark;
                                model.ServiceGuides = remarks;
                                // The team form is printed once for the whole team, keyed by the
                                // first room's order number.
                                PrintDocument.CommonPrint.Print("TEAMRZD", new List<string> { orderRela._order_no }, false, model, "0");
                            }

                            else
                            {
                                // Outside a team, each ticked row refreshes its room state and
                                // prints its own form. The PRINTKNOW lines and the credit remark
                                // are rebuilt for each room, so the numbering is the same on every
                                // form.
                                foreach (CheckInRoomModel checkInRoomModel in CheckInRoomModelObc)
                                {
                                    if (checkInRoomModel.IsCheck)
                                    {
                                        Common.MessageEx.RefreshRoomStateEx(checkInRoomModel.RoomCode);

                                        //实体赋值
                                        if (checkInRoomModel != null)
                                        {
                                            string str = HotelConnect.SearchHSysConstant(new Model.HotelService.THSysConstant { _code = Constants.PRINTKNOW }).FirstOrDefault()._first_value;
                                            var remarks = str.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();

                                            if (!string.IsNullOrWhiteSpace(_creditRemark))
                                            {
                                                remarks.Add((remarks.Count + 1) + "." + _creditRemark);
                                            }
                                            // Only the customer field that matches the market type
                                            // text is filled: KYDW sets Company, KYZJ sets
                                            // Mediation, KYSK sets Customer, and KYHY sets the
                                            // three member fields. The rest stay null. The member
                                            // is looked up separately for the card number, the
                                            // type and the points. Arrival is the current time,
                                            // while departure comes from TuOrder.
                                            var model = new PrintDocument.PrintModel.CheckInPrintModel()
                                            {
                                                InvoiceName = "宾客入住单",
                                                HotelName = User.GetHotel()._name,
                                                PrintTime = DateTime.Now.ToString("yyyy-MM-d HH:mm"),
                                                InvoiceNo = SerialNoConnect.GetBillNo("RZD"),
                                                LogoSourceA4 = CommonFun.GetHotelLogo(),
                                                SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png",
                                                LogoSource76 = CommonFun.GetHotelLogo(),
                                                QRSource76 = CommonFun.GetHotelQR(),
                                                Address = MainGuest._address,
                                                Company = SelectCustomerType.CustName.Equals(Constants.KYDW) ? SelectCustomer.CustormerName + "(单位)" : null,
                                                Mediation = SelectCustomerType.CustName.Equals(Constants.KYZJ) ? SelectCustomer.CustormerName + "(中介)" : null,
                                                Customer = SelectCustomerType.CustName.Equals(Constants.KYSK) ? checkInRoomModel.BottomTuGuest._name + "(散客)" : null,
                                                CardID = SelectCustomerType.CustName.Equals(Constants.KYHY) ? UserConnect.SearchUMember(new TUMember { _acc_no = TuOrder._member_acc_no }).FirstOrDefault()._card_no : null,
                                                CardType = SelectCustomerType.CustName.Equals(Constants.KYHY) ? UserConnect.SearchUMemberType(new TUMemberType { _type_code = UserConnect.SearchUMember(new TUMember { _acc_no = TuOrder._member_acc_no }).FirstOrDefault()._member_type }).First()._type_name : null,
                                                AvailablePoints = SelectCustomerType.CustName.Equals(Constants.KYHY) ? UserConnect.SearchUMember(new TUMember { _acc_no = TuOrder._member_acc_no }).FirstOrDefault()._remain_point.ToString() : null,
                                                ClientName = checkInRoomModel.BottomTuGuest._name,
                                                IdNo = checkInRoomModel.BottomTuGuest._cert_no,
                                                InStandard = checkInRoomModel.BottomSelectCheckInStandard.StandardName,
                                                OrderNo = UserConnect.QueryUOrder(new TUOrder() { _room_no = checkInRoomModel.RoomNo }).FirstOrDefault()._order_no,
                                                Price = checkInRoomModel.BottomTuOrder._price.ToString(),
                                                RoomNo = checkInRoomModel.RoomNo,
                                                RoomType = checkInRoomModel.RoomType,
                                                Cashier = Common.User.GetUser()._name,
                                                ClientTel = MainGuest._mobile,
                                                Arrival = DateTime.Now.ToString("yyyy-MM-d HH:mm"),
                                                Departure = TuOrder._due_check_out_time.Value.ToString("yyyy-MM-d HH:mm"),
                                                Remark = TuOrder._remark,
                                                ServiceGuides = remarks,
                                            };

                                            // The last print argument is "1" when the first order
                                            // has a third-party order number that differs from its
                                            // own number. It is "0" otherwise, including when that
                                            // number is blank.
                                            if (orders.FirstOrDefault()._order_no != orders.FirstOrDefault()._third_order_no && !string.IsNullOrWhiteSpace(orders.FirstOrDefault()._third_order_no))
                                            {
                                                PrintDocument.CommonPrint.Print("RZD", new List<string> { orderRela._order_no }, false, model, "1");

                                            }
                                            else
                                            {
                                                PrintDocument.CommonPrint.Print("RZD", new List<string> { orderRela._order_no }, false, model, "0");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "入住单打印时异常" + ex.Message });
                        }

                        // The deposit is summed over ticked rows as the room type's first deposit
                        // plus a price deposit chosen by the standard. Example: a room type
                        // deposit of 100 and a price deposit of 200 give 300 for that room, and
                        // two such rooms give 600. The values are nullable floats, so a null from
                        // any lookup makes that room's sum null, and the total then stays null.
                        float? deposit = 0;

                        foreach (CheckInRoomModel checkInRoomModel in CheckInRoomModelObc)
                        {
                            if (checkInRoomModel.IsCheck)
                            {
                                float? roomDeposit = 0;
                                float? priceDeposit = 0;
                                float? roomTypeDeposit = 0;

                                // marketType is the CustName copied to TuOrder before the call.
                                // customerType is the price-table key found for walk-in or member
                                // guests.
                                string marketType = TuOrder._market_type;
                                string customerType = string.Empty;

                                if (NormalStandard)
                                {
                                    // The deposit source depends on the market type text. Walk-in,
                                    // member, unit and agency each read a price table first and
                                    // fall back to the room type's matching price. Any other
                                    // market type leaves priceDeposit at 0.
                                    switch (marketType)
                                    {
                                        // Walk-in guests are priced with the member type whose
                                        // _system_default is "0". If no such type is found,
                                        // priceDeposit stays 0 and no room-type fallback is tried.
                                        // The fallback passes the individual price, converted
                                        // through its string form, to GetAdvanceRoomFee.
                                        case Constants.KYSK:
                                            var memberType = UserConnect.SearchUMemberType(new TUMemberType
                                            {
                                                _system_default = "0"
                                            });
                                            if (memberType.Count > 0)
                                            {
                                                customerType = memberType.First()._type_code;
                                                var qURoomPrices = UserConnect.QueryURoomPrice(new TURoomPrice()
                                                {
                                                    _type_code = customerType,
                                                    _roomtype_code = checkInRoomModel.BottomTuOrder._room_type_code
                                                });

                                                if (qURoomPrices.Count > 0)
                                                {
                                                    priceDeposit = qURoomPrices.First()._first_deposit;
                                                }
                                                else
                                                {
                                                    var room = RoomConnect.SearchRRoomType(new TRRoomType
                                                    {
                                                        _room_type_code = checkInRoomModel.BottomTuOrder._room_type_code
                                                    });
                                                    if (room.Any())
                                                    {
                                                        var door = room[0]._individual_price;
                                                        priceDeposit = GetAdvanceRoomFee(float.Parse(door.ToString()));
                                                    }
                                                }
                                            }

                                            break;
                                        // Members are priced with their own member type. A member
                                        // account with no record leaves priceDeposit at 0, and a
                                        // missing price row falls back to the members price.
                                        case Constants.KYHY:
                                            var tuMembers = UserConnect.SearchUMember(new TUMember { _acc_no = TuOrder._member_acc_no });

                                            if (tuMembers.Count > 0)
                                            {
                                                customerType = tuMembers.First()._member_type;
                                                var qURoomPrices = UserConnect.QueryURoomPrice(new TURoomPrice()
                                                {
                                                    _type_code = customerType,
                                                    _roomtype_code = checkInRoomModel.BottomTuOrder._room_type_code
                                                });
                                                if (qURoomPrices.Count > 0)
                                                {
                                                    priceDeposit = qURoomPrices.First()._first_deposit;
                                                }
                                                else
                                                {
                                                    var room = RoomConnect.SearchRRoomType(new TRRoomType
                                                    {
                                                        _room_type_code = checkInRoomModel.BottomTuOrder._room_type_code
                                                    });
                                                    if (room.Any())
                                                    {
                                                        var door = room[0]._members_price;
                                                        priceDeposit = GetAdvanceRoomFee(float.Parse(door.ToString()));
                                                    }
                                                }
                                            }

                                            break;
                                        // Unit guests use the protocol price for the unit account
                                        // and room type, and fall back to the agreement price.
                                        case Constants.KYDW:
                                            var tuProtocolPrices = UserConnect.SearchUProtocolPrice(new TUProtocolPrice()
                                            {
                                                _archives_no = TuOrder._unit_acc_no,
                                                _room_type_code = checkInRoomModel.BottomTuOrder._room_type_code
                                            });
                                            if (tuProtocolPrices.Count > 0)
                                            {
                                                priceDeposit = tuProtocolPrices.First()._first_deposit;
                                            }
                                            else
                                            {
                                                var room = RoomConnect.SearchRRoomType(new TRRoomType
                                                {
                                                    _room_type_code = checkInRoomModel.BottomTuOrder._room_type_code
                                                });
                                                if (room.Any())
                                                {
                                                    var door = room[0]._agreement_price;
                                                    priceDeposit = GetAdvanceRoomFee(float.Parse(door.ToString()));
                                                }

                                            }

                                            break;
                                        // Agency guests use the rebate row for the agency code and
                                        // room type, and fall back to the mediation price.
                                        case Constants.KYZJ:
                                            var tuMedRakeBacks = UserConnect.SearchUMedRakeBack(new TUMedRakeBack()
                                            {
                                                _medi_code = TuOrder._medi_code,
                                                _room_type_code = checkInRoomModel.BottomTuOrder._room_type_code
                                            });
                                            if (tuMedRakeBacks.Count > 0)
                                            {
                                                priceDeposit = tuMedRakeBacks.First()._first_deposit;
                                            }
                                            else
                                            {
                                                var room = RoomConnect.SearchRRoomType(new TRRoomType
                                                {
                                                    _room_type_code = checkInRoomModel.BottomTuOrder._room_type_code
                                                });
                                                if (room.Any())
                                                {
                                                    var door = room[0]._mediation_price;
                                                    priceDeposit = GetAdvanceRoomFee(float.Parse(door.ToString()));
                                                }

                                            }
                                            break;

                                    }
                                }
                                else if (PreferentialStandard)
                                {
                                    // Special-price standards read _deposit from the plan's row
                                    // for this room type, and fall back to the individual price as
                                    // walk-ins do.
                                    var rSpecialRoomPrices = RoomConnect.SearchRSpecialRoomPrice(new TRSpecialRoomPrice
                                    {
                                        _plan_code = SelectCheckInStandard.StandardCode, //标准代码       
                                        _room_code = checkInRoomModel.BottomTuOrder._room_type_code
                                    });
                                    if (rSpecialRoomPrices.Any())
                                    {
                                        priceDeposit = rSpecialRoomPrices[0]._deposit;
                                    }
                                    else
                                    {
                                        var room = RoomConnect.SearchRRoomType(new TRRoomType
                                        {
                                            _room_type_code = checkInRoomModel.BottomTuOrder._room_type_code
                                        });
                                        if (room.Any())
                                        {
                                            var door = room[0]._individual_price;
                                            priceDeposit = GetAdvanceRoomFee(float.Parse(door.ToString()));
                                        }
                                    }
                                }
                                else if (HourStandard)
                                {
                                    // Hour standards read _deposit from the hour price row, with
                                    // the same individual-price fallback.
                                    var trHourRoomPrices = RoomConnect.SearchRHourRoomPrice(new TRHourRoomPrice
                                    {
                                        _z_code = SelectCheckInStandard.StandardCode,//标准代码     
                                        _room_code = checkInRoomModel.BottomTuOrder._room_type_code
                                    });
                                    if (trHourRoomPrices.Any())
                                    {
                                        priceDeposit = trHourRoomPrices[0]._deposit;
                                    }
                                    else
                                    {
                                        var room = RoomConnect.SearchRRoomType(new TRRoomType
                                        {
                                            _room_type_code = checkInRoomModel.BottomTuOrder._room_type_code
                                        });
                                        if (room.Any())
                                        {
                                            var door = room[0]._individual_price;
                                            priceDeposit = GetAdvanceRoomFee(float.Parse(door.ToString()));
                                        }
                                    }

                                }
                                // The room type's own first deposit is added whichever standard
                                // applied, and with no room type record it stays 0. If no standard
                                // flag is true, this is the room's whole deposit.
                                var tRRoomTypes = RoomConnect.SearchRRoomType(new TRRoomType
                                {
                                    _room_type_code = checkInRoomModel.BottomTuOrder._room_type_code
                                });
                                if (tRRoomTypes.Length > 0)
                                {
                                    roomTypeDeposit = tRRoomTypes[0]._first_deposit;
                                }
                                roomDeposit = roomTypeDeposit + priceDeposit;
                                deposit += roomDeposit;
                            }
                        }

                        //打开交押金
                        if (IsTeam)
                        {
                            // A team's deposit goes on one team account. The team is found by the
                            // RelaCode read before printing. Its market type decides which one of
                            // agency name, unit name or member card is looked up, and the others
                            // stay null.
                            var tuTeam1 = UserConnect.SearchUTeam(new TUTeam
                            {
                                _rela_code = orderNo
                            }).FirstOrDefault();
                            AccountsOrder account = new AccountsOrder
                            {
                                GroupMark = "2",
                                GroupName = tuTeam1._team_name,
                                _market_type = tuTeam1._market_type,
                                PayDeposit = deposit,
                                _name = "团队总账务",
                                MediName = tuTeam1._market_type == Constants.KYZJ ? UserConnect.SearchUMedi(new TUMedi { _medi_code = TuOrder._medi_code }).FirstOrDefault()._medi_name : null,
                                Uname = tuTeam1._market_type == Constants.KYDW ? UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _archives_no = tuTeam1._unit_acc_no }).FirstOrDefault()._name : null,
                                CardNo = tuTeam1._market_type == Constants.KYHY ? UserConnect.SearchUMember(new TUMember { _acc_no = tuTeam1._menber_no }).FirstOrDefault()._card_no : null,
                                _check_in_time = tuTeam1._in_time,
                                _due_check_out_time = tuTeam1._out_time,
                                RelaCode = tuTeam1._rela_code,
                                _address = MainGuest._address
                            };
                            // The standard name is read from the table that matches the standard
                            // type saved with the team: "1" normal standards, "2" hour rooms, "3"
                            // special rooms. Any other type leaves StandardName unset.
                            switch (tuTeam1._standard_type)
                            {
                                case "1":
                                    account.StandardName = HotelConnect.SearchHStandard(new Model.HotelService.THStandard()
                                    {
                                        _standard_code = tuTeam1._standard
                                    }).FirstOrDefault()._standard_name;
                                    break;
                                case "2":
                                    account.StandardName = RoomConnect.SearchRHourRoom(new TRHourRoom
                                    {
                                        _z_code = tuTeam1._standard
                                    }).FirstOrDefault()._z_name;
                                    break;
                                case "3":
                                    account.StandardName = RoomConnect.SearchRSpecialRoom(new TRSpecialRoom
                                    {
                                        _plan_code = tuTeam1._standard
                                    }).FirstOrDefault()._planname;
                                    break;
                            }
                            // orderRela is replaced by the team account, so the deposit dialog
                            // below works on that account instead of the printed order.
                            orderRela = account;
                        }
                        else
                        {
                            // Outside a team, the first ticked room's order is read again and
                            // carries the total deposit of all ticked rooms.
                            var customs =
                                UserConnect.QueryUOrder(new TUOrder() { _room_no = lTuCheckIn.First()._trRoomField._room_no });
                            customs.FirstOrDefault().PayDeposit = deposit;
                            orderRela = customs.FirstOrDefault();
                        }

                        // The deposit dialog is skipped only while a credit stay is in effect;
                        // every credit failure above cleared IsCreditCheckIn, so the dialog opens
                        // in those cases. ShowDialog blocks, so the door-lock step waits until the
                        // dialog closes.
                        if (!IsCreditCheckIn)
                        {
                            PayDepositCheckinWindow payDepositCheckinWindow = new PayDepositCheckinWindow(orderRela, new ObservableCollection<Accounts>(), "");
                            payDepositCheckinWindow.ShowDialog();
                        }



                        //打开锁
                        foreach (CheckInRoomModel checkInRoomModel in listCheckInRoomModel)
                        {
                            // Door cards use the rows captured before the server call. Each room
                            // is read again from the server, and the lock dialog opens only when
                            // the room has an interface code and lockIsActived is "1". Other rooms
                            // are skipped without a message.
                            DoorLockModel doorLockModel = new DoorLockModel();
                            var trRoom2 = RoomConnect.SearchRRoom(
                                new Model.RoomService.TRRoom() { _room_code = checkInRoomModel.RoomCode });

                            doorLockModel.TrRoom = trRoom2[0];
                            // The card times come from the row's own order, not from TuOrder.
                            doorLockModel.CheckInTime = checkInRoomModel.BottomTuOrder._check_in_time;
                            doorLockModel.DueCheckOutTime = checkInRoomModel.BottomTuOrder._due_check_out_time;


                            if (!string.IsNullOrWhiteSpace(trRoom2[0]._interface_code) && lockIsActived == "1")
                            {
                                Common.DoorLockProcess.ShowDoorLockUI(doorLockModel, 0);
                            }
                        }


                        // The window closes only on this success path. Every failure path above
                        // leaves it open with the entered data, so the user can correct it and
                        // save again.
                        OnCloseWindow();
                    }
                    else
                    {
                        // Any reply other than the exact success text is shown as it is, and the
                        // window stays open.
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = message });
                    }
                }
                else
                {
                    // A null reply is shown as a fixed failure text.
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "入住失败" });
                }
            }
            catch (Exception e)
            {
                // Exceptions from the call or from any follow-up step outside the print block end
                // here, and the window stays open.
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = e.Message });
            }
        }
    }
}
