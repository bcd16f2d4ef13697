/*
 * Holds one member type returned by SearchUMemberType: code, name, default flag, check-in standard
 * and hotel; a TUMember names its type through this _type_code.
 */
namespace Model.UserService
{
    /// <summary>
    /// A member type; _system_default "0" marks the default (walk-in) type, whose prices and
    /// check-in standard apply to walk-ins.
    /// </summary>
    public class TUMemberType : NotifyObject
    {
        private string _type_codeField;
        private string _type_nameField;
        /// <summary>
        /// _system_default is a string, so the default type is found by comparing with the text
        /// "0", not with a number; null never matches.
        /// </summary>
        private string _system_defaultField;
        private string _checkin_standardField;
        private string _hotel_codeField;

        public string _type_code { get { return _type_codeField; } set { Set(ref _type_codeField, value, "_type_code"); } }
        public string _type_name { get { return _type_nameField; } set { Set(ref _type_nameField, value, "_type_name"); } }
        public string _system_default { get { return _system_defaultField; } set { Set(ref _system_defaultField, value, "_system_default"); } }
        /// <summary>THStandard code</summary>
        public string _checkin_standard { get { return _checkin_standardField; } set { Set(ref _checkin_standardField, value, "_checkin_standard"); } }
        public string _hotel_code { get { return _hotel_codeField; } set { Set(ref _hotel_codeField, value, "_hotel_code"); } }
    }
}
