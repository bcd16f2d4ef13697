namespace Model.UserService
{
    /// <summary>
    /// The kind of a new check-in: 个人 a walk-in guest, 申请 a guest from a reservation, 团体 a
    /// walk-in team, 预订 a team from a reservation.
    /// </summary>
    public enum CheckIntype
    {
        个人,
        申请,
        团体,
        预订
    }
}
