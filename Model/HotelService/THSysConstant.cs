namespace Model.HotelService
{
    /// <summary>
    /// A system constant: {_code PRINTKNOW} holds the guest notice in _first_value; {_type ZJ} are
    /// the certificate types (_second_value code, _name label).
    /// </summary>
    public class THSysConstant : NotifyObject
    {
        private string _typeField;
        private string _codeField;
        private string _nameField;
        private string _first_valueField;
        private string _second_valueField;

        public string _type { get { return _typeField; } set { Set(ref _typeField, value, "_type"); } }
        public string _code { get { return _codeField; } set { Set(ref _codeField, value, "_code"); } }
        public string _name { get { return _nameField; } set { Set(ref _nameField, value, "_name"); } }
        public string _first_value { get { return _first_valueField; } set { Set(ref _first_valueField, value, "_first_value"); } }
        public string _second_value { get { return _second_valueField; } set { Set(ref _second_valueField, value, "_second_value"); } }
    }
}
