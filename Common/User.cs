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

        /// <summary>
        /// True when the signed-in operator's role carries the permission code (e.g. TSQX0023).
        /// No operator, or no codes, means no permission.
        /// </summary>
        public static bool VerifyAuthority(string permCode)
        {
            if (_user == null || _user._perm_codes == null || string.IsNullOrEmpty(permCode))
            {
                return false;
            }

            foreach (string code in _user._perm_codes)
            {
                if (code != null && string.Equals(code.Trim(), permCode.Trim(), System.StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The role-permission check of the newer screens: the same codes as VerifyAuthority.
        /// </summary>
        public static bool VerifyRolePerm(string permCode)
        {
            return VerifyAuthority(permCode);
        }
    }
}
