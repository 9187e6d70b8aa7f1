using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace CSMW_Editor
{
    /// <summary>
    /// Converts between bytes and the hex text the editor's text boxes show.
    /// </summary>
    static class Hex
    {
        /// <summary>
        /// White space only separates the digits, which are read in pairs. Returns null when a
        /// character is not a hex digit or the digits are odd in number.
        /// </summary>
        public static byte[] ConvertFromHexString(string text)
        {
            string digits = new string(text.Where(c => !char.IsWhiteSpace(c)).ToArray());
            if (digits.Length % 2 != 0)
                return null;

            byte[] result = new byte[digits.Length / 2];
            for (int i = 0; i < result.Length; i++)
                if (!byte.TryParse(digits.Substring(i * 2, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out result[i]))
                    return null;
            return result;
        }

        public static string ConvertToHexString(byte[] data)
        {
            return string.Join(" ", data.Select(b => b.ToString("X2")));
        }

        /// <summary>
        /// An extra space follows each group of groupSize bytes, and a line break each
        /// groupsPerLine groups.
        /// </summary>
        public static string ConvertToHexString(byte[] data, int groupSize, int groupsPerLine)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                if (i % (groupSize * groupsPerLine) == 0)
                {
                    if (i > 0)
                        sb.AppendLine();
                }
                else
                    sb.Append(i % groupSize == 0 ? "  " : " ");
                sb.Append(data[i].ToString("X2"));
            }
            return sb.ToString();
        }
    }
}
