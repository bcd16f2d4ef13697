namespace PrintDocument.PrintModel
{
    /// <summary>
    /// One line of the team slip: a room type, its room numbers and how many rooms.
    /// </summary>
    public class BillInfo
    {
        public string RoomType { get; set; }
        public string RoomNo { get; set; }
        public string Count { get; set; }
    }
}
