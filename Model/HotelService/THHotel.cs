namespace Model.HotelService
{
    /// <summary>
    /// The hotel's own record.
    /// </summary>
    public class THHotel : NotifyObject
    {
        private string _hotel_codeField;
        private string _nameField;
        private string _qlyhotelcodeField;
        private int? _same_room_controlField;

        public string _hotel_code { get { return _hotel_codeField; } set { Set(ref _hotel_codeField, value, "_hotel_code"); } }
        public string _name { get { return _nameField; } set { Set(ref _nameField, value, "_name"); } }
        /// <summary>the hotel's code at the credit-stay partner</summary>
        public string _qlyhotelcode { get { return _qlyhotelcodeField; } set { Set(ref _qlyhotelcodeField, value, "_qlyhotelcode"); } }
        /// <summary>housekeeping setting: 1 = one ID number may occupy one room only</summary>
        public int? _same_room_control { get { return _same_room_controlField; } set { Set(ref _same_room_controlField, value, "_same_room_control"); } }
    }
}
