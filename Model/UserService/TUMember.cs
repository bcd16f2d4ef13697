/*
 * Holds one member account returned by SearchUMember: account and card numbers, owner name and
 * archive, member type, state and remaining points. _archives_no ties it to a TUGuest, and
 * _member_type ties it to a TUMemberType.
 */
namespace Model.UserService
{
    /// <summary>
    /// A member account of a guest archive.
    /// </summary>
    public class TUMember : NotifyObject
    {
        private string _acc_noField;
        private string _archives_noField;
        private string _card_noField;
        private string _nameField;
        private string _member_typeField;
        /// <summary>
        /// _member_state is an int?: a null state is neither 2 nor 3, so a check written as not 2
        /// and not 3 lets it through as usable.
        /// </summary>
        private int? _member_stateField;
        /// <summary>
        /// _remain_point is a float?, so point balances are held only to float precision.
        /// </summary>
        private float? _remain_pointField;

        /// <summary>member account number</summary>
        public string _acc_no { get { return _acc_noField; } set { Set(ref _acc_noField, value, "_acc_no"); } }
        /// <summary>the guest archive it belongs to</summary>
        public string _archives_no { get { return _archives_noField; } set { Set(ref _archives_noField, value, "_archives_no"); } }
        public string _card_no { get { return _card_noField; } set { Set(ref _card_noField, value, "_card_no"); } }
        public string _name { get { return _nameField; } set { Set(ref _nameField, value, "_name"); } }
        /// <summary>TUMemberType._type_code</summary>
        public string _member_type { get { return _member_typeField; } set { Set(ref _member_typeField, value, "_member_type"); } }
        /// <summary>2 or 3 = not usable</summary>
        public int? _member_state { get { return _member_stateField; } set { Set(ref _member_stateField, value, "_member_state"); } }
        public float? _remain_point { get { return _remain_pointField; } set { Set(ref _remain_pointField, value, "_remain_point"); } }
    }
}
