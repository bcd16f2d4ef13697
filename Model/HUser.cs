namespace Model
{
    /// <summary>
    /// An operator of the front desk.
    /// </summary>
    public class HUser : NotifyObject
    {
        private string _nameField;
        private string _ipField;

        public string _name { get { return _nameField; } set { Set(ref _nameField, value, "_name"); } }
        public string _ip { get { return _ipField; } set { Set(ref _ipField, value, "_ip"); } }
    }
}
