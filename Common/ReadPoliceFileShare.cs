using System;
using System.IO;
using System.Linq;
using Model.ServiceConnect;

namespace Common
{
    /// <summary>
    /// Reads what the police (public security) system shares about a room's guest: one text
    /// file per room, named after the room number (e.g. 101.txt), in the folder the local
    /// setting PoliceShareFolder names. Its line reads
    /// name,sex,(unused),certificate no,birthday,address,region.
    /// </summary>
    public static class ReadPoliceFileShare
    {
        /// <summary>
        /// The room's record from the configured folder; "" when there is none.
        /// </summary>
        public static string GetGuestByRoomId(string roomNo)
        {
            string folder = LocalConfigProperties.GetLocalSettingPoliceShareFolder();
            return folder == "" ? "" : GetGuestByRoomId(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder), roomNo);
        }

        /// <summary>
        /// The first non-empty line of &lt;roomNo&gt;.txt in the folder; "" when there is no such
        /// file or line.
        /// </summary>
        public static string GetGuestByRoomId(string folder, string roomNo)
        {
            string path = Path.Combine(folder, roomNo + ".txt");
            if (!File.Exists(path))
            {
                return "";
            }
            return File.ReadAllLines(path).Select(x => x.Trim()).FirstOrDefault(x => x.Length > 0) ?? "";
        }
    }
}
