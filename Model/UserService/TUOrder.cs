using System;
namespace Model.UserService
{
    /// <summary>
    /// An order (one stay in one room). _order_type "6" = a hold (占用) on the room.
    /// </summary>
    public class TUOrder : NotifyObject
    {
        private string _order_noField;
        private string _order_typeField;
        private string _room_codeField;
        private string _room_noField;
        private string _room_type_codeField;
        private DateTime? _check_in_timeField;
        private DateTime? _due_check_out_timeField;
        private int? _daysField;
        private float? _priceField;

        public string _order_no { get { return _order_noField; } set { Set(ref _order_noField, value, "_order_no"); } }
        public string _order_type { get { return _order_typeField; } set { Set(ref _order_typeField, value, "_order_type"); } }
        public string _room_code { get { return _room_codeField; } set { Set(ref _room_codeField, value, "_room_code"); } }
        public string _room_no { get { return _room_noField; } set { Set(ref _room_noField, value, "_room_no"); } }
        public string _room_type_code { get { return _room_type_codeField; } set { Set(ref _room_type_codeField, value, "_room_type_code"); } }
        public DateTime? _check_in_time { get { return _check_in_timeField; } set { Set(ref _check_in_timeField, value, "_check_in_time"); } }
        public DateTime? _due_check_out_time { get { return _due_check_out_timeField; } set { Set(ref _due_check_out_timeField, value, "_due_check_out_time"); } }
        public int? _days { get { return _daysField; } set { Set(ref _daysField, value, "_days"); } }
        public float? _price { get { return _priceField; } set { Set(ref _priceField, value, "_price"); } }
    }
}
