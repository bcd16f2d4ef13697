using Model;

namespace Common.OperationRemindServiceReference
{
    /// <summary>
    /// The settlement-type code of a team charge as the check-in save sends it
    /// (UserConnect.CheckIn's teamChargeCodes).
    /// </summary>
    public class THSysConstant : NotifyObject
    {
        private string _codeField;

        public string _code { get { return _codeField; } set { Set(ref _codeField, value, "_code"); } }
    }
}
