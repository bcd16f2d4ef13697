using Model.UserService;

namespace Model.UserModels
{
    /// <summary>
    /// One row of the new check-in window: the room, its order, its guest and companions (all four
    /// never null after new), with the rate plan and room-type title shown.
    /// </summary>
    public class CTUCheckIn : TUCheckIn
    {
        private string _roomPricePlan;
        private string _roomTypeName;
        private bool _isAlter;

        /// <summary>rate plan (Constants.FJFA*)</summary>
        public string RoomPricePlan
        {
            get { return _roomPricePlan; }
            set
            {
                _roomPricePlan = value;
                RaisePropertyChanged("RoomPricePlan");
            }
        }

        public string RoomTypeName
        {
            get { return _roomTypeName; }
            set
            {
                _roomTypeName = value;
                RaisePropertyChanged("RoomTypeName");
            }
        }

        public bool IsAlter
        {
            get { return _isAlter; }
            set
            {
                _isAlter = value;
                RaisePropertyChanged("IsAlter");
            }
        }

        public CTUCheckIn()
        {
            _trRoomField = new TRRoom();
            _tuOrderField = new TUOrder();
            _tuGestField = new TUGuest();
            _Tutogethers = new TUGuest[10];
        }
    }
}
