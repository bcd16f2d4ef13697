/*
 * Holds one agent and room type price row returned by SearchUMedRakeBack; an agent's price for a
 * room type is the row whose _medi_code and _room_type_code both match.
 */
namespace Model.UserService
{
    /// <summary>
    /// The price of a room type for an agent (_medi_code).
    /// </summary>
    public class TUMedRakeBack : NotifyObject
    {
        private string _medi_codeField;
        private string _room_type_codeField;
        private float? _room_priceField;
        /// <summary>
        /// _first_deposit is a float? kept beside the price, so null means no amount was given.
        /// </summary>
        private float? _first_depositField;

        public string _medi_code { get { return _medi_codeField; } set { Set(ref _medi_codeField, value, "_medi_code"); } }
        public string _room_type_code { get { return _room_type_codeField; } set { Set(ref _room_type_codeField, value, "_room_type_code"); } }
        public float? _room_price { get { return _room_priceField; } set { Set(ref _room_priceField, value, "_room_price"); } }
        public float? _first_deposit { get { return _first_depositField; } set { Set(ref _first_depositField, value, "_first_deposit"); } }
    }
}
