/*
 * Wraps a ROM byte array so that other classes can read and write it with addresses relative to
 * realStart; multi-byte values are little-endian. Writes go straight into the shared array.
 */
namespace CSMW_Editor
{
    public class NesRomReader
    {
        // Variables
        int realStart;
        byte[] _data;
        public byte[] data { get { return _data; } }

        public readonly int chrStart = 0x80000;

        public NesRomReader(byte[] data, int realStart)
        {
            this._data = data;
            this.realStart = realStart;
        }
        public byte Read8(int address)
        {
            // Every method adds realStart first, so callers pass addresses that do not include the
            // leading bytes.
            address += realStart;
            return _data[address++];
        }

        public ushort Read16(int address)
        {
            address += realStart;
            // The low byte comes first: bytes 0x34, 0x12 read as 0x1234.
            return (ushort)(_data[address++] | (_data[address++] << 8));
        }

        public int Read32(int address)
        {
            address += realStart;
            // A top byte of 0x80 or more makes the result negative.
            return _data[address++] | (_data[address++] << 8) | (_data[address++] << 16) | (_data[address++] << 24);
        }

        public byte[] ReadBytes(int address, int byteCount)
        {
            address += realStart;
            byte[] result = new byte[byteCount];
            for (int i = 0; i < byteCount; i++)
                result[i] = _data[address++];
            return result;
        }

        public void Write8(int address, int value)
        {
            address += realStart;
            // Only the low 8 bits are stored, so 0x1FF is written as 0xFF.
            _data[address++] = (byte)value;
        }

        public void Write16(int address, int value)
        {
            address += realStart;
            _data[address++] = (byte)value;
            _data[address++] = (byte)(value >> 8);
        }

        public void Write32(int address, int value)
        {
            address += realStart;
            _data[address++] = (byte)value;
            _data[address++] = (byte)(value >> 8);
            _data[address++] = (byte)(value >> 16);
            _data[address++] = (byte)(value >> 24);
        }
    }
}
