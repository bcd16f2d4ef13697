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

        public string _hotel_code { get { return _hotel_codeField; } set { Set(ref _hotel_codeField, value, "_hotel_code"); } }
        public string _name { get { return _nameField; } set { Set(ref _nameField, value, "_name"); } }
        /// <summary>the hotel's code at the credit-stay partner</summary>
        public string _qlyhotelcode { get { return _qlyhotelcodeField; } set { Set(ref _qlyhotelcodeField, value, "_qlyhotelcode"); } }
    }
}
