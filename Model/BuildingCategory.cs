namespace Model
{
    /// <summary>
    /// A building (_parent_code "0") or a floor (_parent_code = its building's _code).
    /// </summary>
    public class BuildingCategory : NotifyObject
    {
        private string _codeField;
        private string _titleField;
        private string _parent_codeField;

        public string _code { get { return _codeField; } set { Set(ref _codeField, value, "_code"); } }
        public string _title { get { return _titleField; } set { Set(ref _titleField, value, "_title"); } }
        public string _parent_code { get { return _parent_codeField; } set { Set(ref _parent_codeField, value, "_parent_code"); } }
    }
}
