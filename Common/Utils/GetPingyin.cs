using System.Text;

namespace Common.Utils
{
    /// <summary>
    /// The spelling key of a Chinese name: the pinyin initial of each character
    /// (张三 -> "ZS"), as stored in _spell and searched by prefix.
    /// Works on the GB2312 code (code page 936) of each character: the first-level characters
    /// (0xB0A1-0xD7F9) are ordered by pinyin, so the initial follows from the boundaries below;
    /// the second-level characters (0xD8A1-0xF7FE, ordered by radical) are looked up in
    /// Level2Initials, one letter per code in code order.
    /// </summary>
    public class GetPingyin
    {
        private static readonly Encoding Gb2312 = Encoding.GetEncoding(936);

        /// <summary>first GB2312 code (high byte * 256 + low byte) of each initial</summary>
        private static readonly int[] Level1Starts =
        {
            0xB0A1, 0xB0C5, 0xB2C1, 0xB4EE, 0xB6EA, 0xB7A2, 0xB8C1, 0xB9FE, 0xBBF7, 0xBFA6, 0xC0AC, 0xC2E8,
            0xC4C3, 0xC5B6, 0xC5BE, 0xC6DA, 0xC8BB, 0xC8F6, 0xCBFA, 0xCDDA, 0xCEF4, 0xD1B9, 0xD4D1
        };

        private const string Level1Letters = "ABCDEFGHJKLMNOPQRSTWXYZ";
        private const int Level1End = 0xD7F9;

        /// <summary>
        /// Initial of every second-level GB2312 character, 94 per row for rows 0xD8..0xF7, in
        /// code order ('_' where the code holds no character).
        /// </summary>
        private const string Level2Initials = Level2Table.Initials;

        /// <summary>
        /// The initials of the text: Chinese characters by their pinyin initial, Latin letters
        /// and digits as they are, anything else left out. Upper case; lower case when
        /// lowerCase is true. "" for null or empty text.
        /// </summary>
        public string Convert(string hanzi, bool lowerCase)
        {
            if (string.IsNullOrEmpty(hanzi))
            {
                return "";
            }

            StringBuilder result = new StringBuilder(hanzi.Length);
            foreach (char c in hanzi)
            {
                char initial = Initial(c);
                if (initial != '\0')
                {
                    result.Append(initial);
                }
            }

            return lowerCase ? result.ToString().ToLowerInvariant() : result.ToString();
        }

        /// <summary>
        /// The upper-case initial of one character; '\0' when it has none.
        /// </summary>
        public static char Initial(char c)
        {
            if (c < 0x80)
            {
                return char.IsLetterOrDigit(c) ? char.ToUpperInvariant(c) : '\0';
            }

            if (c >= 0xFF10 && c <= 0xFF5A && char.IsLetterOrDigit(c))
            {
                // full-width letters and digits
                return char.ToUpperInvariant((char)(c - 0xFEE0));
            }

            if (c == '〇')
            {
                return 'L';
            }

            byte[] bytes = Gb2312.GetBytes(new[] { c });
            if (bytes.Length != 2)
            {
                return '\0';
            }

            int code = bytes[0] * 256 + bytes[1];
            if (code >= Level1Starts[0] && code <= Level1End)
            {
                for (int i = Level1Starts.Length - 1; i >= 0; i--)
                {
                    if (code >= Level1Starts[i])
                    {
                        return Level1Letters[i];
                    }
                }
            }

            if (bytes[0] >= 0xD8 && bytes[0] <= 0xF7 && bytes[1] >= 0xA1 && bytes[1] <= 0xFE)
            {
                int index = (bytes[0] - 0xD8) * 94 + (bytes[1] - 0xA1);
                if (index < Level2Initials.Length && Level2Initials[index] != '_')
                {
                    return Level2Initials[index];
                }
            }

            return '\0';
        }
    }
}
