/*
 * Holds one guest archive row, also filled from a card reader, with identity, certificate,
 * contact, wishes and photo fields; every setter routes through Set with its own property name.
 * Copy builds a second TUGuest member by member from the backing fields, so a caller can edit one
 * guest without changing the other.
 */
using System;

namespace Model.UserService
{
    /// <summary>
    /// A guest (archive row); also the card reader's result.
    /// </summary>
    public class TUGuest : NotifyObject
    {
        private long? _idField;
        private string _archives_noField;
        private string _nameField;
        private string _spellField;
        /// <summary>
        /// A card-reader value of 0 matches neither SexModel Id, since those are 1 and 2, so a
        /// lookup against SexModel has to treat 0 as 2.
        /// </summary>
        private int? _sexField;
        private string _cert_typeField;
        private string _cert_noField;
        private DateTime? _birthdayField;
        private string _nationalityField;
        private string _regionsField;
        private string _addressField;
        private string _mobileField;
        private string _emailField;
        private string _weixinField;
        private string _needField;
        /// <summary>
        /// _photo is a mutable array: assigning it shares the same bytes, which is why Copy clones
        /// it.
        /// </summary>
        private byte[] _photoField;

        /// <summary>the archive row's id (key of the stored photo)</summary>
        public long? _id { get { return _idField; } set { Set(ref _idField, value, "_id"); } }
        /// <summary>guest archive number</summary>
        public string _archives_no { get { return _archives_noField; } set { Set(ref _archives_noField, value, "_archives_no"); } }
        public string _name { get { return _nameField; } set { Set(ref _nameField, value, "_name"); } }
        /// <summary>spelling initials of the name, e.g. 张三 → ZS</summary>
        public string _spell { get { return _spellField; } set { Set(ref _spellField, value, "_spell"); } }
        /// <summary>1 = male; 2 = female in the archive, 0 = female from the card reader</summary>
        public int? _sex { get { return _sexField; } set { Set(ref _sexField, value, "_sex"); } }
        /// <summary>certificate type code (THSysConstant._second_value of type ZJ)</summary>
        public string _cert_type { get { return _cert_typeField; } set { Set(ref _cert_typeField, value, "_cert_type"); } }
        public string _cert_no { get { return _cert_noField; } set { Set(ref _cert_noField, value, "_cert_no"); } }
        public DateTime? _birthday { get { return _birthdayField; } set { Set(ref _birthdayField, value, "_birthday"); } }
        public string _nationality { get { return _nationalityField; } set { Set(ref _nationalityField, value, "_nationality"); } }
        public string _regions { get { return _regionsField; } set { Set(ref _regionsField, value, "_regions"); } }
        public string _address { get { return _addressField; } set { Set(ref _addressField, value, "_address"); } }
        public string _mobile { get { return _mobileField; } set { Set(ref _mobileField, value, "_mobile"); } }
        public string _email { get { return _emailField; } set { Set(ref _emailField, value, "_email"); } }
        public string _weixin { get { return _weixinField; } set { Set(ref _weixinField, value, "_weixin"); } }
        /// <summary>the guest's wishes</summary>
        public string _need { get { return _needField; } set { Set(ref _needField, value, "_need"); } }
        /// <summary>photo (image bytes)</summary>
        public byte[] _photo { get { return _photoField; } set { Set(ref _photoField, value, "_photo"); } }

        /// <summary>
        /// An independent copy (the photo bytes are copied too).
        /// </summary>
        public TUGuest Copy()
        {
            // Each value goes through the copy's property setters, so Set runs once per property
            // on the new object, while the source is read from its backing fields and its own
            // setters are never called.
            TUGuest copy = new TUGuest();
            copy._id = _idField;
            // Strings and nullable values are assigned directly: a string cannot be changed in
            // place and a nullable is a value, so sharing them does not link the two guests.
            copy._archives_no = _archives_noField;
            copy._name = _nameField;
            copy._spell = _spellField;
            copy._sex = _sexField;
            copy._cert_type = _cert_typeField;
            copy._cert_no = _cert_noField;
            copy._birthday = _birthdayField;
            copy._nationality = _nationalityField;
            copy._regions = _regionsField;
            copy._address = _addressField;
            copy._mobile = _mobileField;
            copy._email = _emailField;
            copy._weixin = _weixinField;
            copy._need = _needField;
            // A null photo stays null; otherwise Clone makes a new array with the same length and
            // bytes. For example, a 3-byte photo gives a separate 3-byte array, and changes to it
            // don't reach the original.
            copy._photo = _photoField == null ? null : (byte[])_photoField.Clone();
            // A member added to TUGuest must also be copied above, or the copy keeps that member
            // at its default.
            return copy;
        }
    }
}
