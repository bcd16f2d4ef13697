namespace Model.HotelModels
{
    /// <summary>
    /// The balance of an account (SelectHAccountsYuee).
    /// </summary>
    public class AccountsYuee : NotifyObject
    {
        private float? ZxfField;

        /// <summary>总消费: all spent on the account</summary>
        public float? Zxf { get { return ZxfField; } set { Set(ref ZxfField, value, "Zxf"); } }
    }
}
