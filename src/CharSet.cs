using System.Drawing;

namespace CSMW_Editor
{
    /// <summary>
    /// Draws the stage's tiles, chars and sprites from the CHR banks and palettes in use.
    /// </summary>
    class CharSet
    {
        /// <summary>
        /// RGB of the 64 NES colour numbers.
        /// </summary>
        static readonly int[] nesColors =
        {
            0x7C7C7C, 0x0000FC, 0x0000BC, 0x4428BC, 0x940084, 0xA80020, 0xA81000, 0x881400,
            0x503000, 0x007800, 0x006800, 0x005800, 0x004058, 0x000000, 0x000000, 0x000000,
            0xBCBCBC, 0x0078F8, 0x0058F8, 0x6844FC, 0xD800CC, 0xE40058, 0xF83800, 0xE45C10,
            0xAC7C00, 0x00B800, 0x00A800, 0x00A844, 0x008888, 0x000000, 0x000000, 0x000000,
            0xF8F8F8, 0x3CBCFC, 0x6888FC, 0x9878F8, 0xF878F8, 0xF85898, 0xF87858, 0xFCA044,
            0xF8B800, 0xB8F818, 0x58D854, 0x58F898, 0x00E8D8, 0x787878, 0x000000, 0x000000,
            0xFCFCFC, 0xA4E4FC, 0xB8B8F8, 0xD8B8F8, 0xF8B8F8, 0xF8A4C0, 0xF0D0B0, 0xFCE0A8,
            0xF8D878, 0xD8F878, 0xB8F8B8, 0xB8F8D8, 0x00FCFC, 0xF8D8F8, 0x000000, 0x000000,
        };

        /// <summary>
        /// Where each 64-char quarter takes its bank in the game's 8-byte block: the background
        /// table (chars 0-255) from 0, 6, 1, 7, the sprite table (chars 256-511) from 2 to 5.
        /// </summary>
        static readonly int[] bankSlots = { 0, 6, 1, 7, 2, 3, 4, 5 };

        NesRomReader reader;
        byte[] chrBanks;
        int assemblePointer;
        int assembleBank;

        /// <summary>
        /// 0-15 background colours, 16-31 sprite colours.
        /// </summary>
        public Color[] palettes = new Color[32];

        public Bitmap previousBitmap;

        public CharSet(NesRomReader reader, byte[] chrBanks, bool render, byte[] palette, int assemblePointer, int assembleBank)
        {
            this.reader = reader;
            this.chrBanks = chrBanks;
            this.assemblePointer = assemblePointer;
            this.assembleBank = assembleBank;
            for (int i = 0; i < 16; i++)
                palettes[i] = NesColor(palette[i]);
            if (render)
                Render();
        }

        public static Color NesColor(int colorNumber)
        {
            return Color.FromArgb(255, Color.FromArgb(nesColors[colorNumber & 0x3F]));
        }

        /// <summary>
        /// Six tables of 256 bytes follow: chr0 to chr3, palette, behaviour.
        /// </summary>
        public int GetAssemblePointer()
        {
            return assembleBank * 0x2000 + assemblePointer;
        }

        public void SetBackgroundChrBanks(byte[] banks)
        {
            for (int i = 0; i < 4; i++)
                chrBanks[bankSlots[i]] = banks[i];
        }

        public void SetSpriteChrBanks(byte[] ram, int offset)
        {
            for (int i = 2; i < 6; i++)
                chrBanks[i] = ram[offset + i];
        }

        public void SetSpritePalettes(byte[] ram, int offset)
        {
            for (int i = 0; i < 16; i++)
                palettes[16 + i] = NesColor(ram[offset + i]);
        }

        public Bitmap Render()
        {
            Bitmap bmp = new Bitmap(256, 256);
            int p = GetAssemblePointer();
            for (int tile = 0; tile < 256; tile++)
            {
                int x = (tile & 15) * 16, y = (tile >> 4) * 16;
                int color = (reader.Read8(p + 1024 + tile) & 3) * 4;
                // chr0 top left, chr1 top right, chr2 bottom left, chr3 bottom right.
                for (int part = 0; part < 4; part++)
                    DrawChar(bmp, x + (part & 1) * 8, y + (part >> 1) * 8, reader.Read8(p + part * 256 + tile), color, false, false, false);
            }
            previousBitmap = bmp;
            return bmp;
        }

        public Bitmap RenderChars(int palette)
        {
            Bitmap bmp = new Bitmap(128, 128);
            for (int chr = 0; chr < 256; chr++)
                DrawChar(bmp, (chr & 15) * 8, (chr >> 4) * 8, chr, (palette & 3) * 4, false, false, false);
            return bmp;
        }

        public void DrawSpriteTile(Bitmap bmp, int x, int y, int tile, byte colorIndex, bool hflip, bool vflip)
        {
            DrawChar(bmp, x, y, tile, colorIndex, true, hflip, vflip);
        }

        /// <summary>
        /// A char is 16 bytes: the low bit plane of its 8 rows, then the high one. Background pixel
        /// 0 shows the shared backdrop colour, as on the NES; sprite pixel 0 is transparent.
        /// </summary>
        void DrawChar(Bitmap bmp, int x, int y, int chr, int colorIndex, bool sprite, bool hflip, bool vflip)
        {
            int addr = reader.chrStart + chrBanks[bankSlots[(chr >> 6) & 7]] * 0x400 + (chr & 63) * 16;
            for (int row = 0; row < 8; row++)
            {
                int low = reader.Read8(addr + row), high = reader.Read8(addr + row + 8);
                for (int col = 0; col < 8; col++)
                {
                    int v = ((low >> (7 - col)) & 1) | (((high >> (7 - col)) & 1) << 1);
                    if (v == 0 && sprite)
                        continue;
                    Color c = v == 0 ? palettes[0] : palettes[colorIndex + v];
                    bmp.SetPixel(x + (hflip ? 7 - col : col), y + (vflip ? 7 - row : row), c);
                }
            }
        }
    }
}
