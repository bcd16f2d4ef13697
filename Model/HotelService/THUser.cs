namespace Model.HotelService
{
    /// <summary>
    /// The filter of the operator list (WareHouseConnect.QueryHUser).
    /// </summary>
    public class THUser : NotifyObject
    {
    }
}
