using Model.UserService;

namespace Model.UserModels
{
    /// <summary>
    /// A room of a reservation as the service returns it.
    /// </summary>
    public class ResserveRoomModel
    {
        private TUReserveRoom _reserveRoom = new TUReserveRoom();

        /// <summary>the reserved room; never null</summary>
        public TUReserveRoom _ReserveRoom
        {
            get { return _reserveRoom; }
            set { _reserveRoom = value ?? new TUReserveRoom(); }
        }

        /// <summary>the room number shown</summary>
        public string _RoomNumber { get; set; }

        /// <summary>the room-type title shown</summary>
        public string _RoomTypeTitle { get; set; }
    }
}
