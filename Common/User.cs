using Model;
using Model.HotelService;

namespace Common
{
    /// <summary>
    /// The operator who is signed in and the hotel. Sign-in itself is not part of this program:
    /// the start sets both.
    /// </summary>
    public static class User
    {
        private static HUser _user;
        private static THHotel _hotel;

        public static void SignIn(HUser user, THHotel hotel)
        {
            _user = user;
            _hotel = hotel;
        }

        public static HUser GetUser()
        {
            return _user;
        }

        public static THHotel GetHotel()
        {
            return _hotel;
        }
    }
}
