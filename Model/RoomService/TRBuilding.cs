namespace Model.RoomService
{
    /// <summary>
    /// Query argument of SearchRBuilding; an empty one asks for every building and floor.
    /// </summary>
    public class TRBuilding : NotifyObject
    {
    }
}
