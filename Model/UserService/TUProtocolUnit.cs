/*
 * Describes an agreement company by its _archives_no, the same key that TUProtocolPrice rows
 * carry, along with its name, check-in standard and breakfast count. Each setter hands the
 * inherited Set the property's own name as text.
 */
namespace Model.UserService
{
    /// <summary>
    /// A company with a price agreement (协议单位).
    /// </summary>
    public class TUProtocolUnit : NotifyObject
    {
        private string _archives_noField;
        private string _nameField;
        private string _standardField;
        private int? _breakfast_numField;

        public string _archives_no { get { return _archives_noField; } set { Set(ref _archives_noField, value, "_archives_no"); } }
        public string _name { get { return _nameField; } set { Set(ref _nameField, value, "_name"); } }
        /// <summary>its check-in standard (THStandard code)</summary>
        public string _standard { get { return _standardField; } set { Set(ref _standardField, value, "_standard"); } }
        /// <summary>
        /// Nullable, so a breakfast count that is not set stays distinct from 0.
        /// </summary>
        public int? _breakfast_num { get { return _breakfast_numField; } set { Set(ref _breakfast_numField, value, "_breakfast_num"); } }
    }
}
