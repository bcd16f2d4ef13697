// Stand-in for the ID-card reader's vendor library: no hardware. It holds the card "on the
// reader", which a test (or a tool) puts there with Insert; with none it reads no card.
using System;

namespace Devices
{
    /// <summary>
    /// What the reader reads from a resident ID card.
    /// </summary>
    public class IdCard
    {
        public string Name { get; set; }
        /// <summary>"男" or "女", as printed on the card</summary>
        public string Sex { get; set; }
        public string Nation { get; set; }
        public DateTime? Birthday { get; set; }
        public string Address { get; set; }
        public string IdNo { get; set; }
        /// <summary>the card's photo (BMP or JPEG bytes)</summary>
        public byte[] Photo { get; set; }
    }

    /// <summary>
    /// The reader: Read() returns the card on the reader, or null when there is none.
    /// </summary>
    public static class IdCardReader
    {
        private static readonly object Sync = new object();
        private static IdCard _card;

        /// <summary>Puts a card on the reader (null takes it off).</summary>
        public static void Insert(IdCard card)
        {
            lock (Sync)
            {
                _card = card;
            }
        }

        /// <summary>The card on the reader, or null; a card stays until it is taken off.</summary>
        public static IdCard Read()
        {
            lock (Sync)
            {
                return _card;
            }
        }
    }
}
