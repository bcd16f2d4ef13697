namespace Common
{
    /// <summary>
    /// How an order came about; the name is the channel text (ToString()).
    /// </summary>
    public enum MarkType
    {
        手工,
        散客发展,
        宾客预定,
        信用登记
    }
}
