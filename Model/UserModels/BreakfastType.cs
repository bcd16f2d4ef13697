namespace Model.UserModels
{
    /// <summary>
    /// A voucher type in the breakfast search (all, issued, collected).
    /// </summary>
    public class BreakfastType
    {
        public string BreakType { get; set; }
    }

    /// <summary>
    /// A date preset in the breakfast search.
    /// </summary>
    public class BreakfastDate
    {
        public string Date { get; set; }
    }
}
