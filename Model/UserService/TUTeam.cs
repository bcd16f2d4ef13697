/*
 * Carries the header of a team check-in: the team's name, the main guest's identity and contact
 * details, how the stay is classed (channel, market type, member, company and standard) and its
 * dates and length. Many members match TUReserve in name and type, including the same
 * _standard_type codes. Each setter hands the inherited Set the property's own name as text, so a
 * renamed property needs its literal renamed too.
 */
using System;

namespace Model.UserService
{
    /// <summary>
    /// A team (group) check-in; _rela_code links it to its orders.
    /// </summary>
    public class TUTeam : NotifyObject
    {
        private string _team_nameField;
        private string _nameField;
        private string _cred_noField;
        private string _mobileField;
        private string _channelField;
        private string _male_codeField;
        private string _menber_noField;
        private string _market_typeField;
        private string _unit_acc_noField;
        private string _standard_typeField;
        private string _standardField;
        private string _rela_codeField;
        private string _remarkField;
        private DateTime? _in_timeField;
        private DateTime? _out_timeField;
        private int? _daynumField;
        private int? _isgroupField;

        /// <summary>
        /// The team's own name, kept separate from _name, which is the main guest.
        /// </summary>
        public string _team_name { get { return _team_nameField; } set { Set(ref _team_nameField, value, "_team_name"); } }
        /// <summary>main guest</summary>
        public string _name { get { return _nameField; } set { Set(ref _nameField, value, "_name"); } }
        /// <summary>
        /// The main guest's ID number, paired with _name and _mobile.
        /// </summary>
        public string _cred_no { get { return _cred_noField; } set { Set(ref _cred_noField, value, "_cred_no"); } }
        public string _mobile { get { return _mobileField; } set { Set(ref _mobileField, value, "_mobile"); } }
        public string _channel { get { return _channelField; } set { Set(ref _channelField, value, "_channel"); } }
        /// <summary>TUMaleModel._code</summary>
        public string _male_code { get { return _male_codeField; } set { Set(ref _male_codeField, value, "_male_code"); } }
        /// <summary>member account</summary>
        public string _menber_no { get { return _menber_noField; } set { Set(ref _menber_noField, value, "_menber_no"); } }
        /// <summary>customer kind (KY* text)</summary>
        public string _market_type { get { return _market_typeField; } set { Set(ref _market_typeField, value, "_market_type"); } }
        /// <summary>company or agent code</summary>
        public string _unit_acc_no { get { return _unit_acc_noField; } set { Set(ref _unit_acc_noField, value, "_unit_acc_no"); } }
        /// <summary>"1" normal, "2" hourly, "3" special</summary>
        public string _standard_type { get { return _standard_typeField; } set { Set(ref _standard_typeField, value, "_standard_type"); } }
        /// <summary>
        /// The standard code, read together with _standard_type.
        /// </summary>
        public string _standard { get { return _standardField; } set { Set(ref _standardField, value, "_standard"); } }
        public string _rela_code { get { return _rela_codeField; } set { Set(ref _rela_codeField, value, "_rela_code"); } }
        public string _remark { get { return _remarkField; } set { Set(ref _remarkField, value, "_remark"); } }
        /// <summary>
        /// _in_time, _out_time and _daynum are stored separately, and nothing here derives one from
        /// the others, so an edit to one needs the others updated.
        /// </summary>
        public DateTime? _in_time { get { return _in_timeField; } set { Set(ref _in_timeField, value, "_in_time"); } }
        public DateTime? _out_time { get { return _out_timeField; } set { Set(ref _out_timeField, value, "_out_time"); } }
        public int? _daynum { get { return _daynumField; } set { Set(ref _daynumField, value, "_daynum"); } }
        /// <summary>
        /// A nullable int, unlike the text codes around it; TUReserve._isgroup uses 1 for a group
        /// booking.
        /// </summary>
        public int? _isgroup { get { return _isgroupField; } set { Set(ref _isgroupField, value, "_isgroup"); } }
    }
}
