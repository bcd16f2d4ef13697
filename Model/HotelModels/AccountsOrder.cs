using Model.UserService;

namespace Model.HotelModels
{
    /// <summary>
    /// An order with its account view, as QueryUOrder returns it and the deposit dialog takes it;
    /// GroupMark "2" = a team's master account.
    /// </summary>
    public class AccountsOrder : TUOrder
    {
        private string RelaCodeField;
        private string GroupMarkField;
        private string GroupNameField;
        private string StandardNameField;
        private string MediNameField;
        private string UnameField;
        private string CardNoField;
        private float? PayDepositField;

        /// <summary>relation code shared by the orders of one check-in</summary>
        public string RelaCode { get { return RelaCodeField; } set { Set(ref RelaCodeField, value, "RelaCode"); } }
        public string GroupMark { get { return GroupMarkField; } set { Set(ref GroupMarkField, value, "GroupMark"); } }
        public string GroupName { get { return GroupNameField; } set { Set(ref GroupNameField, value, "GroupName"); } }
        public string StandardName { get { return StandardNameField; } set { Set(ref StandardNameField, value, "StandardName"); } }
        /// <summary>agent name</summary>
        public string MediName { get { return MediNameField; } set { Set(ref MediNameField, value, "MediName"); } }
        /// <summary>company name</summary>
        public string Uname { get { return UnameField; } set { Set(ref UnameField, value, "Uname"); } }
        /// <summary>member card number</summary>
        public string CardNo { get { return CardNoField; } set { Set(ref CardNoField, value, "CardNo"); } }
        /// <summary>the deposit to take</summary>
        public float? PayDeposit { get { return PayDepositField; } set { Set(ref PayDepositField, value, "PayDeposit"); } }
    }
}
