/*
 * Holds one deposit payment, the type that SaveUDeposit stores and SearchUDeposit returns; several
 * rows may belong to one order, each with its order number or relation code, room, payer name,
 * payment way, amount, remark, creator and time.
 */
using System;

namespace Model.UserService
{
    /// <summary>
    /// A deposit (押金) taken for an order at check-in: one row per payment.
    /// </summary>
    public class TUDeposit : NotifyObject
    {
        private int? _idField;
        private string _order_noField;
        /// <summary>
        /// _rela_code lets a deposit be keyed to a whole check-in rather than one order, since
        /// SaveUDeposit takes either key.
        /// </summary>
        private string _rela_codeField;
        private string _room_noField;
        private string _nameField;
        private string _pay_wayField;
        private float? _moneyField;
        private string _remarkField;
        private string _createrField;
        private DateTime? _create_timeField;

        public int? _id { get { return _idField; } set { Set(ref _idField, value, "_id"); } }
        public string _order_no { get { return _order_noField; } set { Set(ref _order_noField, value, "_order_no"); } }
        public string _rela_code { get { return _rela_codeField; } set { Set(ref _rela_codeField, value, "_rela_code"); } }
        public string _room_no { get { return _room_noField; } set { Set(ref _room_noField, value, "_room_no"); } }
        public string _name { get { return _nameField; } set { Set(ref _nameField, value, "_name"); } }
        public string _pay_way { get { return _pay_wayField; } set { Set(ref _pay_wayField, value, "_pay_way"); } }
        /// <summary>
        /// _money is a float?, and SaveUDeposit takes only a positive amount, so null, 0 or a
        /// negative value is outside what it accepts.
        /// </summary>
        public float? _money { get { return _moneyField; } set { Set(ref _moneyField, value, "_money"); } }
        public string _remark { get { return _remarkField; } set { Set(ref _remarkField, value, "_remark"); } }
        public string _creater { get { return _createrField; } set { Set(ref _createrField, value, "_creater"); } }
        public DateTime? _create_time { get { return _create_timeField; } set { Set(ref _create_timeField, value, "_create_time"); } }
    }
}
