namespace Model.UserService
{
    /// <summary>
    /// One room of a check-in as it is sent to the server: the room, its guest, its order and
    /// its companions.
    /// </summary>
    public class TUCheckIn : NotifyObject
    {
        private TRRoom _trRoomFieldField;
        private TUGuest _tuGestFieldField;
        private TUOrder _tuOrderFieldField;
        private TUGuest[] _TutogethersField;

        public TRRoom _trRoomField { get { return _trRoomFieldField; } set { Set(ref _trRoomFieldField, value, "_trRoomField"); } }
        public TUGuest _tuGestField { get { return _tuGestFieldField; } set { Set(ref _tuGestFieldField, value, "_tuGestField"); } }
        public TUOrder _tuOrderField { get { return _tuOrderFieldField; } set { Set(ref _tuOrderFieldField, value, "_tuOrderField"); } }
        /// <summary>companions (slots may be null)</summary>
        public TUGuest[] _Tutogethers { get { return _TutogethersField; } set { Set(ref _TutogethersField, value, "_Tutogethers"); } }
    }
}
