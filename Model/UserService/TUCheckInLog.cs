/*
 * Holds one check-in log row, the record SaveUCheckInLog stores: who acted (name, creater, ip),
 * where (hotel, room, order), an optional price, a business type with its broader group, a detail
 * text and a creation time.
 */
using System;

namespace Model.UserService
{
    /// <summary>
    /// A check-in log row; _business_type e.g. "Y2-0", _bigbusiness_type its first two characters.
    /// </summary>
    public class TUCheckInLog : NotifyObject
    {
        private string _hotel_codeField;
        private string _ipField;
        private string _nameField;
        private string _createrField;
        private string _room_noField;
        private string _order_noField;
        private float? _priceField;
        private string _business_typeField;
        private string _bigbusiness_typeField;
        private string _business_detailField;
        private DateTime? _create_timeField;

        public string _hotel_code { get { return _hotel_codeField; } set { Set(ref _hotel_codeField, value, "_hotel_code"); } }
        public string _ip { get { return _ipField; } set { Set(ref _ipField, value, "_ip"); } }
        public string _name { get { return _nameField; } set { Set(ref _nameField, value, "_name"); } }
        public string _creater { get { return _createrField; } set { Set(ref _createrField, value, "_creater"); } }
        public string _room_no { get { return _room_noField; } set { Set(ref _room_noField, value, "_room_no"); } }
        public string _order_no { get { return _order_noField; } set { Set(ref _order_noField, value, "_order_no"); } }
        /// <summary>
        /// _price is a float?, so a log row with no amount holds null, and amounts are kept only to
        /// float precision.
        /// </summary>
        public float? _price { get { return _priceField; } set { Set(ref _priceField, value, "_price"); } }
        public string _business_type { get { return _business_typeField; } set { Set(ref _business_typeField, value, "_business_type"); } }
        /// <summary>
        /// Nothing here derives this value from _business_type: setting one setter never touches
        /// the other, so a caller that changes one without the other leaves the two disagreeing.
        /// </summary>
        public string _bigbusiness_type { get { return _bigbusiness_typeField; } set { Set(ref _bigbusiness_typeField, value, "_bigbusiness_type"); } }
        public string _business_detail { get { return _business_detailField; } set { Set(ref _business_detailField, value, "_business_detail"); } }
        public DateTime? _create_time { get { return _create_timeField; } set { Set(ref _create_timeField, value, "_create_time"); } }
    }
}
