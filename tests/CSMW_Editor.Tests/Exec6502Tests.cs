using Xunit;

namespace CSMW_Editor.Tests
{
    public class Exec6502Tests
    {
        [Fact]
        public void EachInstanceRunsItsOwnStateAndPullSetsTheFlags()
        {
            var reader = TestRom.Create();
            // $E000: LDA #0, PHA, LDA #5, PLA, BNE +2, LDA #7, STA $10, RTS.
            new byte[] { 0xA9, 0x00, 0x48, 0xA9, 0x05, 0x68, 0xD0, 0x02, 0xA9, 0x07, 0x85, 0x10, 0x60 }.CopyTo(reader.data, 16 + 0x7E000);
            var first = new Exec6502(reader);
            var second = new Exec6502(reader);
            first.romBank[3] = 0xFF;
            first.r_PC = 0xE000;

            Assert.True(first.Execute(1000));

            // The pulled zero clears the branch, so 7 is stored.
            Assert.Equal(7, first.ram[0x10]);
            Assert.Equal(0, second.ram[0x10]);
        }
    }
}
