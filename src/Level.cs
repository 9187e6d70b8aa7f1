/*
 * Reads and edits one level's data inside the ROM image held by a NesRomReader: the chunk map and
 * 256-byte tile chunks, CHR bank bytes, palettes, tile property tables, entities, start points and
 * doors. The constructor works out the level's base addresses from its index (or uses fixed ones
 * for the world map, index -1) and builds a CharSet for drawing. Tile coordinates go through the
 * chunk map: a column and row pick a chunk byte, and that byte picks which 256-byte block of tiles
 * to use. Door data moves between two pointer layouts through Patches.doors, and
 * FormatDoorPointers carries the door bytes across when it switches them.
 */
using System;
using System.Drawing;

namespace CSMW_Editor
{
    class Level
    {
        // Variables

        NesRomReader _reader;

        internal NesRomReader reader { get { return _reader; } }
        /// <summary>
        /// Base of the level's tile chunks; a chunk value c selects the 256 bytes at address + c *
        /// 256, laid out as 16 rows of 16 tiles.
        /// </summary>
        int address;
        int _levelIndex;
        /// <summary>
        /// Start of the chunk map: two rows of chunkCount bytes, each byte naming the chunk shown
        /// at that 16x16-tile cell.
        /// </summary>
        int chunkAddr;
        int _chunkCount;

        public int levelIndex { get { return _levelIndex; } }
        public int chunkCount { get { return _chunkCount; } }

        /// <summary>
        /// Built in Constructor; the property methods use its assemble pointer and Render draws
        /// from its last rendered bitmap.
        /// </summary>
        public CharSet charset;

        // Constructor
        public Level(NesRomReader reader, int levelIndex)
        {
            _levelIndex = levelIndex;
            _reader = reader;

            // Index -1 is the world map, which uses fixed addresses, a fixed CHR bank list and
            // bank 44 for its assemble tables.
            if (levelIndex == -1)
            {
                int chunkAddr = 1600;
                Constructor(levelIndex, 0x05C000, chunkAddr + 360448, 18, 0x10, 2048, 44);
            }
            else
            {
                // Worked example for levelIndex 5: chunkAddr = 1536 + 1 * 64 = 1600, bank 28 + 1 =
                // 29, so the chunk map is at 1600 + 29 * 8192, tiles start at 5 * 8192 and the
                // assemble pointer is 2048.
                int chunkAddr = 1536 + (levelIndex & 3) * 64;
                Constructor(levelIndex, (levelIndex) * 8192, chunkAddr + (28 + levelIndex / 4) * 8192, 18, levelIndex, (levelIndex & 3) * 2048, 28 + levelIndex / 4);
            }
        }

        // Constructor


        void Constructor(int levelIndex, int address, int chunkAddr, int chunkCount, int charset, int assemblePointer, int assembleBank)
        {
            this.address = address;
            this.chunkAddr = chunkAddr;
            this._chunkCount = chunkCount;

            byte[] bgchr;

            if (levelIndex >= 0)
            {
                // The four CHR bank bytes go into an 8-slot array with banks 0 and 2 in the first
                // two slots, banks 1 and 3 in the last two, and zeros between.
                bgchr = new byte[] { GetChrBank(0), GetChrBank(2), 0, 0, 0, 0, GetChrBank(1), GetChrBank(3) };
            }
            else
            {
                bgchr = new byte[] { 0xE8, 0xEA, 0, 0, 0, 0, 0xE9, 0xEB };
            }

            this.charset = new CharSet(_reader, bgchr, true, _reader.ReadBytes(GetBackgroundPalettePointer(levelIndex), 16), assemblePointer, assembleBank);
        }

        // ChrBanks

        public static int GetChrBankPointer(int level) { if (level == 21) level = 22; else if (level == 22) level = 21; return 0x4EA89 + level * 4; }

        /// <summary>
        /// Reads one byte of the level's 4-byte CHR bank entry; GetChrBankPointer places entries 4
        /// bytes apart from 0x4EA89 and swaps the entries of levels 21 and 22, so level 3 reads
        /// 0x4EA95 + index.
        /// </summary>
        public byte GetChrBank(int index)
        {
            return reader.Read8(GetChrBankPointer(levelIndex) + index);
        }

        public byte[] GetChrBanks()
        {
            byte[] result = new byte[4];
            for (int i = 0; i < result.Length; i++)
                result[i] = GetChrBank(i);
            return result;
        }

        public void SetChrBank(int index, int value)
        {
            // Changes only the ROM byte; the CharSet keeps its old banks until RefreshCharSet is
            // called.
            reader.Write8(GetChrBankPointer(levelIndex) + index, value);
        }

        public void RefreshCharSet()
        {
            // Hands the current four bank bytes to the CharSet and redraws it, so edits made with
            // SetChrBank appear.
            charset.SetBackgroundChrBanks(GetChrBanks());
            charset.Render();
        }

        // Palettes
        public int GetBackgroundPalettePointer(int index)
        {
            // The world map uses a fixed address; other levels read a 16-bit pointer from a table
            // with 4-byte entries and keep its low 13 bits as an offset from 0x7E000. The index
            // argument chooses the entry, while the world map test uses the levelIndex field.
            if (levelIndex == -1)
                return 0x53169;
            else
                return 0x7E000 + (_reader.Read16(0x7F9FC + (index * 4) + 0) & 0x1FFF);
        }

        public int GetSpritePalettePointer(int index)
        {
            // Same table as the background palette, reading the 16-bit word 2 bytes later in each
            // 4-byte entry.
            if (levelIndex == -1)
                return 0x53189;
            else
                return 0x7E000 + (_reader.Read16(0x7F9FE + (index * 4) + 0) & 0x1FFF);
        }

        // Chunks and tiles
        public int GetChunkFromTile(int x, int y)
        {
            // Tile rows 0 to 14 map straight through and rows 15 and up shift down one, so
            // chunk-space row 15 is never addressed; for example x = 37, y = 20 becomes y = 21,
            // chunk column 2, chunk row 1, index 2 + 1 * chunkCount.
            y = y < 0x0F ? y : y + 1;
            return _reader.Read8(chunkAddr + (((x & 0xFFF0) / 16) + (((y & ~0x0F) / 16) * chunkCount)));
        }

        public void SetChunkFromTile(int x, int y, int value)
        {
            y = y < 0x0F ? y : y + 1;
            _reader.Write8(chunkAddr + (((x & 0xFFF0) / 16) + (((y & ~0x0F) / 16) * chunkCount)), value);
        }

        public int GetChunk(int index)
        {
            return _reader.Read8(chunkAddr + index);
        }

        public void SetChunk(int index, int value)
        {
            _reader.Write8(chunkAddr + index, value);
        }

        /// <summary>
        /// Counts how often each chunk value appears across both map rows (chunkCount * 2 entries);
        /// the result array has one slot for each chunk value from 0 to 31.
        /// </summary>
        public int[] GetChunkUsageCount()
        {
            int[] result = new int[32];
            for (int i = 0; i < chunkCount * 2; i++)
                result[GetChunk(i)]++;
            return result;
        }

        public int GetTilePointer(int x, int y)
        {
            // The chunk byte picks a 256-byte block, the row inside the chunk adds 16 per row and
            // the low 4 bits of x give the column; for x = 37, y = 20 (mapped to 21) that is
            // address + chunk * 256 + 5 * 16 + 5.
            y = y < 0x0F ? y : y + 1;
            int yOffset = (y & 0x0F) * 16;
            int c = _reader.Read8(chunkAddr + (((x & 0xFFF0) / 16) + (((y & ~0x0F) / 16) * chunkCount))) << 8;
            return address + c + yOffset + (x & 0x0F);
        }

        public byte[,] GetTiles(Rectangle rect)
        {
            byte[,] result = new byte[rect.Width, rect.Height];
            int addr;

            // Performs the same address calculation as GetTilePointer, inline for each cell, and
            // fills result[column, row] relative to the rectangle's corner.
            for (int y = rect.Y + rect.Height, j = rect.Y; j < y; j++)
            {
                int j_2 = j < 0x0F ? j : j + 1;
                int yOffset = (j_2 & 0x0F) * 16;

                for (int x = rect.X + rect.Width, i = rect.X; i < x; i++)
                {
                    addr = _reader.Read8(chunkAddr + (((i & 0xFFF0) / 16) + (((j_2 & ~0x0F) / 16) * chunkCount))) << 8;
                    result[i - rect.X, j - rect.Y] = _reader.Read8(address + addr + yOffset + (i & 0x0F));
                }
            }

            return result;
        }

        public int GetTile(int x, int y)
        {
            return _reader.Read8(GetTilePointer(x, y));
        }

        public void SetTile(int x, int y, int value)
        {
            // With the lockDuplicateChunks option on, writes to a tile whose chunk is used by more
            // than one map cell are dropped without notice, because a change there would show up
            // at every place that uses the chunk.
            if (GlobalOptions.lockDuplicateChunks.Value)
                if (IsInDuplicateChunk(x, y))
                    return;

            _reader.Write8(GetTilePointer(x, y), value);
        }

        public int GetNewEntityIndex()
        {
            // Entity IDs are stored in tile row 28 across the full width (chunkCount * 16
            // columns); IDs of 64 or more are ignored when marking used slots.
            bool[] usedEntityIndexes = new bool[64];
            for (int i = 0; i < chunkCount * 16; i++)
            {
                int entID = GetTile(i, 28);
                if (entID < usedEntityIndexes.Length)
                    usedEntityIndexes[entID] = true;
            }
            // Starts at 1, so 0 is never returned; the lowest free ID from 1 to 63 is returned, or
            // -1 when all are taken.
            for (int i = 1; i < usedEntityIndexes.Length; i++)
                if (!usedEntityIndexes[i])
                    return i;
            return -1;
        }

        /// <summary>
        /// One column's entity bytes: its ID and two position bytes, where 0xFF in a position byte
        /// means that position is absent.
        /// </summary>
        public struct EntityPlacement
        {
            public byte index, high, low;

            public EntityPlacement(int index, int high, int low)
            {
                this.index = (byte)index;
                this.high = (byte)high;
                this.low = (byte)low;
            }

            public bool HasHigh { get { return high != 0xFF; } }
            public bool HasLow { get { return low != 0xFF; } }

            public int GetHighYCoordinate()
            {
                return (high & 0xF0);
            }

            public int GetLowYCoordinate()
            {
                // The low position is placed 0xF0 below the high one: low 0x35 gives 0x30 + 0xF0 =
                // 0x120, while high 0x35 gives 0x30.
                return (low & 0xF0) + 0xF0;
            }
        }

        public EntityPlacement GetEntity(int x)
        {
            // The ID is at tile row 28 and the high and low bytes are one and two tile rows below
            // it (+16 and +32); mapped row 29 sits at row 13 of its chunk, so all three stay
            // inside the same 256-byte chunk.
            int addr = GetTilePointer(x, 28);
            return new EntityPlacement(_reader.Read8(addr), _reader.Read8(addr + 16), _reader.Read8(addr + 32));
        }

        public void SetEntity(int x, EntityPlacement value)
        {
            int addr = GetTilePointer(x, 28);
            _reader.Write8(addr, value.index);
            _reader.Write8(addr + 16, value.high);
            _reader.Write8(addr + 32, value.low);
        }

        // Tiles tab
        public enum PropertyEnum
        {
            chr0 = 0,
            chr1 = 1,
            chr2 = 2,
            chr3 = 3,
            palette = 4,
            behavior = 5,
        }

        /// <summary>
        /// Six property bytes for one tile, in PropertyEnum order. Because this is a struct holding
        /// an array, copies share the array unless Clone is used.
        /// </summary>
        public struct Properties
        {
            private byte[] _data;
            public byte[] data { get { return _data; } }


            public byte chr0 { get { return _data[0]; } set { _data[0] = value; } }
            public byte chr1 { get { return _data[1]; } set { _data[1] = value; } }
            public byte chr2 { get { return _data[2]; } set { _data[2] = value; } }
            public byte chr3 { get { return _data[3]; } set { _data[3] = value; } }
            public byte palette { get { return _data[4]; } set { _data[4] = value; } }
            public byte behavior { get { return _data[5]; } set { _data[5] = value; } }

            public byte this[int index] { get { return _data[index]; } set { _data[index] = value; } }

            public Properties(byte[] data)
            {
                // Array.Resize pads a shorter array with zeros and cuts a longer one to six bytes.
                Array.Resize(ref data, 6);
                _data = data;
            }

            public Properties(byte chr0, byte chr1, byte chr2, byte chr3, byte palette, byte behavior)
            {
                _data = new byte[6] { chr0, chr1, chr2, chr3, palette, behavior };
            }

            public Properties Clone()
            {
                // A copy of the bytes, since the constructor may keep the array it is given.
                return new Properties((byte[])_data.Clone());
            }
        }

        public int GetProperty(int tileIndex, PropertyEnum property)
        {
            // The assemble tables are six planes of 256 bytes each, one per PropertyEnum value,
            // indexed by tile number; this method does not mask tileIndex, unlike GetProperties.
            return _reader.Read8(charset.GetAssemblePointer() + (int)property * 256 + tileIndex);
        }

        public Properties GetProperties(int tileIndex)
        {
            // Masking keeps the tile index from 0 to 255, inside one 256-byte plane.
            tileIndex &= 0xFF;
            int p = charset.GetAssemblePointer();
            return new Properties(
                _reader.Read8(p + 0 + tileIndex),
                _reader.Read8(p + 256 + tileIndex),
                _reader.Read8(p + 512 + tileIndex),
                _reader.Read8(p + 768 + tileIndex),
                _reader.Read8(p + 1024 + tileIndex),
                _reader.Read8(p + 1280 + tileIndex)
            );
        }

        public void SetProperty(int tileIndex, PropertyEnum property, int value)
        {
            _reader.Write8(charset.GetAssemblePointer() + (int)property * 256 + tileIndex, value);
        }

        public void SetProperties(int tileIndex, Properties value)
        {
            // Writes the six bytes back into the same planes that GetProperties reads from, with
            // tileIndex left unmasked.
            int p = charset.GetAssemblePointer();
            for (int i = 0; i < 6; i++)
                _reader.Write8(p + i * 256 + tileIndex, value[i]);
        }

        public static int GetBehaviorCodePointer(NesRomReader reader, int index)
        {
            // The lowest bit of index is cleared, so indexes 4 and 5 both read the 16-bit entry at
            // 0x4E04C.
            return reader.Read16(0x4E048 + (index & 0xFE));
        }

        // Startpoints (and doors) tab
        public enum StartPoint
        {
            CameraXhigh = 0,
            CameraYhigh = 1,
            MarioXlow = 2,
            MarioYlow = 3,
            BoundLeft = 4,
            BoundRight = 5,
            BoundTop = 6,
            BoundBottom = 7,
        }

        public void SetEntityIndex(int index, int value)
        {
            // Addition binds tighter than &, so the world's 16-bit pointer plus (levelIndex & 3) *
            // 16 is masked to 13 bits as a whole; levelIndex 6 reads the world pointer at 0x7A84A
            // and adds 0x20.
            int bankStartAddr = _reader.Read16(0x7A848 + (levelIndex >> 2) * 2) + ((levelIndex << 4) & 0x30) & 0x1FFF;
            _reader.Write8(0x7A000 + bankStartAddr + index, value);
        }

        public int GetEntityIndex(int index)
        {
            int bankStartAddr = _reader.Read16(0x7A848 + (levelIndex >> 2) * 2) + ((levelIndex << 4) & 0x30) & 0x1FFF;
            return _reader.Read8(0x7A000 + bankStartAddr + index);
        }

        public void SetEntityIndexes(byte[] data)
        {
            // Writes at most 16 bytes, matching the 16 read by GetEntityIndexes; any extra input
            // bytes are ignored.
            for (int i = 0; i < data.Length && i < 16; i++)
                SetEntityIndex(i, data[i]);
        }

        public byte[] GetEntityIndexes() // returns a byte[16]
        {
            byte[] result = new byte[16];
            for (int i = 0; i < result.Length; i++)
                result[i] = (byte)GetEntityIndex(i);
            return result;
        }

        public bool IsInDuplicateChunk(int x, int y)
        {
            // True when the chunk holding this tile appears more than once in the chunk map.
            int chunk = GetChunkFromTile(x, y), cnt = 0;
            for (int i = 0; i < chunkCount * 2; i++)
                if (GetChunk(i) == chunk)
                    cnt++;
            return cnt > 1;
        }

        public int GetStartpoint(bool checkpoint, StartPoint variable)
        {
            // Each world has a 16-bit pointer in one of two tables, a checkpoint table or a normal
            // one; its low 13 bits plus 0x7A000 locate the world's block, which holds 8 bytes per
            // level in StartPoint order.
            return _reader.Read8((_reader.Read16((checkpoint ? 0x7B76E : 0x7B676) + ((levelIndex / 4) * 2)) & 0x1FFF) + 0x7A000 + (levelIndex & 3) * 8 + (int)variable);
        }

        public void SetStartpoint(bool checkpoint, StartPoint variable, int value)
        {
            _reader.Write8((_reader.Read16((checkpoint ? 0x7B76E : 0x7B676) + ((levelIndex / 4) * 2)) & 0x1FFF) + 0x7A000 + (levelIndex & 3) * 8 + (int)variable, value);
        }

        // Doors

        public static int[] originalDoorCounts = new int[] { 0, 0, 0, 3, 0, 0, 5, 4, 0, 0, 7, 3, 0, 0, 0, 3, 0, 7, 0, 3, 0, 3, 0, 3, 0, 0, 5, 5 };

        public bool IsValidDoor(int levelSource, int doorNumber)
        {
            // With the original door layout only the listed count of doors per level is valid;
            // with the patched layout every door number is accepted; a ROM that matches neither
            // layout has no valid doors.
            if (Patches.doors.IsOriginal(reader))
                return (doorNumber < originalDoorCounts[levelSource]);
            else if (Patches.doors.IsChanged(reader))
                return true;
            else
                return false;
        }

        public int GetDoorStartpoint(int levelSource, int doorNumber, StartPoint variable)
        {
            // Door start points are 8-byte entries in StartPoint order, found through
            // GetDoorPointerA.
            return _reader.Read8(GetDoorPointerA(levelSource) + (doorNumber * 8) + (int)variable);
        }

        public void SetDoorStartpoint(int levelSource, int doorNumber, StartPoint variable, int value)
        {
            _reader.Write8(GetDoorPointerA(levelSource) + (doorNumber * 8) + (int)variable, value);
        }

        public int GetDoorStageDest(int levelSource, int doorNumber, int variable)
        {
            // Door destination data is made of 4-byte entries, found through GetDoorPointerB.
            return _reader.Read8(GetDoorPointerB(levelSource) + (doorNumber * 4) + variable);
        }

        public void SetDoorStageDest(int levelSource, int doorNumber, int variable, int value)
        {
            _reader.Write8(GetDoorPointerB(levelSource) + (doorNumber * 4) + variable, value);
        }

        public int GetDoorPointerA(int levelSource)
        {
            // The top three bits of the 16-bit pointer choose the ROM region and the low 13 bits
            // give the offset; 0xD900 has top bits 6 and maps to 0x48000 + 0x1900 = 0x49900. Any
            // other top value throws.
            int levelPointer = reader.Read16(0x7EB24 + levelSource * 2);
            switch (levelPointer >> 13)
            {
                case 6: return 0x48000 + (levelPointer & 0x1FFF);
                case 7: return 0x7E000 + (levelPointer & 0x1FFF);
                default: throw new IndexOutOfRangeException();
            }
        }

        public int GetDoorPointerB(int levelSource)
        {
            int levelPointer = reader.Read16(0x7EA10 + levelSource * 2);
            switch (levelPointer >> 13)
            {
                case 6: return 0x48000 + (levelPointer & 0x1FFF);
                case 7: return 0x7E000 + (levelPointer & 0x1FFF);
                default: throw new IndexOutOfRangeException();
            }
        }

        public void FormatDoorPointers()
        {
            // Every door's 12 bytes (8 start point, 4 destination) for 28 levels and 8 doors each
            // are copied out through the current pointers before the tables change.
            byte[,,] data = new byte[28, 8, 12];
            for (int i = 0; i < 28; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    for (int k = 0; k < 8; k++)
                    {
                        data[i, j, k] = (byte)GetDoorStartpoint(i, j, (StartPoint)k);
                    }
                    for (int k = 0; k < 4; k++)
                    {
                        data[i, j, k + 8] = (byte)GetDoorStageDest(i, j, k);
                    }
                }
            }
            // Applying the patch rewrites both pointer tables, so the saved bytes are then written
            // to the new locations; reading after this step would read from the new, unfilled
            // areas.
            Patches.doors.Apply(reader);
            for (int i = 0; i < 28; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    for (int k = 0; k < 8; k++)
                    {
                        SetDoorStartpoint(i, j, (StartPoint)k, data[i, j, k]);
                    }
                    for (int k = 0; k < 4; k++)
                    {
                        SetDoorStageDest(i, j, k, data[i, j, k + 8]);
                    }
                }
            }
        }

        /// <summary>
        /// Level 7 gives "2-Fort" and level 5 gives "2-2": every fourth level of a world is named
        /// Fort.
        /// </summary>
        public static string GetLevelName(int levelIndex)
        {
            if (levelIndex == -1)
                return "World map";
            else
                return string.Format("{0}-{1}", levelIndex / 4 + 1, levelIndex % 4 == 3 ? "Fort" : (levelIndex % 4 + 1).ToString());
        }

        // Drawing

        public void Render(Graphics g, Rectangle rect)
        {
            // Draws all 28 tile rows no matter what rect.Y and rect.Height are, and covers only
            // the rect's columns; each tile is a 16x16 pixel cell on the output.
            Bitmap bitmap = charset.previousBitmap;
            for (int j = 0; j < 28; j++)
            {
                int j_2 = j < 0x0F ? j : j + 1;
                int yOffset = (j_2 & 0x0F) * 16;

                for (int x = rect.X + rect.Width, i = rect.X; i < x; i++)
                {
                    int pageAddr = _reader.Read8(chunkAddr + (((i & 0xFFF0) / 16) + (((j_2 & ~0x0F) / 16) * chunkCount))) << 8;
                    byte tileID = _reader.Read8(address + pageAddr + yOffset + (i & 0x0F));
                    // The low nibble of the tile ID gives the column and the high nibble the row
                    // of its 16x16 cell in the charset bitmap.
                    int u = (tileID & 0x0F), v = (tileID >> 4);
                    g.DrawImage(bitmap, new Rectangle((i - rect.X) * 16, (j - rect.Y) * 16, 16, 16), new Rectangle(u * 16, v * 16, 16, 16), GraphicsUnit.Pixel);
                }
            }
        }
    }
}
