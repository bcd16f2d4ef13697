// Stand-in for the door-lock system's card encoder: no hardware. It appends each card it is
// asked to write to CheckInLockCards.txt in the temp folder.
using System;
using System.IO;
using System.Text;

namespace Devices
{
    /// <summary>
    /// The data written on a key card.
    /// </summary>
    public class LockCard
    {
        /// <summary>the lock's number in the lock system (the room's interface code)</summary>
        public string LockNo { get; set; }
        public string RoomNo { get; set; }
        public DateTime ValidFrom { get; set; }
        public DateTime ValidTo { get; set; }
        /// <summary>0 = new guest card</summary>
        public int Mode { get; set; }
    }

    /// <summary>
    /// The card encoder.
    /// </summary>
    public static class LockCardEncoder
    {
        private static readonly object Sync = new object();

        /// <summary>The file each written card is appended to.</summary>
        public static string LogFile
        {
            get { return Path.Combine(Path.GetTempPath(), "CheckInLockCards.txt"); }
        }

        /// <summary>Writes the card; true when it was written.</summary>
        public static bool WriteCard(LockCard card)
        {
            if (card == null || string.IsNullOrEmpty(card.LockNo))
            {
                return false;
            }

            lock (Sync)
            {
                string line = string.Format("{0:yyyy-MM-dd HH:mm:ss}\tlock {1}\troom {2}\t{3:yyyy-MM-dd HH:mm} - {4:yyyy-MM-dd HH:mm}\tmode {5}{6}",
                    DateTime.Now, card.LockNo, card.RoomNo, card.ValidFrom, card.ValidTo, card.Mode, Environment.NewLine);
                try
                {
                    File.AppendAllText(LogFile, line, Encoding.UTF8);
                }
                catch (IOException)
                {
                    // the log line is only a record; the stand-in card counts as written
                }
            }

            return true;
        }
    }
}
