/*
 * Holds one order, a single stay in one room. It is the filter and result of SearchUOrder, the
 * filter of QueryUOrder and SearchAllOrderRela, and part of what check-in calls send. It carries
 * the room, dates and price, the guest's name and certificate, the relation code shared with the
 * other orders of one check-in, partner numbers, customer, member and agent keys, price standard
 * and service flags, and front-desk text. Every property routes through Set with its own name, and
 * every member is a reference or nullable value, so an unset member reads as null.
 */
using System;
namespace Model.UserService
{
    /// <summary>
    /// An order (one stay in one room). _order_type "6" = a credit-stay order; the room picker counts it as a hold (占用) on the room.
    /// </summary>
    public class TUOrder : NotifyObject
    {
        /// <summary>
        /// _order_no is the order's key; SearchAllOrderRela takes an order by this number and
        /// returns every order sharing its _rela_code.
        /// </summary>
        private string _order_noField;
        /// <summary>
        /// _order_type is a string, so "6" has to be compared as text; a numeric 6 never matches.
        /// </summary>
        private string _order_typeField;
        /// <summary>
        /// Room code, room number and room type code mirror the same-named members of TRRoom.
        /// </summary>
        private string _room_codeField;
        private string _room_noField;
        private string _room_type_codeField;
        /// <summary>
        /// Check-in time, due checkout time and _days are three separate nullable values, and
        /// nothing here derives one from the others. Changing the dates does not update _days: in
        /// on the 1st and due out on the 3rd is 2 nights only if _days is also set to 2.
        /// </summary>
        private DateTime? _check_in_timeField;
        private DateTime? _due_check_out_timeField;
        private int? _daysField;
        /// <summary>
        /// _price is a float?, so amounts hold about seven significant digits; 1234.56 is stored as
        /// the nearest float, not exactly.
        /// </summary>
        private float? _priceField;
        /// <summary>
        /// _id is an int? while TUGuest._id is a long?; the two are separate keys.
        /// </summary>
        private int? _idField;
        /// <summary>
        /// _hotelcode has no underscore before "code", unlike _hotel_code in TUMemberType and
        /// TUCheckInLog, so code moving the hotel between these types has to name each side as
        /// written.
        /// </summary>
        private string _hotelcodeField;
        /// <summary>
        /// The name, spelling, certificate, address and email repeat the guest's data on the order;
        /// the certificate members are named _cred_* here but _cert_* in TUGuest.
        /// </summary>
        private string _nameField;
        private string _spellField;
        private string _cred_type_codeField;
        private string _cred_noField;
        private string _addressField;
        private string _emailField;
        private string _rela_codeField;
        private string _third_order_noField;
        private string _order_sourceField;
        private string _channelField;
        private string _market_typeField;
        /// <summary>
        /// _member_acc_no holds a TUMember._acc_no, and _medi_code holds a TUMedi._medi_code.
        /// </summary>
        private string _member_acc_noField;
        private string _unit_acc_noField;
        private string _medi_codeField;
        /// <summary>
        /// _standard holds a THStandard code, the same kind of value as TUMedi._standard and
        /// TUMemberType._checkin_standard.
        /// </summary>
        private string _standardField;
        /// <summary>
        /// _standard_type is an int?, so an order without a type holds null and matches none of 1,
        /// 2 or 3.
        /// </summary>
        private int? _standard_typeField;
        /// <summary>
        /// Both null and 0 fail a test for 1, so either one reads as a price that was not hand-set.
        /// </summary>
        private int? _is_handpriceField;
        /// <summary>
        /// _breakfast is text while _need_breakfast is an int?, so the two are set and read
        /// separately.
        /// </summary>
        private string _breakfastField;
        private int? _need_breakfastField;
        /// <summary>
        /// _account_to, _free_talk and _call_level are int?, so null stays distinct from 0 for
        /// each.
        /// </summary>
        private int? _account_toField;
        private int? _free_talkField;
        private int? _call_levelField;
        private string _activity_codeField;
        private DateTime? _create_timeField;
        private string _guarantee_noField;
        private string _in_class_noField;
        private string _in_createrField;
        private string _invoice_noField;
        private string _othersField;
        private string _park_noField;
        private string _remarkField;
        private string _room_manage_remarkField;
        /// <summary>
        /// _room_manage_state is a string, so any code it holds is compared as text.
        /// </summary>
        private string _room_manage_stateField;
        private string _salesmanField;
        private string _secrecyField;
        /// <summary>
        /// _thAccountses and _trAutoScheme are typed as object, so no type is checked when they are
        /// set, and a reader has to cast them.
        /// </summary>
        private object[] _thAccountsesField;
        private object _trAutoSchemeField;

        /// <summary>
        /// Each property passes its own name to Set as a literal string, and the compiler does not
        /// check it, so renaming a property needs the string renamed too.
        /// </summary>
        public string _order_no { get { return _order_noField; } set { Set(ref _order_noField, value, "_order_no"); } }
        public string _order_type { get { return _order_typeField; } set { Set(ref _order_typeField, value, "_order_type"); } }
        public string _room_code { get { return _room_codeField; } set { Set(ref _room_codeField, value, "_room_code"); } }
        public string _room_no { get { return _room_noField; } set { Set(ref _room_noField, value, "_room_no"); } }
        public string _room_type_code { get { return _room_type_codeField; } set { Set(ref _room_type_codeField, value, "_room_type_code"); } }
        public DateTime? _check_in_time { get { return _check_in_timeField; } set { Set(ref _check_in_timeField, value, "_check_in_time"); } }
        public DateTime? _due_check_out_time { get { return _due_check_out_timeField; } set { Set(ref _due_check_out_timeField, value, "_due_check_out_time"); } }
        public int? _days { get { return _daysField; } set { Set(ref _daysField, value, "_days"); } }
        public float? _price { get { return _priceField; } set { Set(ref _priceField, value, "_price"); } }
        public int? _id { get { return _idField; } set { Set(ref _idField, value, "_id"); } }
        public string _hotelcode { get { return _hotelcodeField; } set { Set(ref _hotelcodeField, value, "_hotelcode"); } }
        public string _name { get { return _nameField; } set { Set(ref _nameField, value, "_name"); } }
        public string _spell { get { return _spellField; } set { Set(ref _spellField, value, "_spell"); } }
        public string _cred_type_code { get { return _cred_type_codeField; } set { Set(ref _cred_type_codeField, value, "_cred_type_code"); } }
        public string _cred_no { get { return _cred_noField; } set { Set(ref _cred_noField, value, "_cred_no"); } }
        public string _address { get { return _addressField; } set { Set(ref _addressField, value, "_address"); } }
        public string _email { get { return _emailField; } set { Set(ref _emailField, value, "_email"); } }
        /// <summary>relation code shared by the orders of one check-in</summary>
        public string _rela_code { get { return _rela_codeField; } set { Set(ref _rela_codeField, value, "_rela_code"); } }
        /// <summary>the partner's order number (OTA / credit stay)</summary>
        public string _third_order_no { get { return _third_order_noField; } set { Set(ref _third_order_noField, value, "_third_order_no"); } }
        public string _order_source { get { return _order_sourceField; } set { Set(ref _order_sourceField, value, "_order_source"); } }
        public string _channel { get { return _channelField; } set { Set(ref _channelField, value, "_channel"); } }
        /// <summary>customer kind (KY* text)</summary>
        public string _market_type { get { return _market_typeField; } set { Set(ref _market_typeField, value, "_market_type"); } }
        public string _member_acc_no { get { return _member_acc_noField; } set { Set(ref _member_acc_noField, value, "_member_acc_no"); } }
        public string _unit_acc_no { get { return _unit_acc_noField; } set { Set(ref _unit_acc_noField, value, "_unit_acc_no"); } }
        public string _medi_code { get { return _medi_codeField; } set { Set(ref _medi_codeField, value, "_medi_code"); } }
        public string _standard { get { return _standardField; } set { Set(ref _standardField, value, "_standard"); } }
        /// <summary>1 normal, 2 hourly, 3 special</summary>
        public int? _standard_type { get { return _standard_typeField; } set { Set(ref _standard_typeField, value, "_standard_type"); } }
        /// <summary>1 = hand-set price</summary>
        public int? _is_handprice { get { return _is_handpriceField; } set { Set(ref _is_handpriceField, value, "_is_handprice"); } }
        public string _breakfast { get { return _breakfastField; } set { Set(ref _breakfastField, value, "_breakfast"); } }
        public int? _need_breakfast { get { return _need_breakfastField; } set { Set(ref _need_breakfastField, value, "_need_breakfast"); } }
        public int? _account_to { get { return _account_toField; } set { Set(ref _account_toField, value, "_account_to"); } }
        public int? _free_talk { get { return _free_talkField; } set { Set(ref _free_talkField, value, "_free_talk"); } }
        public int? _call_level { get { return _call_levelField; } set { Set(ref _call_levelField, value, "_call_level"); } }
        public string _activity_code { get { return _activity_codeField; } set { Set(ref _activity_codeField, value, "_activity_code"); } }
        public DateTime? _create_time { get { return _create_timeField; } set { Set(ref _create_timeField, value, "_create_time"); } }
        public string _guarantee_no { get { return _guarantee_noField; } set { Set(ref _guarantee_noField, value, "_guarantee_no"); } }
        public string _in_class_no { get { return _in_class_noField; } set { Set(ref _in_class_noField, value, "_in_class_no"); } }
        public string _in_creater { get { return _in_createrField; } set { Set(ref _in_createrField, value, "_in_creater"); } }
        public string _invoice_no { get { return _invoice_noField; } set { Set(ref _invoice_noField, value, "_invoice_no"); } }
        public string _others { get { return _othersField; } set { Set(ref _othersField, value, "_others"); } }
        public string _park_no { get { return _park_noField; } set { Set(ref _park_noField, value, "_park_no"); } }
        public string _remark { get { return _remarkField; } set { Set(ref _remarkField, value, "_remark"); } }
        public string _room_manage_remark { get { return _room_manage_remarkField; } set { Set(ref _room_manage_remarkField, value, "_room_manage_remark"); } }
        public string _room_manage_state { get { return _room_manage_stateField; } set { Set(ref _room_manage_stateField, value, "_room_manage_state"); } }
        public string _salesman { get { return _salesmanField; } set { Set(ref _salesmanField, value, "_salesman"); } }
        public string _secrecy { get { return _secrecyField; } set { Set(ref _secrecyField, value, "_secrecy"); } }
        public object[] _thAccountses { get { return _thAccountsesField; } set { Set(ref _thAccountsesField, value, "_thAccountses"); } }
        public object _trAutoScheme { get { return _trAutoSchemeField; } set { Set(ref _trAutoSchemeField, value, "_trAutoScheme"); } }
    }
}
