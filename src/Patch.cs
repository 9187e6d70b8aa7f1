/*
 * Describes in-place ROM edits as byte runs at fixed addresses, each holding an original and a
 * changed form of equal length. Patch writes either form or checks whether the ROM matches one of
 * them, and MultiPatch does the same across a group. Patches.doors is such a group: it replaces
 * the two door pointer tables with evenly spaced generated tables. A ROM can match the original
 * form, the changed form or neither, and callers such as Level.IsValidDoor treat the three cases
 * differently.
 */
using System;

namespace CSMW_Editor
{
    static class Patches
    {
        private static byte[] FormatDoorB()
        {
            // Builds 28 little-endian pointers, 56 bytes in all, starting at 0xD580 and spaced
            // 0x20 apart, which gives each level room for 8 doors of 4 bytes.
            byte[] result = new byte[56];
            int address = 0xD580;
            for (int i = 0; i < result.Length; i += 2)
            {
                result[i] = (byte)(address);
                result[i + 1] = (byte)(address >> 8);
                address += 0x20;
            }
            return result;
        }

        private static byte[] FormatDoorA()
        {
            byte[] result = new byte[56];
            // The same scheme from 0xD900, spaced 0x40 apart, which gives 8 doors of 8 start point
            // bytes each.
            int address = 0xD900;
            for (int i = 0; i < result.Length; i += 2)
            {
                result[i] = (byte)(address);
                result[i + 1] = (byte)(address >> 8);
                address += 0x40;
            }
            return result;
        }

        /// <summary>
        /// Each generated table has the same length as the original bytes it replaces at that
        /// address, as the Patch constructor requires.
        /// </summary>
        public static MultiPatch doors = new MultiPatch(
            new Patch(0x7EB24, new byte[] { 0x5C, 0xEB, 0x5C, 0xEB, 0x5C, 0xEB, 0x5C, 0xEB, 0x5C, 0xEB, 0x5C, 0xEB, 0x74, 0xEB, 0xAC, 0xEB, 0x5C, 0xEB, 0x5C, 0xEB, 0xCC, 0xEB, 0x04, 0xEC, 0x5C, 0xEB, 0x5C, 0xEB, 0x5C, 0xEB, 0x1C, 0xEC, 0x5C, 0xEB, 0x34, 0xEC, 0x5C, 0xEB, 0x6C, 0xEC, 0x5C, 0xEB, 0x84, 0xEC, 0x5C, 0xEB, 0x9C, 0xEC, 0x5C, 0xEB, 0x5C, 0xEB, 0xB4, 0xEC, 0xEC, 0xEC }, FormatDoorA()),
            new Patch(0x7EA10, new byte[] { 0x48, 0xEA, 0x48, 0xEA, 0x48, 0xEA, 0x48, 0xEA, 0x48, 0xEA, 0x48, 0xEA, 0x54, 0xEA, 0x70, 0xEA, 0x48, 0xEA, 0x48, 0xEA, 0x80, 0xEA, 0x9C, 0xEA, 0x48, 0xEA, 0x48, 0xEA, 0x48, 0xEA, 0xA8, 0xEA, 0x48, 0xEA, 0xB4, 0xEA, 0x48, 0xEA, 0xD0, 0xEA, 0x48, 0xEA, 0xDC, 0xEA, 0x48, 0xEA, 0xE8, 0xEA, 0x48, 0xEA, 0x48, 0xEA, 0xF4, 0xEA, 0x10, 0xEB }, FormatDoorB())
            );
    }

    class MultiPatch
    {
        private Patch[] patches;

        public MultiPatch(params Patch[] patches)
        {
            this.patches = patches;
        }

        public void Apply(NesRomReader reader)
        {
            foreach (var p in patches)
                p.Apply(reader);
        }

        public void Remove(NesRomReader reader)
        {
            foreach (var p in patches)
                p.Remove(reader);
        }

        public bool IsOriginal(NesRomReader reader)
        {
            foreach (var p in patches)
                if (!p.IsOriginal(reader))
                    return false;
            return true;
        }

        public bool IsChanged(NesRomReader reader)
        {
            // True only if every patch in the group matches its changed bytes; an empty group
            // counts as matching.
            foreach (var p in patches)
                if (!p.IsChanged(reader))
                    return false;
            return true;
        }
    }

    class Patch
    {
        private int address;
        private byte[] original;
        private byte[] changed;

        public Patch(int address, byte[] original, byte[] changed)
        {
            this.address = address;
            this.original = original;
            this.changed = changed;
            // The two forms must be the same length, so applying or removing writes over exactly
            // the same byte range.
            if (original.Length != changed.Length)
                throw new Exception("Patch size doesn't match original.");
        }

        public void Apply(NesRomReader reader)
        {
            Patching(reader, changed);
        }

        public void Remove(NesRomReader reader)
        {
            Patching(reader, original);
        }

        public bool IsOriginal(NesRomReader reader)
        {
            return Compare(reader, original);
        }

        public bool IsChanged(NesRomReader reader)
        {
            return Compare(reader, changed);
        }

        private void Patching(NesRomReader reader, byte[] data)
        {
            for (int i = 0; i < data.Length; i++)
                reader.Write8(address + i, data[i]);
        }

        /// <summary>
        /// Stops at the first byte that differs.
        /// </summary>
        private bool Compare(NesRomReader reader, byte[] data)
        {
            for (int i = 0; i < data.Length; i++)
                if (reader.Read8(address + i) != data[i])
                    return false;
            return true;
        }
    }
}
