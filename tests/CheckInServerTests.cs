/*
 * Drives one check-in through the stub server and then reads back what it stored: the order
 * (through two order queries), the room's state and the guest's archive number. A second check-in
 * with the same room is then expected to fail with a message naming the room and to leave a single
 * order. The using aliases pick which of the same-named contract types the test means.
 */
using System.Collections.Generic;
using System.Linq;
using Common.OperationRemindServiceReference;
using HotelServer;
using Model.HotelModels;
using Model.HotelService;
using Model.UserService;
using Xunit;
using RoomRow = Model.RoomService.TRRoom;
using THSysConstant = Common.OperationRemindServiceReference.THSysConstant;
using THUser = Common.OperationRemindServiceReference.THUser;

namespace Tests
{
    public class CheckInServerTests
    {
        [Fact]
        public void CheckInStoresTheOrderOccupiesTheRoomAndRefusesASecondCheckIn()
        {
            HotelData data = new HotelData();
            data.Hotel = new THHotel { _hotel_code = "H1" };
            // The room starts as VC; the check below expects OC after check-in.
            data.Rooms.Add(new RoomRow { _room_code = "R1", _room_no = "101", _room_type_code = "SR", _room_state_code = "VC" });
            HotelServer.HotelServer server = new HotelServer.HotelServer(data);
            TUGuest guest = new TUGuest { _name = "张三", _spell = "ZS", _cert_type = "0", _cert_no = "110101199001011234" };
            TUOrder order = new TUOrder { _price = 298, _days = 1 };
            TRRoom room = new TRRoom { _room_code = "R1", _room_no = "101" };
            TUCheckIn[] rows = { new TUCheckIn { _trRoomField = room, _tuGestField = guest, _tuOrderField = order } };

            // The returned string is the result message; "成功" is compared as the success value.
            string first = server.CheckIn(guest, order, new[] { room }, "1", new TUReserve(), new TUTeam(), new List<THSysConstant>(),
                new TUReserveRoom[0], new TUTogether[0], rows, new THUser { _name = "前台一" }, "Y2-0");

            Assert.Equal("成功", first);
            // Querying by room number expects the order to carry the room code R1 taken from the
            // room row, the price and a check-in time.
            AccountsOrder stored = server.QueryUOrder(new TUOrder { _room_no = "101" }).Single();
            Assert.Equal("R1", stored._room_code);
            Assert.Equal(298f, stored._price);
            Assert.NotNull(stored._check_in_time);
            // SearchUOrder by room code must find the same order number as QueryUOrder by room
            // number.
            Assert.Equal(stored._order_no, server.SearchUOrder(new TUOrder { _room_code = "R1" }).First()._order_no);
            Assert.Equal("OC", server.SearchRRoom(new RoomRow { _room_code = "R1" }).Single()._room_state_code);
            // The lowercase "z" matches the guest spelled "ZS", so the spell search is expected to
            // match a case-insensitive prefix; the first archive number is GA000001.
            Assert.Equal("GA000001", server.SearchUGuest(new TUGuest { _spell = "z" }).Single()._archives_no);

            string second = server.CheckIn(guest, order, new[] { room }, "1", new TUReserve(), new TUTeam(), new List<THSysConstant>(),
                new TUReserveRoom[0], new TUTogether[0], rows, new THUser { _name = "前台一" }, "Y2-0");

            // The refusal is a message that names room 101 rather than an exception.
            Assert.NotEqual("成功", second);
            Assert.Contains("101", second);
            // The refused check-in must not add a second order for the room.
            Assert.Single(server.QueryUOrder(new TUOrder { _room_no = "101" }));
        }
    }
}
