/*
 * Holds one agreed price row, keyed by a company's _archives_no together with a room type code, so
 * a company has one row per room type. Each setter hands the inherited Set the property's own name
 * as text.
 */
namespace Model.UserService
{
    /// <summary>
    /// The price of a room type for a company (_archives_no).
    /// </summary>
    public class TUProtocolPrice : NotifyObject
    {
        private string _archives_noField;
        private string _room_type_codeField;
        /// <summary>
        /// Nullable, so a row can carry no deposit at all, which is not the same as a deposit of 0.
        /// </summary>
        private float? _priceField;
        private float? _first_depositField;

        public string _archives_no { get { return _archives_noField; } set { Set(ref _archives_noField, value, "_archives_no"); } }
        public string _room_type_code { get { return _room_type_codeField; } set { Set(ref _room_type_codeField, value, "_room_type_code"); } }
        public float? _price { get { return _priceField; } set { Set(ref _priceField, value, "_price"); } }
        public float? _first_deposit { get { return _first_depositField; } set { Set(ref _first_depositField, value, "_first_deposit"); } }
    }
}
