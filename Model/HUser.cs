namespace Model
{
    /// <summary>
    /// An operator of the front desk.
    /// </summary>
    public class HUser : NotifyObject
    {
        private string _nameField;
        private string _ipField;
        private System.Collections.Generic.List<string> _perm_codesField;
        private int? _allow_manual_priceField;
        private int? _discount_lower_limitField;

        public string _name { get { return _nameField; } set { Set(ref _nameField, value, "_name"); } }
        public string _ip { get { return _ipField; } set { Set(ref _ipField, value, "_ip"); } }
        /// <summary>the permission codes of the operator's role (e.g. TSQX0023 = may set a room price by hand)</summary>
        public System.Collections.Generic.List<string> _perm_codes { get { return _perm_codesField; } set { Set(ref _perm_codesField, value, "_perm_codes"); } }
        /// <summary>1 = may set hand prices</summary>
        public int? _allow_manual_price { get { return _allow_manual_priceField; } set { Set(ref _allow_manual_priceField, value, "_allow_manual_price"); } }
        /// <summary>lowest hand price in tenths of the standard price (8 = 80 %)</summary>
        public int? _discount_lower_limit { get { return _discount_lower_limitField; } set { Set(ref _discount_lower_limitField, value, "_discount_lower_limit"); } }
    }
}
