/*
 * Checks that FilterRoom keeps, out of four rooms of the same type, only the one with no reason to
 * be taken. The other three are each blocked differently: a repair plan covering the stay, a
 * reservation of the room arriving during the stay, and an order that occupies it.
 */
using System;
using System.Linq;
using HotelServer;
using Model.RoomService;
using Model.UserService;
using TRRoom = Model.RoomService.TRRoom;
using Xunit;

namespace Tests
{
    public class RoomTests
    {
        private static TRRoom Room(string code, string state)
        {
            // Every room gets the same type, building, floor, publish and lock values, so only the
            // state and the added plans, reservations and orders tell them apart.
            return new TRRoom { _room_code = code, _room_no = code, _room_type_code = "SR", _building = "B1", _floor = "F1", _room_state_code = state, _publish = 1, _lock_room = 1 };
        }

        [Fact]
        public void FilterRoomLeavesOutRepairedReservedAndOccupiedRooms()
        {
            DateTime today = DateTime.Today;
            HotelData data = new HotelData();
            data.Rooms.Add(Room("101", "VC"));
            data.Rooms.Add(Room("102", "VC"));
            data.Rooms.Add(Room("103", "VD"));
            data.Rooms.Add(Room("104", "OC"));
            // The repair runs from yesterday to tomorrow, across the whole requested stay.
            data.RepairPlans.Add(new TRRepairPlan { _room_code = "102", _state = 2, _begin_time = today.AddDays(-1), _end_time = today.AddDays(1) });
            // The reservation arrives at 18:00 today for one night, inside the 14:00-to-14:00 stay
            // asked for below.
            data.Reserves.Add(new TUReserve { _order_no = "Y1", _state = "0", _in_time = today.AddHours(18), _daynum = 1 });
            data.ReserveRooms.Add(new TUReserveRoom { _main_order_no = "Y1", _state = "0", _roomtype_code = "SR", _room_code = "103" });
            // The order holds room 104 from yesterday until two days from now.
            data.Orders.Add(new TUOrder { _order_no = "O1", _room_code = "104", _room_type_code = "SR", _check_in_time = today.AddDays(-1), _due_check_out_time = today.AddDays(2) });

            TRRoom[] rooms = new HotelServer.HotelServer(data).FilterRoom(today.AddHours(14), today.AddHours(14).AddDays(1), new TRRoomType(), "2");

            // Room 103 is dropped although its state VD is not occupied, because of the
            // reservation.
            Assert.Equal(new[] { "101" }, rooms.Select(r => r._room_code).ToArray());
        }
    }
}
