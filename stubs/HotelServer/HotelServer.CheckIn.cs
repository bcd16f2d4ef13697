// Stand-in for the remote hotel service: check-in. Guests, members, companies, agents and their
// prices, payers of team bills; the check-in itself (CheckIn, CheckInNew), which stores orders,
// guests, companions, teams and the log in the tables, marks the rooms occupied and the
// reservation rooms checked in; and what is read back after it (orders, relations, teams). The
// credit-stay partner is asked through its stand-in (CreditStayPartner.cs).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Model.HotelModels;
using Model.HotelService;
using Model.RoomService;
using Model.UserModels;
using Model.UserService;
using ChargeCode = Common.OperationRemindServiceReference.THSysConstant;
using OperatorUser = Common.OperationRemindServiceReference.THUser;
using RoomRow = Model.RoomService.TRRoom;

namespace HotelServer
{
    public partial class HotelData
    {
        /// <summary>guest archives (their photos are in BlobFiles: table t_u_guest, kind 宾客相片)</summary>
        public List<TUGuest> Guests = new List<TUGuest>();
        public List<TUMember> Members = new List<TUMember>();
        public List<TUMemberType> MemberTypes = new List<TUMemberType>();
        public List<TUProtocolUnit> ProtocolUnits = new List<TUProtocolUnit>();
        public List<TUMedi> Medis = new List<TUMedi>();
        /// <summary>prices per member type and room type</summary>
        public List<TURoomPrice> RoomPrices = new List<TURoomPrice>();
        /// <summary>prices per company and room type</summary>
        public List<TUProtocolPrice> ProtocolPrices = new List<TUProtocolPrice>();
        /// <summary>prices per agent and room type</summary>
        public List<TUMedRakeBack> MedRakeBacks = new List<TUMedRakeBack>();
        /// <summary>who pays a team's master bill</summary>
        public List<TUMaleModel> MaleModels = new List<TUMaleModel>();
        public List<TUTeam> Teams = new List<TUTeam>();
        /// <summary>the settlement types a company pays for a team (by relation code)</summary>
        public List<TeamCharge> TeamCharges = new List<TeamCharge>();
        /// <summary>companions, with the order of the room they stay in</summary>
        public List<TUTogether> Togethers = new List<TUTogether>();
        public List<TUCheckInLog> CheckInLogs = new List<TUCheckInLog>();
        /// <summary>past stays of the guests (_member_code = guest archive number)</summary>
        public List<TUHistoryOrder> HistoryOrders = new List<TUHistoryOrder>();
    }

    /// <summary>
    /// A settlement type that the company pays for the team with that relation code.
    /// </summary>
    public class TeamCharge
    {
        public string _rela_code;
        public string _code;
    }

    public partial class HotelServer : IUserService
    {
        private const string Success = "成功";
        private const string GuestTable = "t_u_guest";
        private const string GuestPhoto = "宾客相片";
        private const string CreditStayLine = "本次入住为信用住,免押金,离店时由信用住平台结算";

        private readonly CreditStayPartner _creditStay = new CreditStayPartner();

        #region credit-stay partner

        public string CheckAliOfflineRegistration(string hotelCode)
        {
            return _creditStay.CheckRegistration(hotelCode);
        }

        public string CheckQualification(TUOrder order, TUGuest guest)
        {
            if (guest == null || string.IsNullOrWhiteSpace(guest._cert_no))
            {
                return "客人证件号码为空,无法校验信用住资格";
            }
            return _creditStay.CheckQualification(guest._name, guest._cert_no);
        }

        /// <summary>
        /// Makes a checked-in order a credit stay. For an online credit-stay reservation
        /// (_order_type "6") the partner is told that its order checked in; otherwise the partner
        /// registers a new credit stay for the guest. On success the order becomes type "6" and the
        /// answer is "成功:" followed by the line for the slip.
        /// </summary>
        public string HandleCreditCheckIn(TUOrder order, TUReserve reserve, TUGuest guest)
        {
            lock (_data)
            {
                TUOrder row = order == null || string.IsNullOrEmpty(order._order_no) ? null : _data.Orders.FirstOrDefault(o => o._order_no == order._order_no);
                if (row == null)
                {
                    return "没有找到入住订单";
                }
                if (!CreditStayAccepted(reserve, row._order_no, guest ?? new TUGuest()))
                {
                    return reserve != null && reserve._order_type == "6"
                        ? "更新信用住订单入住状态失败:该酒店没有签约信用住"
                        : "创建信用住订单失败:该酒店没有签约信用住或客人无信用住资格";
                }
                row._order_type = "6";
                return Success + ":" + CreditStayLine;
            }
        }

        /// <summary>
        /// Asks the partner: for an online credit-stay reservation (_order_type "6") whether its
        /// order may check in, otherwise whether it registers a new credit stay for the guest.
        /// The caller holds the lock.
        /// </summary>
        private bool CreditStayAccepted(TUReserve reserve, string orderNo, TUGuest guest)
        {
            string partnerHotel = _data.Hotel == null ? null : _data.Hotel._qlyhotelcode;
            return reserve != null && reserve._order_type == "6"
                ? _creditStay.ConfirmCheckIn(partnerHotel, reserve._order_no)
                : _creditStay.RegisterStay(partnerHotel, orderNo, guest._name, guest._cert_no);
        }

        #endregion

        #region guests, members, customers and prices

        /// <summary>
        /// By example; _spell matches the guests whose spelling starts with it (any case).
        /// </summary>
        public ObservableCollection<TUGuest> SearchUGuest(TUGuest filter)
        {
            string spell = filter == null || string.IsNullOrWhiteSpace(filter._spell) ? null : filter._spell.Trim();
            return new ObservableCollection<TUGuest>(Query(_data.Guests, filter, "_spell")
                .Where(g => spell == null || (g._spell != null && g._spell.StartsWith(spell, StringComparison.OrdinalIgnoreCase))));
        }

        public ObservableCollection<MemberClient> QueryUMember(TUMember filter)
        {
            return new ObservableCollection<MemberClient>(Query(_data.Members, filter).Select(m => CopyInto(m, new MemberClient())));
        }

        public ObservableCollection<TUMember> SearchUMember(TUMember filter)
        {
            return new ObservableCollection<TUMember>(Query(_data.Members, filter));
        }

        public ObservableCollection<TUMemberType> SearchUMemberType(TUMemberType filter)
        {
            return new ObservableCollection<TUMemberType>(Query(_data.MemberTypes, filter));
        }

        public ObservableCollection<TUProtocolUnit> SearchUProtocolUnit(TUProtocolUnit filter)
        {
            return new ObservableCollection<TUProtocolUnit>(Query(_data.ProtocolUnits, filter));
        }

        public ObservableCollection<TUMedi> SearchUMedi(TUMedi filter)
        {
            return new ObservableCollection<TUMedi>(Query(_data.Medis, filter));
        }

        public ObservableCollection<TURoomPrice> QueryURoomPrice(TURoomPrice filter)
        {
            return new ObservableCollection<TURoomPrice>(Query(_data.RoomPrices, filter));
        }

        public ObservableCollection<TUProtocolPrice> SearchUProtocolPrice(TUProtocolPrice filter)
        {
            return new ObservableCollection<TUProtocolPrice>(Query(_data.ProtocolPrices, filter));
        }

        public ObservableCollection<TUMedRakeBack> SearchUMedRakeBack(TUMedRakeBack filter)
        {
            return new ObservableCollection<TUMedRakeBack>(Query(_data.MedRakeBacks, filter));
        }

        public ObservableCollection<TUMaleModel> SearchUMaleModel(TUMaleModel filter)
        {
            return new ObservableCollection<TUMaleModel>(Query(_data.MaleModels, filter));
        }

        /// <summary>
        /// By example, oldest stay first.
        /// </summary>
        public ObservableCollection<TUHistoryOrder> SearchUHistoryOrder(TUHistoryOrder filter)
        {
            return new ObservableCollection<TUHistoryOrder>(Query(_data.HistoryOrders, filter)
                .OrderBy(h => h._checkintime ?? DateTime.MinValue));
        }

        #endregion

        #region check-in

        /// <summary>
        /// The check-in window's save. checkInType "1" walk-in, "2" booking, "3" team walk-in,
        /// "4" team booking. Each TUCheckIn becomes an order (its missing members taken from
        /// mainOrder); companions go to the order of their room; rooms (the same ones as in
        /// checkIns) become occupied. Returns "成功" or the reason nothing was stored.
        /// </summary>
        public string CheckIn(TUGuest mainGuest, TUOrder mainOrder, Model.UserService.TRRoom[] rooms, string checkInType, TUReserve reserve, TUTeam team, List<ChargeCode> teamChargeCodes, TUReserveRoom[] reserveRooms, TUTogether[] companions, TUCheckIn[] checkIns, OperatorUser operatorUser, string logCode)
        {
            if ((checkIns == null || checkIns.Length == 0) && rooms != null)
            {
                checkIns = rooms.Where(r => r != null).Select(r => new TUCheckIn { _trRoomField = r, _tuGestField = mainGuest, _tuOrderField = mainOrder }).ToArray();
            }
            CheckInRequest request = new CheckInRequest
            {
                Kind = checkInType,
                MainGuest = mainGuest,
                MainOrder = mainOrder,
                Reserve = reserve,
                Team = team,
                ChargeCodes = teamChargeCodes == null ? new List<string>() : teamChargeCodes.Where(c => c != null).Select(c => c._code).ToList(),
                ReserveRooms = reserveRooms,
                CheckIns = checkIns,
                Companions = companions == null ? new List<TUTogether>() : companions.Where(c => c != null).ToList(),
                OperatorName = operatorUser == null ? null : operatorUser._name,
                OperatorIp = operatorUser == null ? null : operatorUser._ip,
                LogCode = logCode
            };
            CheckInResponse response = DoCheckIn(request);
            return response.IsSuccess ? Success : response.Result;
        }

        /// <summary>
        /// The new check-in window's save: 个人 a walk-in guest, 申请 a guest from a reservation,
        /// 团体 a walk-in team, 预订 a team from a reservation. OrderNoList[i] is the order made
        /// for checkIns[i]; credit-stay orders (_order_type "6") are registered with the partner.
        /// </summary>
        public CheckInResponse CheckInNew(CheckIntype type, TUReserve reserve, TUTeam team, TUReserveRoom[] reserveRooms, TUCheckIn[] checkIns)
        {
            string kind = type == CheckIntype.申请 ? "2" : type == CheckIntype.团体 ? "3" : type == CheckIntype.预订 ? "4" : "1";
            CheckInRequest request = new CheckInRequest
            {
                Kind = kind,
                MainGuest = checkIns != null && checkIns.Length > 0 && checkIns[0] != null ? checkIns[0]._tuGestField : null,
                Reserve = reserve,
                Team = team,
                ChargeCodes = new List<string>(),
                ReserveRooms = reserveRooms,
                CheckIns = checkIns,
                Companions = new List<TUTogether>(),
                LogCode = kind == "3" || kind == "4" ? "Y2-1" : "Y2-0"
            };
            return DoCheckIn(request);
        }

        /// <summary>
        /// What a check-in sends, for both windows.
        /// </summary>
        private class CheckInRequest
        {
            public string Kind;
            public TUGuest MainGuest;
            public TUOrder MainOrder;
            public TUReserve Reserve;
            public TUTeam Team;
            public List<string> ChargeCodes;
            public TUReserveRoom[] ReserveRooms;
            public TUCheckIn[] CheckIns;
            public List<TUTogether> Companions;
            public string OperatorName;
            public string OperatorIp;
            public string LogCode;
        }

        private static CheckInResponse Refused(string reason)
        {
            return new CheckInResponse { IsSuccess = false, Result = reason, OrderNoList = new List<string>() };
        }

        /// <summary>
        /// Checks the request against the tables, then stores everything at once: nothing is
        /// stored when a room is unknown, occupied or out of order, a team has no name, a guest no
        /// name, or the reservation is unknown or no longer waiting.
        /// </summary>
        private CheckInResponse DoCheckIn(CheckInRequest request)
        {
            bool isTeam = request.Kind == "3" || request.Kind == "4";
            bool isBooking = request.Kind == "2" || request.Kind == "4";
            if (request.Kind != "1" && request.Kind != "2" && !isTeam)
            {
                return Refused("未知的入住类型:" + request.Kind);
            }
            if (request.CheckIns == null || request.CheckIns.Length == 0 || request.CheckIns.Any(c => c == null || c._trRoomField == null || string.IsNullOrWhiteSpace(c._trRoomField._room_code)))
            {
                return Refused("请选择入住房间！");
            }

            lock (_data)
            {
                // rooms
                List<RoomRow> rooms = new List<RoomRow>();
                string occupied = "";
                foreach (TUCheckIn checkIn in request.CheckIns)
                {
                    string code = checkIn._trRoomField._room_code.Trim();
                    RoomRow room = _data.Rooms.FirstOrDefault(r => r._room_code == code);
                    if (room == null)
                    {
                        return Refused("房间不存在:" + (checkIn._trRoomField._room_no ?? code));
                    }
                    if (rooms.Contains(room))
                    {
                        return Refused(room._room_no + "房间重复入住");
                    }
                    if (room._room_state_code == "OC" || room._room_state_code == "OD")
                    {
                        occupied += room._room_no + "|";
                    }
                    else if (room._room_state_code == "OO")
                    {
                        return Refused(room._room_no + "房间为维修房，不能入住！");
                    }
                    else if (room._room_state_code == "OS")
                    {
                        return Refused(room._room_no + "房间为停用房，不能入住！");
                    }
                    rooms.Add(room);
                }
                if (occupied != "")
                {
                    return Refused(occupied + "房间已入住，不能重复入住！");
                }

                // team, reservation, guests
                if (isTeam && (request.Team == null || string.IsNullOrWhiteSpace(request.Team._team_name)))
                {
                    return Refused("团队名称不能为空！");
                }
                TUReserve storedReserve = null;
                if (isBooking)
                {
                    string reserveNo = request.Reserve == null ? null : request.Reserve._order_no;
                    storedReserve = string.IsNullOrEmpty(reserveNo) ? null : _data.Reserves.FirstOrDefault(r => r._order_no == reserveNo);
                    if (storedReserve == null)
                    {
                        return Refused("预订单不存在");
                    }
                    if (storedReserve._state != "0")
                    {
                        return Refused("预订单" + reserveNo + "已入住或已取消");
                    }
                }
                foreach (TUCheckIn checkIn in request.CheckIns)
                {
                    TUGuest guest = checkIn._tuGestField ?? request.MainGuest;
                    if (guest == null || string.IsNullOrWhiteSpace(guest._name))
                    {
                        return Refused("客人姓名不能为空！");
                    }
                }

                // store
                DateTime now = DateTime.Now;
                now = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
                string relaCode = isBooking ? storedReserve._order_no : NextSerial("RC");
                bool thirdAccepted = false;
                List<TUOrder> newOrders = new List<TUOrder>();
                int nextOrderId = _data.Orders.Count == 0 ? 1 : _data.Orders.Max(o => o._id.GetValueOrDefault()) + 1;

                for (int i = 0; i < request.CheckIns.Length; i++)
                {
                    TUCheckIn checkIn = request.CheckIns[i];
                    RoomRow room = rooms[i];
                    TUGuest guest = SaveGuest(checkIn._tuGestField ?? request.MainGuest);

                    TUOrder order = checkIn._tuOrderField == null ? new TUOrder() : Copy(checkIn._tuOrderField);
                    if (request.MainOrder != null)
                    {
                        FillMissing(order, request.MainOrder);
                    }
                    order._id = nextOrderId++;
                    order._order_no = NewOrderNo();
                    order._room_code = room._room_code;
                    order._room_no = room._room_no;
                    order._room_type_code = room._room_type_code;
                    order._hotelcode = _data.Hotel == null ? null : _data.Hotel._hotel_code;
                    order._check_in_time = now;
                    order._create_time = now;
                    order._rela_code = relaCode;
                    order._thAccountses = null;
                    order._trAutoScheme = null;
                    order._name = order._name ?? guest._name;
                    order._cred_no = order._cred_no ?? guest._cert_no;
                    order._cred_type_code = order._cred_type_code ?? guest._cert_type;
                    order._spell = order._spell ?? guest._spell;
                    order._address = order._address ?? guest._address;
                    order._email = order._email ?? guest._email;
                    order._in_creater = order._in_creater ?? request.OperatorName;
                    if (order._days == null || order._days < 1) order._days = 1;
                    order._due_check_out_time = order._due_check_out_time ?? now.Date.AddDays(order._days.Value).AddHours(12);
                    if (isBooking && order._order_source == null) order._order_source = storedReserve._order_source;

                    // a credit stay asked by the new window goes to the partner
                    if (order._order_type == "6")
                    {
                        if (CreditStayAccepted(storedReserve, order._order_no, guest))
                        {
                            thirdAccepted = true;
                        }
                        else
                        {
                            order._order_type = null;
                        }
                    }
                    newOrders.Add(order);

                    // companions of the new window come with the row
                    if (checkIn._Tutogethers != null)
                    {
                        foreach (TUGuest companion in checkIn._Tutogethers.Where(c => c != null && !string.IsNullOrWhiteSpace(c._name)))
                        {
                            TUGuest archived = SaveGuest(companion);
                            _data.Togethers.Add(new TUTogether { _roomCode = room._room_code, _name = archived._name, _spell = archived._spell, _order_no = order._order_no });
                        }
                    }

                    room._room_state_code = "OC";

                    _data.CheckInLogs.Add(new TUCheckInLog
                    {
                        _hotel_code = order._hotelcode,
                        _ip = request.OperatorIp,
                        _name = request.OperatorName,
                        _creater = request.OperatorName,
                        _room_no = order._room_no,
                        _order_no = order._order_no,
                        _price = order._price,
                        _business_type = request.LogCode,
                        _bigbusiness_type = request.LogCode == null || request.LogCode.Length < 2 ? request.LogCode : request.LogCode.Substring(0, 2),
                        _business_detail = "入住日志(" + KindText(request.Kind) + "/房间号:" + order._room_no + "/入住时间:" + now.ToString("yyyy-MM-dd HH:mm:ss") + ")",
                        _create_time = now
                    });
                }
                // the main guest is stored here unless a row above has stored it already
                if (request.MainGuest != null && !string.IsNullOrWhiteSpace(request.MainGuest._name)
                    && request.CheckIns.All(c => c._tuGestField != null && c._tuGestField != request.MainGuest))
                {
                    SaveGuest(request.MainGuest);
                }
                // the newest orders first, those of one check-in in the order they were sent
                _data.Orders.InsertRange(0, newOrders);

                // companions of the check-in window name their room
                foreach (TUTogether companion in request.Companions.Where(c => !string.IsNullOrWhiteSpace(c._name)))
                {
                    TUTogether row = Copy(companion);
                    TUOrder order = newOrders.FirstOrDefault(o => o._room_code == row._roomCode);
                    row._order_no = order == null ? null : order._order_no;
                    _data.Togethers.Add(row);
                }

                if (isTeam)
                {
                    SaveTeam(request, relaCode, now);
                }
                if (isBooking)
                {
                    MarkReservationCheckedIn(storedReserve, request.ReserveRooms, rooms);
                }

                return new CheckInResponse
                {
                    IsSuccess = true,
                    Result = "入住" + Success,
                    OrderNoList = newOrders.Select(o => o._order_no).ToList(),
                    CheckinTime = now,
                    RelaCode = relaCode,
                    ThirdIsSuceess = thirdAccepted,
                    ThirdRemark = thirdAccepted ? CreditStayLine : null
                };
            }
        }

        private static string KindText(string kind)
        {
            switch (kind)
            {
                case "2":
                    return "预订入住";
                case "3":
                    return "团体入住";
                case "4":
                    return "团体预订入住";
                default:
                    return "直接入住";
            }
        }

        /// <summary>
        /// Stores the team under the relation code (a later check-in of the same team booking
        /// updates it), with the check-in time, the customer kind of the main order when the team
        /// has none, and the settlement types the company pays.
        /// </summary>
        private void SaveTeam(CheckInRequest request, string relaCode, DateTime now)
        {
            TUTeam row = Copy(request.Team);
            TUTeam stored = _data.Teams.FirstOrDefault(t => t._rela_code == relaCode);
            row._rela_code = relaCode;
            row._in_time = stored != null && stored._in_time != null ? stored._in_time : now;
            row._isgroup = 1;
            if (string.IsNullOrEmpty(row._market_type) && request.MainOrder != null)
            {
                row._market_type = request.MainOrder._market_type;
            }
            if (string.IsNullOrEmpty(row._market_type))
            {
                row._market_type = request.CheckIns[0]._tuOrderField == null ? null : request.CheckIns[0]._tuOrderField._market_type;
            }
            if (stored != null)
            {
                _data.Teams.Remove(stored);
            }
            _data.Teams.Add(row);
            if (request.ChargeCodes.Count > 0 || stored == null)
            {
                _data.TeamCharges.RemoveAll(c => c._rela_code == relaCode);
                foreach (string code in request.ChargeCodes.Where(c => !string.IsNullOrEmpty(c)).Distinct())
                {
                    _data.TeamCharges.Add(new TeamCharge { _rela_code = relaCode, _code = code });
                }
            }
        }

        /// <summary>
        /// The waiting rooms of the reservation that were checked in (among those sent, when any
        /// were sent) become "1"; when none is left waiting, so does the reservation.
        /// </summary>
        private void MarkReservationCheckedIn(TUReserve reserve, TUReserveRoom[] sent, List<RoomRow> rooms)
        {
            List<string> codes = rooms.Select(r => r._room_code).ToList();
            if (sent != null && sent.Any(s => s != null && !string.IsNullOrEmpty(s._room_code)))
            {
                codes = codes.Where(c => sent.Any(s => s != null && s._room_code == c)).ToList();
            }
            foreach (TUReserveRoom room in _data.ReserveRooms.Where(r => r._main_order_no == reserve._order_no && r._state == "0" && codes.Contains(r._room_code)))
            {
                room._state = "1";
            }
            if (!_data.ReserveRooms.Any(r => r._main_order_no == reserve._order_no && r._state == "0"))
            {
                reserve._state = "1";
            }
        }

        /// <summary>
        /// Upserts a guest archive: found by certificate number (by name when there is none),
        /// else made with a new id and archive number; the members sent replace the stored ones;
        /// a photo sent is stored as the archive's photo. Returns the stored row. The caller holds
        /// the lock.
        /// </summary>
        private TUGuest SaveGuest(TUGuest guest)
        {
            TUGuest row;
            if (!string.IsNullOrWhiteSpace(guest._cert_no))
            {
                string certNo = guest._cert_no.Trim();
                row = _data.Guests.FirstOrDefault(g => g._cert_no == certNo);
            }
            else
            {
                row = _data.Guests.FirstOrDefault(g => string.IsNullOrEmpty(g._cert_no) && g._name == guest._name);
            }
            if (row == null)
            {
                long id = _data.Guests.Count == 0 ? 1 : _data.Guests.Max(g => g._id.GetValueOrDefault()) + 1;
                row = new TUGuest { _id = id, _archives_no = "GA" + id.ToString("D6") };
                _data.Guests.Add(row);
            }
            foreach (PropertyInfo property in typeof(TUGuest).GetProperties())
            {
                if (property.Name == "_id" || property.Name == "_archives_no" || property.Name == "_photo" || !property.CanWrite)
                {
                    continue;
                }
                object value = property.GetValue(guest, null);
                if (value != null && !"".Equals(value))
                {
                    property.SetValue(row, value is string ? ((string)value).Trim() : value, null);
                }
            }
            if (guest._photo != null && guest._photo.Length > 0)
            {
                SaveBlobFile(GuestTable, row._id.Value, GuestPhoto, guest._photo);
            }
            return row;
        }

        /// <summary>
        /// A new order number, DD + today + a running number, not yet used. The caller holds the lock.
        /// </summary>
        private string NewOrderNo()
        {
            string orderNo;
            do
            {
                orderNo = NextSerial("DD");
            }
            while (_data.Orders.Any(o => o._order_no == orderNo));
            return orderNo;
        }

        /// <summary>
        /// Fills the members of the order that are null with those of the main order, except the
        /// ones that belong to one room or one order.
        /// </summary>
        private static void FillMissing(TUOrder order, TUOrder mainOrder)
        {
            string[] own = { "_id", "_order_no", "_room_code", "_room_no", "_room_type_code", "_rela_code", "_check_in_time", "_create_time", "_thAccountses", "_trAutoScheme" };
            foreach (PropertyInfo property in typeof(TUOrder).GetProperties())
            {
                if (!property.CanWrite || own.Contains(property.Name) || property.GetValue(order, null) != null)
                {
                    continue;
                }
                property.SetValue(order, property.GetValue(mainOrder, null), null);
            }
        }

        /// <summary>
        /// Copies the members of a row into a target of a derived type.
        /// </summary>
        private static TTarget CopyInto<TSource, TTarget>(TSource row, TTarget target) where TTarget : TSource
        {
            foreach (PropertyInfo property in typeof(TSource).GetProperties())
            {
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                {
                    property.SetValue(target, property.GetValue(row, null), null);
                }
            }
            return target;
        }

        #endregion

        #region after the check-in: orders, relations, teams, log, reservations

        /// <summary>
        /// Orders by example with their account view: checked-in orders first, the newest first
        /// (so a room's current in-house order comes first). RelaCode is the relation code; a
        /// team order carries its team's name; the standard, company, agent and member card are
        /// named.
        /// </summary>
        public ObservableCollection<AccountsOrder> QueryUOrder(TUOrder filter)
        {
            lock (_data)
            {
                List<TUOrder> orders = Query(_data.Orders, filter)
                    .OrderByDescending(o => o._check_in_time != null)
                    .ThenByDescending(o => o._check_in_time ?? DateTime.MinValue)
                    .ToList();
                ObservableCollection<AccountsOrder> result = new ObservableCollection<AccountsOrder>();
                foreach (TUOrder order in orders)
                {
                    AccountsOrder row = CopyInto(order, new AccountsOrder());
                    row.RelaCode = order._rela_code;
                    TUTeam team = string.IsNullOrEmpty(order._rela_code) ? null : _data.Teams.FirstOrDefault(t => t._rela_code == order._rela_code);
                    if (team != null)
                    {
                        row.GroupName = team._team_name;
                    }
                    row.StandardName = StandardName(order._standard_type, order._standard);
                    TUMedi medi = string.IsNullOrEmpty(order._medi_code) ? null : _data.Medis.FirstOrDefault(m => m._medi_code == order._medi_code);
                    row.MediName = medi == null ? null : medi._medi_name;
                    TUProtocolUnit unit = string.IsNullOrEmpty(order._unit_acc_no) ? null : _data.ProtocolUnits.FirstOrDefault(u => u._archives_no == order._unit_acc_no);
                    row.Uname = unit == null ? null : unit._name;
                    TUMember member = string.IsNullOrEmpty(order._member_acc_no) ? null : _data.Members.FirstOrDefault(m => m._acc_no == order._member_acc_no);
                    row.CardNo = member == null ? null : member._card_no;
                    result.Add(row);
                }
                return result;
            }
        }

        /// <summary>
        /// The name of a standard by its type: 1 normal (THStandard), 2 hourly, 3 special plan.
        /// </summary>
        private string StandardName(int? standardType, string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                return null;
            }
            if (standardType == 2)
            {
                TRHourRoom hour = _data.HourRooms.FirstOrDefault(h => h._z_code == code);
                return hour == null ? null : hour._z_name;
            }
            if (standardType == 3)
            {
                TRSpecialRoom special = _data.SpecialRooms.FirstOrDefault(s => s._plan_code == code);
                return special == null ? null : special._planname;
            }
            THStandard standard = _data.Standards.FirstOrDefault(s => s._standard_code == code);
            return standard == null ? null : standard._standard_name;
        }

        /// <summary>
        /// Every order with the relation code of the order filter._order_no (itself included),
        /// with its room number and room-type title; every order when no number is given.
        /// </summary>
        public ObservableCollection<OrderRelaRoom> SearchAllOrderRela(TUOrder filter)
        {
            lock (_data)
            {
                IEnumerable<TUOrder> related = _data.Orders;
                if (filter != null && !string.IsNullOrEmpty(filter._order_no))
                {
                    TUOrder order = _data.Orders.FirstOrDefault(o => o._order_no == filter._order_no);
                    if (order == null)
                    {
                        related = new TUOrder[0];
                    }
                    else if (string.IsNullOrEmpty(order._rela_code))
                    {
                        related = new[] { order };
                    }
                    else
                    {
                        related = _data.Orders.Where(o => o._rela_code == order._rela_code);
                    }
                }
                ObservableCollection<OrderRelaRoom> result = new ObservableCollection<OrderRelaRoom>();
                foreach (TUOrder order in related)
                {
                    TRRoomType type = _data.RoomTypes.FirstOrDefault(t => t._room_type_code == order._room_type_code);
                    result.Add(new OrderRelaRoom
                    {
                        RoomNo = order._room_no,
                        RoomNumber = order._room_no,
                        RoomTypeTitle = type == null ? order._room_type_code : type._room_type_title
                    });
                }
                return result;
            }
        }

        public ObservableCollection<TUTeam> SearchUTeam(TUTeam filter)
        {
            return new ObservableCollection<TUTeam>(Query(_data.Teams, filter));
        }

        /// <summary>
        /// Appends a log row (stamped now when it has no time).
        /// </summary>
        public string SaveUCheckInLog(TUCheckInLog log)
        {
            if (log == null)
            {
                return "日志为空";
            }
            lock (_data)
            {
                TUCheckInLog row = Copy(log);
                if (row._create_time == null)
                {
                    row._create_time = DateTime.Now;
                }
                _data.CheckInLogs.Add(row);
                return Success;
            }
        }

        /// <summary>
        /// The OTA's check-in of a reservation's orders: the reservation must be an OTA order
        /// (_order_source "4") and the orders checked-in orders of that reservation.
        /// </summary>
        public string QunarCheckIn(List<TUOrder> orders, TUReserve reserve, TUGuest guest)
        {
            if (reserve == null || reserve._order_source != "4")
            {
                return "不是去哪儿订单";
            }
            if (orders == null || orders.Count == 0)
            {
                return "没有找到预订单对应的入住订单";
            }
            lock (_data)
            {
                foreach (TUOrder order in orders)
                {
                    TUOrder row = order == null ? null : _data.Orders.FirstOrDefault(o => o._order_no == order._order_no);
                    if (row == null || row._check_in_time == null || row._rela_code != reserve._order_no)
                    {
                        return "订单" + (order == null ? "" : order._order_no) + "不是该预订单的入住订单";
                    }
                }
                return Success;
            }
        }

        /// <summary>
        /// Stores the members set on the reservation with that order number.
        /// </summary>
        public string UpdateUReserve(TUReserve reserve)
        {
            if (reserve == null || string.IsNullOrEmpty(reserve._order_no))
            {
                return "预订单号为空";
            }
            lock (_data)
            {
                TUReserve row = _data.Reserves.FirstOrDefault(r => r._order_no == reserve._order_no);
                if (row == null)
                {
                    return "预订单不存在";
                }
                CopySetMembers(reserve, row, "_in_time1");
                return Success;
            }
        }

        /// <summary>
        /// Stores the members set on the reservation room (found by reservation and room code,
        /// or by reservation and room type among the rooms without a room).
        /// </summary>
        public string UpdateUReserveRoom(TUReserveRoom reserveRoom)
        {
            if (reserveRoom == null || string.IsNullOrEmpty(reserveRoom._main_order_no))
            {
                return "预订房间没有预订单号";
            }
            lock (_data)
            {
                TUReserveRoom row = !string.IsNullOrEmpty(reserveRoom._room_code)
                    ? _data.ReserveRooms.FirstOrDefault(r => r._main_order_no == reserveRoom._main_order_no && r._room_code == reserveRoom._room_code)
                    : _data.ReserveRooms.FirstOrDefault(r => r._main_order_no == reserveRoom._main_order_no && string.IsNullOrEmpty(r._room_code) && r._roomtype_code == reserveRoom._roomtype_code);
                if (row == null)
                {
                    return "预订房间不存在";
                }
                CopySetMembers(reserveRoom, row);
                return Success;
            }
        }

        /// <summary>
        /// Copies the members that are set (not null) from one row to another of the same type.
        /// </summary>
        private static void CopySetMembers<T>(T from, T to, params string[] skip)
        {
            foreach (PropertyInfo property in typeof(T).GetProperties())
            {
                if (!property.CanWrite || skip.Contains(property.Name))
                {
                    continue;
                }
                object value = property.GetValue(from, null);
                if (value != null)
                {
                    property.SetValue(to, value, null);
                }
            }
        }

        #endregion
    }
}
