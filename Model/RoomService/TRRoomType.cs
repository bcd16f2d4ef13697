/*
 * The room type's data contract: code and title, one nullable list price for each kind of guest
 * (individual, member, agreement, mediation, hourly, market) and a first deposit. Each setter
 * raises PropertyChanged through NotifyObject.Set when the value changes.
 */
namespace Model.RoomService
{
    /// <summary>
    /// A room type with its list prices by kind of guest and its fixed first deposit.
    /// </summary>
    public class TRRoomType : NotifyObject
    {
        /// <summary>
        /// Other contracts hold this code as _room_type_code on TRRoom and as _room_code on
        /// TRHourRoomPrice and TRSpecialRoomPrice.
        /// </summary>
        private string _room_type_codeField;
        private string _room_type_titleField;
        /// <summary>
        /// The prices are float?, so null means no price is set; any sum with a null operand is
        /// null, not zero.
        /// </summary>
        private float? _individual_priceField;
        private float? _members_priceField;
        private float? _agreement_priceField;
        private float? _mediation_priceField;
        private float? _hours_priceField;
        private float? _market_priceField;
        private float? _first_depositField;

        public string _room_type_code { get { return _room_type_codeField; } set { Set(ref _room_type_codeField, value, "_room_type_code"); } }
        public string _room_type_title { get { return _room_type_titleField; } set { Set(ref _room_type_titleField, value, "_room_type_title"); } }
        public float? _individual_price { get { return _individual_priceField; } set { Set(ref _individual_priceField, value, "_individual_price"); } }
        public float? _members_price { get { return _members_priceField; } set { Set(ref _members_priceField, value, "_members_price"); } }
        public float? _agreement_price { get { return _agreement_priceField; } set { Set(ref _agreement_priceField, value, "_agreement_price"); } }
        public float? _mediation_price { get { return _mediation_priceField; } set { Set(ref _mediation_priceField, value, "_mediation_price"); } }
        public float? _hours_price { get { return _hours_priceField; } set { Set(ref _hours_priceField, value, "_hours_price"); } }
        public float? _market_price { get { return _market_priceField; } set { Set(ref _market_priceField, value, "_market_price"); } }
        public float? _first_deposit { get { return _first_depositField; } set { Set(ref _first_depositField, value, "_first_deposit"); } }
    }
}
