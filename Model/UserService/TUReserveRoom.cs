/*
 * Holds one room line of a reservation: the room type booked, the room once it is assigned, and
 * its price, breakfast count and note. A reservation has one such row per room booked, joined on
 * _main_order_no.
 */
namespace Model.UserService
{
    /// <summary>
    /// A room of a reservation (_main_order_no = the reservation's _order_no); _state "0" = still to check in; a null _room_code = no room assigned yet.
    /// </summary>
    public class TUReserveRoom : NotifyObject
    {
        private string _main_order_noField;
        private string _stateField;
        private string _roomtype_codeField;
        private string _room_codeField;
        private float? _priceField;
        private int? _is_handpriceField;
        private int? _breakfastField;
        private string _remarkField;

        public string _main_order_no { get { return _main_order_noField; } set { Set(ref _main_order_noField, value, "_main_order_no"); } }
        public string _state { get { return _stateField; } set { Set(ref _stateField, value, "_state"); } }
        /// <summary>
        /// The room type booked, which can already be known while _room_code is still null.
        /// </summary>
        public string _roomtype_code { get { return _roomtype_codeField; } set { Set(ref _roomtype_codeField, value, "_roomtype_code"); } }
        public string _room_code { get { return _room_codeField; } set { Set(ref _room_codeField, value, "_room_code"); } }
        /// <summary>
        /// Nullable, so null and 0 differ. Read it together with _is_handprice to know whether it
        /// was entered by hand.
        /// </summary>
        public float? _price { get { return _priceField; } set { Set(ref _priceField, value, "_price"); } }
        /// <summary>1 = hand-set price</summary>
        public int? _is_handprice { get { return _is_handpriceField; } set { Set(ref _is_handpriceField, value, "_is_handprice"); } }
        public int? _breakfast { get { return _breakfastField; } set { Set(ref _breakfastField, value, "_breakfast"); } }
        public string _remark { get { return _remarkField; } set { Set(ref _remarkField, value, "_remark"); } }
    }
}
