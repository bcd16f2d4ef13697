/*
 * Holds one past stay returned by SearchUHistoryOrder: the guest archive it belongs to, the stay's
 * account, room, room type, price, and in and out times. Each member is a reference or nullable
 * value, so missing data reads as null.
 */
using System;

namespace Model.UserService
{
    /// <summary>
    /// A past stay of a guest (_member_code = the guest archive number).
    /// </summary>
    public class TUHistoryOrder : NotifyObject
    {
        private string _member_codeField;
        private string _checkinnoField;
        private string _roomnoField;
        private string _roomtypecodeField;
        private float? _priceField;
        /// <summary>
        /// Both times are DateTime?, so a stay with no _out_time holds null there, and a
        /// length-of-stay calculation has to handle null before subtracting.
        /// </summary>
        private DateTime? _checkintimeField;
        private DateTime? _out_timeField;

        public string _member_code { get { return _member_codeField; } set { Set(ref _member_codeField, value, "_member_code"); } }
        /// <summary>the stay's account number</summary>
        public string _checkinno { get { return _checkinnoField; } set { Set(ref _checkinnoField, value, "_checkinno"); } }
        public string _roomno { get { return _roomnoField; } set { Set(ref _roomnoField, value, "_roomno"); } }
        public string _roomtypecode { get { return _roomtypecodeField; } set { Set(ref _roomtypecodeField, value, "_roomtypecode"); } }
        public float? _price { get { return _priceField; } set { Set(ref _priceField, value, "_price"); } }
        public DateTime? _checkintime { get { return _checkintimeField; } set { Set(ref _checkintimeField, value, "_checkintime"); } }
        public DateTime? _out_time { get { return _out_timeField; } set { Set(ref _out_timeField, value, "_out_time"); } }
    }
}
