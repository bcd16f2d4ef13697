using Model.UserService;

namespace Model.UserModels
{
    /// <summary>
    /// A member account as QueryUMember returns it.
    /// </summary>
    public class MemberClient : TUMember
    {
    }
}
