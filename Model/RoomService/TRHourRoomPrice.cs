namespace Model.RoomService
{
    /// <summary>
    /// The price of a room type under an hourly plan; _room_code holds the room-type code.
    /// </summary>
    public class TRHourRoomPrice : NotifyObject
    {
        private string _z_codeField;
        private string _room_codeField;
        private float? _priceField;
        private float? _depositField;

        public string _z_code { get { return _z_codeField; } set { Set(ref _z_codeField, value, "_z_code"); } }
        /// <summary>room-type code</summary>
        public string _room_code { get { return _room_codeField; } set { Set(ref _room_codeField, value, "_room_code"); } }
        public float? _price { get { return _priceField; } set { Set(ref _priceField, value, "_price"); } }
        public float? _deposit { get { return _depositField; } set { Set(ref _depositField, value, "_deposit"); } }
    }
}
