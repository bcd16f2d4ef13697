namespace Model.SerialNoService
{
    /// <summary>
    /// The serial-number service's contract: the operations the client calls.
    /// </summary>
    public partial interface ISerialNoService
    {
        /// <summary>The next number of a bill kind, e.g. "RZD" (check-in slip).</summary>
        string GetBillNo(string billKind);
    }
}
