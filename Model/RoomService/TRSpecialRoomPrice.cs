namespace Model.RoomService
{
    /// <summary>
    /// The price of a room type under a special-price plan; _room_code holds the room-type code.
    /// </summary>
    public class TRSpecialRoomPrice : NotifyObject
    {
        private string _plan_codeField;
        private string _room_codeField;
        private float? _full_priceField;
        private float? _depositField;

        public string _plan_code { get { return _plan_codeField; } set { Set(ref _plan_codeField, value, "_plan_code"); } }
        /// <summary>room-type code</summary>
        public string _room_code { get { return _room_codeField; } set { Set(ref _room_codeField, value, "_room_code"); } }
        public float? _full_price { get { return _full_priceField; } set { Set(ref _full_priceField, value, "_full_price"); } }
        public float? _deposit { get { return _depositField; } set { Set(ref _depositField, value, "_deposit"); } }
    }
}
