// Stand-in for the remote hotel service: rooms, room types, buildings, repair plans, and the
// orders and reservations that hold rooms.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Model;
using Model.RoomService;
using Model.UserModels;
using Model.UserService;
using TRRoom = Model.RoomService.TRRoom;

namespace HotelServer
{
    public partial class HotelData
    {
        /// <summary>the day the seeded dates of the tables below are written for; they are moved to today at load</summary>
        public DateTime? RoomSeedToday;
        public List<TRRoomType> RoomTypes = new List<TRRoomType>();
        /// <summary>buildings and floors, in display order</summary>
        public List<BuildingCategory> Buildings = new List<BuildingCategory>();
        public List<TRRoom> Rooms = new List<TRRoom>();
        public List<TRRepairPlan> RepairPlans = new List<TRRepairPlan>();
        public List<TUOrder> Orders = new List<TUOrder>();
        public List<TUOrderRela> OrderRelas = new List<TUOrderRela>();
        public List<TUReserve> Reserves = new List<TUReserve>();
        public List<TUReserveRoom> ReserveRooms = new List<TUReserveRoom>();
    }

    public partial class HotelServer : IRoomService
    {
        public TRRoomType[] SearchRRoomType(TRRoomType filter)
        {
            return Query(_data.RoomTypes, filter).ToArray();
        }

        /// <summary>
        /// Every building and floor in display order (the filter has no members).
        /// </summary>
        public ObservableCollection<BuildingCategory> SearchRBuilding(TRBuilding filter)
        {
            return new ObservableCollection<BuildingCategory>(Query(_data.Buildings, null));
        }

        /// <summary>
        /// By example; _room_state_inCode ('VC','VD') keeps the rooms whose state is in that list.
        /// </summary>
        public TRRoom[] SearchRRoom(TRRoom filter)
        {
            List<string> states = null;
            if (filter != null && !string.IsNullOrWhiteSpace(filter._room_state_inCode))
            {
                states = filter._room_state_inCode.Split(',').Select(s => s.Trim().Trim('\'')).ToList();
            }
            return Query(_data.Rooms, filter, "_room_state_inCode")
                .Where(r => states == null || states.Contains(r._room_state_code))
                .ToArray();
        }

        /// <summary>
        /// By example; _where_time keeps the plans whose period (_begin_time.._end_time, a null end open) contains it.
        /// </summary>
        public ObservableCollection<TRRepairPlan> SearchRRepairPlan(TRRepairPlan filter)
        {
            DateTime? at = filter == null ? null : filter._where_time;
            return new ObservableCollection<TRRepairPlan>(Query(_data.RepairPlans, filter, "_where_time")
                .Where(p => at == null || (p._begin_time == null || p._begin_time <= at) && (p._end_time == null || at <= p._end_time)));
        }

        /// <summary>
        /// The rooms free from start to end: vacant (VC, VD), published, unlocked rooms of the type
        /// (any type when its code is empty); selectRoomType "1" adds the occupied rooms whose order
        /// is due out by the start day, marked "(预离)". Then it leaves out the rooms under a repair
        /// plan (state 2) whose period meets start..end, and the rooms assigned to a waiting
        /// reservation (state "0") that stays on a day from start's day up to end's day (end's day
        /// not included). Rooms of in-house orders are occupied, so not vacant. Sorted by room number.
        /// </summary>
        public TRRoom[] FilterRoom(DateTime start, DateTime end, TRRoomType roomType, string selectRoomType)
        {
            string typeCode = roomType == null || string.IsNullOrWhiteSpace(roomType._room_type_code) ? null : roomType._room_type_code;
            List<TRRoom> rooms = SearchRRoom(new TRRoom
            {
                _room_type_code = typeCode,
                _room_state_inCode = "'VC','VD'",
                _publish = 1,
                _lock_room = 1
            }).ToList();

            if (selectRoomType == "1")
            {
                foreach (TUOrder order in _data.Orders.Where(o => (typeCode == null || o._room_type_code == typeCode)
                    && o._due_check_out_time != null && o._due_check_out_time.Value.Date <= start.Date))
                {
                    TRRoom room = SearchRRoom(new TRRoom { _room_code = order._room_code, _room_state_inCode = "'OC','OD'" }).FirstOrDefault();
                    if (room != null && !rooms.Any(r => r._room_code == room._room_code))
                    {
                        room._room_no = room._room_no + "(预离)";
                        rooms.Add(room);
                    }
                }
            }

            List<string> held = _data.RepairPlans
                .Where(p => p._state == 2 && (p._begin_time == null || p._begin_time <= end) && (p._end_time == null || p._end_time >= start))
                .Select(p => p._room_code).ToList();
            HashSet<string> reserveNos = new HashSet<string>();
            for (DateTime day = start.Date; day < end.Date; day = day.AddDays(1))
            {
                reserveNos.UnionWith(SearchUReserve(new TUReserve { _in_time1 = day, _state = "0" }).Select(r => r._order_no));
            }
            foreach (string orderNo in reserveNos)
            {
                held.AddRange(SearchUReserveRoom(new TUReserveRoom { _main_order_no = orderNo, _state = "0", _roomtype_code = typeCode })
                    .Where(m => !string.IsNullOrWhiteSpace(m._ReserveRoom._room_code))
                    .Select(m => m._ReserveRoom._room_code));
            }

            return rooms.Where(r => !held.Contains(r._room_code))
                .OrderBy(r => r._room_no, StringComparer.Ordinal)
                .ToArray();
        }

        public ObservableCollection<TUOrder> SearchUOrder(TUOrder filter)
        {
            return new ObservableCollection<TUOrder>(Query(_data.Orders, filter));
        }

        public ObservableCollection<TUOrderRela> SearchUOrderRela(TUOrderRela filter)
        {
            return new ObservableCollection<TUOrderRela>(Query(_data.OrderRelas, filter));
        }

        /// <summary>
        /// By example; _in_time1 keeps the reservations whose stay (from the day of _in_time for
        /// _daynum nights, at least one) includes that calendar day.
        /// </summary>
        public ObservableCollection<TUReserve> SearchUReserve(TUReserve filter)
        {
            DateTime? day = filter == null || filter._in_time1 == null ? (DateTime?)null : filter._in_time1.Value.Date;
            return new ObservableCollection<TUReserve>(Query(_data.Reserves, filter, "_in_time1")
                .Where(r => day == null || r._in_time != null && r._in_time.Value.Date <= day
                    && day < r._in_time.Value.Date.AddDays(Math.Max(r._daynum ?? 1, 1))));
        }

        public ObservableCollection<ResserveRoomModel> SearchUReserveRoom(TUReserveRoom filter)
        {
            return new ObservableCollection<ResserveRoomModel>(Query(_data.ReserveRooms, filter)
                .Select(r => new ResserveRoomModel { _ReserveRoom = r }));
        }

        /// <summary>
        /// The seeded repair plans, orders and reservations keep their distance from the day they
        /// were written for (RoomSeedToday), moved so that that day is today.
        /// </summary>
        private void MoveRoomSeedDatesToToday()
        {
            if (_data.RoomSeedToday == null)
            {
                return;
            }
            TimeSpan shift = DateTime.Today - _data.RoomSeedToday.Value.Date;
            foreach (TRRepairPlan plan in _data.RepairPlans)
            {
                plan._begin_time = plan._begin_time + shift;
                plan._end_time = plan._end_time + shift;
            }
            foreach (TUOrder order in _data.Orders)
            {
                order._check_in_time = order._check_in_time + shift;
                order._due_check_out_time = order._due_check_out_time + shift;
            }
            foreach (TUReserve reserve in _data.Reserves)
            {
                reserve._in_time = reserve._in_time + shift;
                reserve._out_time = reserve._out_time + shift;
            }
            _data.RoomSeedToday = DateTime.Today;
        }
    }
}
