/*
 * Carries one reservation header: who booked (name, mobile, ID number), when and for how long, how
 * it was booked (type, source, group, member and company codes) and which check-in standard
 * applies. Its rooms are TUReserveRoom rows whose _main_order_no equals this _order_no. Each
 * setter hands the inherited Set the property's own name as text, so renaming a property means
 * renaming that literal too.
 */
using System;
namespace Model.UserService
{
    /// <summary>
    /// A reservation arriving at _in_time for _daynum nights; _state "0" = still to check in. _in_time1 is a query member only: a day the stay must include.
    /// </summary>
    public class TUReserve : NotifyObject
    {
        private string _order_noField;
        private string _stateField;
        private DateTime? _in_timeField;
        private int? _daynumField;
        private DateTime? _in_time1Field;
        private string _nameField;
        private string _mobileField;
        private string _cred_noField;
        private string _remarkField;
        private string _order_typeField;
        private string _order_sourceField;
        private int? _isgroupField;
        private string _groupnameField;
        private string _menber_noField;
        private string _unit_acc_noField;
        private string _medi_codeField;
        private string _standardField;
        private string _standard_typeField;
        private DateTime? _out_timeField;

        public string _order_no { get { return _order_noField; } set { Set(ref _order_noField, value, "_order_no"); } }
        /// <summary>
        /// This is a text code, not a number, so compare it against "0" and not 0 when looking for
        /// reservations still to check in.
        /// </summary>
        public string _state { get { return _stateField; } set { Set(ref _stateField, value, "_state"); } }
        public DateTime? _in_time { get { return _in_timeField; } set { Set(ref _in_timeField, value, "_in_time"); } }
        public int? _daynum { get { return _daynumField; } set { Set(ref _daynumField, value, "_daynum"); } }
        /// <summary>
        /// Example of the query rule: a reservation arriving on the 10th for 3 nights covers the
        /// 10th, 11th and 12th, so an _in_time1 on the 11th matches it.
        /// </summary>
        public DateTime? _in_time1 { get { return _in_time1Field; } set { Set(ref _in_time1Field, value, "_in_time1"); } }
        public string _name { get { return _nameField; } set { Set(ref _nameField, value, "_name"); } }
        public string _mobile { get { return _mobileField; } set { Set(ref _mobileField, value, "_mobile"); } }
        public string _cred_no { get { return _cred_noField; } set { Set(ref _cred_noField, value, "_cred_no"); } }
        public string _remark { get { return _remarkField; } set { Set(ref _remarkField, value, "_remark"); } }
        /// <summary>"6" = an online credit-stay order</summary>
        public string _order_type { get { return _order_typeField; } set { Set(ref _order_typeField, value, "_order_type"); } }
        /// <summary>"4" = an OTA order</summary>
        public string _order_source { get { return _order_sourceField; } set { Set(ref _order_sourceField, value, "_order_source"); } }
        /// <summary>1 = group booking</summary>
        public int? _isgroup { get { return _isgroupField; } set { Set(ref _isgroupField, value, "_isgroup"); } }
        public string _groupname { get { return _groupnameField; } set { Set(ref _groupnameField, value, "_groupname"); } }
        /// <summary>member account</summary>
        public string _menber_no { get { return _menber_noField; } set { Set(ref _menber_noField, value, "_menber_no"); } }
        public string _unit_acc_no { get { return _unit_acc_noField; } set { Set(ref _unit_acc_noField, value, "_unit_acc_no"); } }
        public string _medi_code { get { return _medi_codeField; } set { Set(ref _medi_codeField, value, "_medi_code"); } }
        /// <summary>
        /// A text code read together with _standard_type, which separates normal, hourly and
        /// special standards.
        /// </summary>
        public string _standard { get { return _standardField; } set { Set(ref _standardField, value, "_standard"); } }
        /// <summary>"1" normal, "2" hourly, "3" special</summary>
        public string _standard_type { get { return _standard_typeField; } set { Set(ref _standard_typeField, value, "_standard_type"); } }
        /// <summary>
        /// Stored separately from _in_time and _daynum. Nothing in this class keeps the three
        /// consistent, so code that edits one must also update the others.
        /// </summary>
        public DateTime? _out_time { get { return _out_timeField; } set { Set(ref _out_timeField, value, "_out_time"); } }
    }
}
