namespace Model.HotelService
{
    /// <summary>
    /// A settlement (charge) type, billed to a team when the company pays.
    /// </summary>
    public class THSettlement : NotifyObject
    {
        private string _codeField;
        private string _nameField;

        public string _code { get { return _codeField; } set { Set(ref _codeField, value, "_code"); } }
        public string _name { get { return _nameField; } set { Set(ref _nameField, value, "_name"); } }
    }
}
