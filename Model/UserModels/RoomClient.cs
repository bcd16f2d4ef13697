using Model.RoomService;

namespace Model.UserModels
{
    /// <summary>
    /// A room in the room picker: the room, the state shown and whether it is ticked.
    /// </summary>
    public class RoomClient : NotifyObject
    {
        private TRRoom _room;
        private string _rState;
        private bool _isCheck;
        private string _roomType;
        private TRRoomType _tRoomType;

        public TRRoom Room
        {
            get { return _room; }
            set { Set(ref _room, value, "Room"); }
        }

        /// <summary>room-state code shown in the picker</summary>
        public string RState
        {
            get { return _rState; }
            set { Set(ref _rState, value, "RState"); }
        }

        /// <summary>ticked; raises "IsCheck" only when the value really changes</summary>
        public bool IsCheck
        {
            get { return _isCheck; }
            set { Set(ref _isCheck, value, "IsCheck"); }
        }

        /// <summary>room-type title</summary>
        public string RoomType
        {
            get { return _roomType; }
            set { Set(ref _roomType, value, "RoomType"); }
        }

        public TRRoomType TRoomType
        {
            get { return _tRoomType; }
            set { Set(ref _tRoomType, value, "TRoomType"); }
        }
    }
}
