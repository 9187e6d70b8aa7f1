using System.Drawing;
using Xunit;

namespace CSMW_Editor.Tests
{
    public class CharSetTests
    {
        /// <summary>
        /// Sets the top left pixel of a char in a 1 KiB CHR bank to a colour value 0 to 3.
        /// </summary>
        static void SetPixel(NesRomReader reader, int bank, int chr, int value)
        {
            int addr = reader.chrStart + bank * 0x400 + chr * 16;
            reader.Write8(addr, (value & 1) << 7);
            reader.Write8(addr + 8, (value >> 1) << 7);
        }

        static void AssertColor(Color expected, Bitmap bmp, int x, int y)
        {
            Assert.Equal(expected.ToArgb(), bmp.GetPixel(x, y).ToArgb());
        }

        [Fact]
        public void RenderPutsTheFourCharsInTheirQuartersInTheTilePalette()
        {
            var reader = TestRom.Create();
            // Stage 1-1 uses banks 0, 1, 2, 3 for chars 0-63, 64-127, 128-191, 192-255.
            var level = new Level(reader, 0);
            SetPixel(reader, 0, 5, 1);
            SetPixel(reader, 1, 5, 2);
            SetPixel(reader, 2, 5, 3);
            level.SetProperties(0x21, new Level.Properties(0x05, 0x45, 0x85, 0xC5, 170, 0));

            Bitmap bmp = level.charset.Render();

            Color[] p = level.charset.palettes;
            Assert.Equal(CharSet.NesColor(TestRom.backgroundPalette[9]), p[9]);
            AssertColor(p[9], bmp, 16, 32);
            AssertColor(p[10], bmp, 24, 32);
            AssertColor(p[11], bmp, 16, 40);
            AssertColor(p[0], bmp, 24, 40);
            Assert.Same(bmp, level.charset.previousBitmap);
        }

        [Fact]
        public void RenderCharsUsesTheChosenPalette()
        {
            var reader = TestRom.Create();
            var level = new Level(reader, 0);
            SetPixel(reader, 0, 5, 1);

            AssertColor(level.charset.palettes[5], level.charset.RenderChars(85), 40, 0);
            AssertColor(level.charset.palettes[13], level.charset.RenderChars(3), 40, 0);
        }

        [Fact]
        public void NewChrBanksAreDrawnAfterRefresh()
        {
            var reader = TestRom.Create();
            var level = new Level(reader, 0);
            SetPixel(reader, 9, 5, 1);
            level.SetProperty(0, Level.PropertyEnum.chr0, 5);
            AssertColor(level.charset.palettes[0], level.charset.Render(), 0, 0);

            level.SetChrBank(0, 9);
            level.RefreshCharSet();

            AssertColor(level.charset.palettes[1], level.charset.previousBitmap, 0, 0);
        }

        [Fact]
        public void EntitySpriteIsDrawnFromTheGamesOwnSpriteRoutine()
        {
            var reader = TestRom.Create();
            var level = new Level(reader, 0);
            // At $ED14 in the last bank: one OAM entry (Y $80, tile 7, palette 1, X $80), colour 1
            // of sprite palette 1 = $2A, and sprite bank $20 for tiles 0-63.
            byte[] routine =
            {
                0xA9, 0x80, 0x8D, 0x00, 0x02,
                0xA9, 0x07, 0x8D, 0x01, 0x02,
                0xA9, 0x01, 0x8D, 0x02, 0x02,
                0xA9, 0x80, 0x8D, 0x03, 0x02,
                0xA9, 0x2A, 0x8D, 0xBA, 0x03,
                0xA9, 0x20, 0x8D, 0xC7, 0x03,
                0x60,
            };
            routine.CopyTo(reader.data, 16 + 0x7ED14);
            SetPixel(reader, 0x20, 7, 1);

            // Entity 0x77 is drawn by no other test, so the preview cache does not hold it yet.
            var sprite = EntityGraphics.GetEntitySprite(level, 0x77);

            Assert.Equal(new Rectangle(0, 0, 8, 8), sprite.rect);
            AssertColor(CharSet.NesColor(0x2A), sprite.bmp, 0, 0);
            Assert.Equal(0, sprite.bmp.GetPixel(1, 0).A);
        }
    }
}
