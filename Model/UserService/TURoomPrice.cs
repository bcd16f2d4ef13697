/*
 * Holds one price row keyed by a member type code and a room type code: the discounted price,
 * first deposit and breakfast count for that pair. Each setter hands the inherited Set the
 * property's own name as text.
 */
namespace Model.UserService
{
    /// <summary>
    /// The price of a room type (_roomtype_code) for a member type (_type_code).
    /// </summary>
    public class TURoomPrice : NotifyObject
    {
        private string _type_codeField;
        private string _roomtype_codeField;
        private float? _discount_priceField;
        private float? _first_depositField;
        private int? _breakfast_numField;

        public string _type_code { get { return _type_codeField; } set { Set(ref _type_codeField, value, "_type_code"); } }
        public string _roomtype_code { get { return _roomtype_codeField; } set { Set(ref _roomtype_codeField, value, "_roomtype_code"); } }
        /// <summary>
        /// Nullable, so a missing discount price is not the same as a price of 0.
        /// </summary>
        public float? _discount_price { get { return _discount_priceField; } set { Set(ref _discount_priceField, value, "_discount_price"); } }
        public float? _first_deposit { get { return _first_depositField; } set { Set(ref _first_depositField, value, "_first_deposit"); } }
        public int? _breakfast_num { get { return _breakfast_numField; } set { Set(ref _breakfast_numField, value, "_breakfast_num"); } }
    }
}
