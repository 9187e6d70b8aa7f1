/*
 * Checks CharSet drawing against a ROM image built by TestRom. The tests cover where Render places
 * a tile's four chars and which palette row colours them, how RenderChars picks its palette, that
 * changed CHR banks are drawn after a refresh, and that an entity preview comes from the ROM's
 * sprite routine.
 */
using System.Drawing;
using Xunit;

namespace CSMW_Editor.Tests
{
    public class CharSetTests
    {
        [Fact]
        public void RenderPutsTheFourCharsInTheirQuartersInTheTilePalette()
        {
            var reader = TestRom.Create();
            // Stage 1-1 uses banks 0, 1, 2, 3 for chars 0-63, 64-127, 128-191, 192-255.
            var level = new Level(reader, 0);
            TestRom.SetPixel(reader, 0, 5, 1);
            TestRom.SetPixel(reader, 1, 5, 2);
            TestRom.SetPixel(reader, 2, 5, 3);
            // Tile 0x21 sits at x (0x21 & 15) * 16 = 16, y (0x21 >> 4) * 16 = 32. Its palette byte
            // 170 gives (170 & 3) * 4 = 8, so pixel values 1, 2 and 3 read palettes 9, 10 and 11.
            // The bottom-right char 0xC5 has no pixel set, so it shows the backdrop, palettes[0].
            level.SetProperties(0x21, new Level.Properties(0x05, 0x45, 0x85, 0xC5, 170, 0));

            Bitmap bmp = level.charset.Render();

            Color[] p = level.charset.palettes;
            Assert.Equal(CharSet.NesColor(TestRom.backgroundPalette[9]), p[9]);
            TestRom.AssertColor(p[9], bmp, 16, 32);
            TestRom.AssertColor(p[10], bmp, 24, 32);
            TestRom.AssertColor(p[11], bmp, 16, 40);
            TestRom.AssertColor(p[0], bmp, 24, 40);
            Assert.Same(bmp, level.charset.previousBitmap);
        }

        [Fact]
        public void RenderCharsUsesTheChosenPalette()
        {
            var reader = TestRom.Create();
            var level = new Level(reader, 0);
            TestRom.SetPixel(reader, 0, 5, 1);

            // RenderChars masks its argument: 85 & 3 = 1 gives base 4, so value 1 reads
            // palettes[5], and 3 gives base 12, so it reads palettes[13]. Char 5 is drawn at x 5 *
            // 8 = 40.
            TestRom.AssertColor(level.charset.palettes[5], level.charset.RenderChars(85), 40, 0);
            TestRom.AssertColor(level.charset.palettes[13], level.charset.RenderChars(3), 40, 0);
        }

        [Fact]
        public void NewChrBanksAreDrawnAfterRefresh()
        {
            var reader = TestRom.Create();
            var level = new Level(reader, 0);
            TestRom.SetPixel(reader, 9, 5, 1);
            level.SetProperty(0, Level.PropertyEnum.chr0, 5);
            TestRom.AssertColor(level.charset.palettes[0], level.charset.Render(), 0, 0);

            level.SetChrBank(0, 9);
            level.RefreshCharSet();

            TestRom.AssertColor(level.charset.palettes[1], level.charset.previousBitmap, 0, 0);
        }

        [Fact]
        public void EntitySpriteIsDrawnFromTheGamesOwnSpriteRoutine()
        {
            var reader = TestRom.Create();
            var level = new Level(reader, 0);
            TestRom.AddSpriteRoutine(reader);

            // Previews are cached by id; every test draws entity 0x77 from this same routine.
            var sprite = EntityGraphics.GetEntitySprite(level, 0x77);

            Assert.Equal(new Rectangle(0, 0, 8, 8), sprite.rect);
            TestRom.AssertColor(CharSet.NesColor(0x2A), sprite.bmp, 0, 0);
            Assert.Equal(0, sprite.bmp.GetPixel(1, 0).A);
        }
    }
}
