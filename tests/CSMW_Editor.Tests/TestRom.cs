using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The editor's shared state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CSMW_Editor.Tests
{
    /// <summary>
    /// Builds in memory the ROM image the tests need: header, 512 KiB PRG and 256 KiB CHR, with the
    /// tables Level reads for every stage and nothing else. Also reaches the windows' handlers.
    /// </summary>
    static class TestRom
    {
        public static readonly byte[] backgroundPalette = { 0x0F, 0x01, 0x11, 0x21, 0x0F, 0x06, 0x16, 0x26, 0x0F, 0x09, 0x19, 0x29, 0x0F, 0x04, 0x14, 0x24 };

        public static NesRomReader Create()
        {
            byte[] data = new byte[16 + 0x80000 + 0x40000];
            new byte[] { 0x4E, 0x45, 0x53, 0x1A, 32, 32 }.CopyTo(data, 0);
            var reader = new NesRomReader(data, 16);
            // The door pointer tables as the original game holds them.
            Patches.doors.Remove(reader);
            for (int i = 0; i < 28; i++)
            {
                // Chunk table: the top row uses chunks 0 to 17, the bottom row 18 to 29 and then
                // 18 to 23 again, so 30 and 31 are free.
                int chunkAddr = 1536 + (i & 3) * 64 + (28 + i / 4) * 8192;
                for (int k = 0; k < 18; k++)
                {
                    reader.Write8(chunkAddr + k, k);
                    reader.Write8(chunkAddr + 18 + k, 18 + k % 12);
                }
                for (int k = 0; k < 4; k++)
                    reader.Write8(Level.GetChrBankPointer(i) + k, i * 4 + k);
                reader.Write16(0x7F9FC + i * 4, 0xF400 + i * 32);
                reader.Write16(0x7F9FE + i * 4, 0xF410 + i * 32);
                backgroundPalette.CopyTo(reader.data, 16 + 0x7F400 + i * 32);
                // Entity lists and start points: one pointer for each group of four stages.
                reader.Write16(0x7A848 + (i >> 2) * 2, 0xA900 + (i >> 2) * 0x40);
                reader.Write16(0x7B676 + (i >> 2) * 2, 0xB000 + (i >> 2) * 0x20);
                reader.Write16(0x7B76E + (i >> 2) * 2, 0xB100 + (i >> 2) * 0x20);
            }
            return reader;
        }

        /// <summary>
        /// Sets the top left pixel of a char in a 1 KiB CHR bank to a colour value 0 to 3.
        /// </summary>
        public static void SetPixel(NesRomReader reader, int bank, int chr, int value)
        {
            int addr = reader.chrStart + bank * 0x400 + chr * 16;
            reader.Write8(addr, (value & 1) << 7);
            reader.Write8(addr + 8, (value >> 1) << 7);
        }

        public static void AssertColor(Color expected, Bitmap bmp, int x, int y)
        {
            Assert.Equal(expected.ToArgb(), bmp.GetPixel(x, y).ToArgb());
        }

        /// <summary>
        /// The game's sprite routine at $ED14 in the last bank, reduced to drawing one OAM entry
        /// (Y $80, tile 7, palette 1, X $80) whose colour 1 is $2A, from sprite bank $20.
        /// </summary>
        public static void AddSpriteRoutine(NesRomReader reader)
        {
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
        }

        /// <summary>
        /// The main window with the image open on a stage, as File > Open and the Stage menu leave
        /// it.
        /// </summary>
        public static Form1 OpenMainWindow(NesRomReader reader, int stage)
        {
            var form = new Form1();
            form.Show();
            Set(form, "reader", reader);
            Call(form, "SelectStage", stage);
            GlobalOptions.OnDoorHexBChanged();
            return form;
        }

        const BindingFlags members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, members).Invoke(target, args);
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, members).GetValue(target);
        }

        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, members).SetValue(target, value);
        }

        /// <summary>
        /// Runs the action, giving each message box it opens the answer; tells how many opened.
        /// </summary>
        public static int AnswerMessageBoxes(DialogResult answer, Action action)
        {
            int shown = 0;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.DialogResult == DialogResult.None).ToArray())
                    {
                        shown++;
                        box.DialogResult = answer;
                    }
                };
                timer.Start();
                action();
            }
            return shown;
        }

        public static MouseEventArgs Mouse(MouseButtons button, int x, int y)
        {
            return new MouseEventArgs(button, 1, x, y, 0);
        }
    }
}
