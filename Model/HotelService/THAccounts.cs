namespace Model.HotelService
{
    /// <summary>
    /// An account (_no = the stay's account number).
    /// </summary>
    public class THAccounts : NotifyObject
    {
        private string _noField;

        public string _no { get { return _noField; } set { Set(ref _noField, value, "_no"); } }
    }
}
