namespace Model.UserService
{
    /// <summary>
    /// Who pays a team's master bill (代付类型); _code "0" = the company pays (公付).
    /// </summary>
    public class TUMaleModel : NotifyObject
    {
        private string _codeField;
        private string _nameField;

        public string _code { get { return _codeField; } set { Set(ref _codeField, value, "_code"); } }
        public string _name { get { return _nameField; } set { Set(ref _nameField, value, "_name"); } }
    }
}
