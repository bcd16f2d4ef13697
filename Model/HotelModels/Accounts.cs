namespace Model.HotelModels
{
    /// <summary>
    /// An account entry (payment) of an order.
    /// </summary>
    public class Accounts : NotifyObject
    {
    }
}
