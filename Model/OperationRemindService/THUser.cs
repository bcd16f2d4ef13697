using Model;

namespace Common.OperationRemindServiceReference
{
    /// <summary>
    /// The operator as the check-in save sends it (UserConnect.CheckIn's operatorUser).
    /// </summary>
    public class THUser : NotifyObject
    {
        private string _ipField;
        private string _nameField;

        public string _ip { get { return _ipField; } set { Set(ref _ipField, value, "_ip"); } }
        public string _name { get { return _nameField; } set { Set(ref _nameField, value, "_name"); } }
    }
}
