/*
 * Checks that bytes written as grouped hex lines read back unchanged, and which text
 * ConvertFromHexString refuses.
 */
using System.Linq;
using Xunit;

namespace CSMW_Editor.Tests
{
    public class HexTests
    {
        [Fact]
        public void CopyAllLayoutReadsBack()
        {
            byte[] data = Enumerable.Range(0, 1536).Select(i => (byte)(i * 7)).ToArray();

            // Groups of 6 bytes with 16 groups a line give 96 bytes a line, so 1536 bytes make 16
            // lines; groups are split by two spaces.
            string text = Hex.ConvertToHexString(data, 6, 16);

            Assert.Equal(16, text.Split('\n').Length);
            Assert.StartsWith("00 07 0E 15 1C 23  2A", text);
            Assert.Equal(data, Hex.ConvertFromHexString(text));
            Assert.Equal("00 11 22 33", Hex.ConvertToHexString(new byte[] { 0, 0x11, 0x22, 0x33 }));
        }

        [Fact]
        public void BadDigitOrOddCountIsRejected()
        {
            // Digits pair across spaces and line breaks in either case, so a stray letter, an odd
            // digit count or a 0x prefix gives null.
            Assert.Null(Hex.ConvertFromHexString("00 1G"));
            Assert.Null(Hex.ConvertFromHexString("00 112"));
            Assert.Null(Hex.ConvertFromHexString("0x12"));
            Assert.Empty(Hex.ConvertFromHexString(" "));
            Assert.Equal(new byte[] { 0xAB, 0x01 }, Hex.ConvertFromHexString("a\r\nb 01"));
        }
    }
}
