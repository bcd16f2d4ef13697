/*
 * Holds one agent row returned by SearchUMedi: code, name, check-in standard and breakfast count;
 * _medi_code is the value that TUMedRakeBack._medi_code and TUOrder._medi_code hold.
 */
namespace Model.UserService
{
    /// <summary>
    /// An agent (中介).
    /// </summary>
    public class TUMedi : NotifyObject
    {
        private string _medi_codeField;
        private string _medi_nameField;
        private string _standardField;
        /// <summary>
        /// _breakfast_num is an int?, so an agent with no count holds null rather than 0.
        /// </summary>
        private int? _breakfast_numField;

        public string _medi_code { get { return _medi_codeField; } set { Set(ref _medi_codeField, value, "_medi_code"); } }
        public string _medi_name { get { return _medi_nameField; } set { Set(ref _medi_nameField, value, "_medi_name"); } }
        /// <summary>its check-in standard (THStandard code)</summary>
        public string _standard { get { return _standardField; } set { Set(ref _standardField, value, "_standard"); } }
        public int? _breakfast_num { get { return _breakfast_numField; } set { Set(ref _breakfast_numField, value, "_breakfast_num"); } }
    }
}
