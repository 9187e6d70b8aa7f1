using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CSMW_Editor.Edit;
using Xunit;

namespace CSMW_Editor.Tests
{
    public class PathEditTests
    {
        /// <summary>
        /// The steps of a script slot as the image holds them: move, direction, distance, sprite.
        /// </summary>
        static byte[] Script(NesRomReader reader, int slot)
        {
            var steps = new List<byte>();
            int addr = (reader.Read16(0x551FD + slot * 2) & 0x1FFF) | 0x54000;
            while (reader.Read8(addr) != 0xFF)
                steps.Add(reader.Read8(addr++));
            return steps.ToArray();
        }

        static NesRomReader WorldMap()
        {
            var reader = TestRom.Create();
            // Path 0: Mario walks east 2 tiles; path 1: east 1 tile; every other script is empty.
            for (int i = 0; i < 64; i++)
                reader.Write16(0x551FD + i * 2, i == 0 ? 0x927D : i == 2 ? 0x9282 : 0x9287);
            new byte[] { 1, 2, 0x20, 17, 0xFF, 1, 2, 0x10, 17, 0xFF, 0xFF }.CopyTo(reader.data, 16 + 0x5527D);
            // Mario starts at (64, 64); X is stored with 64 added.
            reader.Write16(0x55B83, 0x8000);
            reader.Write8(0x55B85, 0x40);
            return reader;
        }

        [Fact]
        public void NodeEditsAreWrittenBackAsScripts()
        {
            var reader = WorldMap();
            var level = new Level(reader, -1);
            var tool = new PathEdit();
            tool.ToolChanged(true);
            GlobalOptions.pathSelect = -1;
            var origin = new Point(0, 0);
            // With no node selected, Enter and Delete have nothing to act on.
            GlobalOptions.selectedNode = null;
            Assert.False(tool.KeyDown(level, new KeyEventArgs(Keys.Enter)));
            Assert.False(tool.KeyDown(level, new KeyEventArgs(Keys.Delete)));

            tool.MouseMove(level, TestRom.Mouse(MouseButtons.None, 72, 72), 0, origin);
            tool.MouseDown(level, TestRom.Mouse(MouseButtons.Left, 72, 72), 0, origin);
            Assert.Same(tool.GetPathScript(reader, 0, false)[0], GlobalOptions.selectedNode);

            // Dragged 40 pixels down: south (4), rounded to 48, walking down (sprite 0).
            tool.MouseMove(level, TestRom.Mouse(MouseButtons.Right, 72, 112), 0, origin);
            Assert.Equal(new byte[] { 1, 4, 48, 0 }, Script(reader, 0));

            tool.MouseMove(level, TestRom.Mouse(MouseButtons.None, 72, 72), 0, origin);
            tool.MouseDown(level, TestRom.Mouse(MouseButtons.Middle, 72, 72), 0, origin);
            tool.KeyDown(level, new KeyEventArgs(Keys.Enter));
            Assert.Equal(new byte[] { 0, 4, 48, 0, 0, 4, 16, 0 }, Script(reader, 0));
            // The way back is the forward script reversed and turned around (north, walking up).
            Assert.Equal(new byte[] { 0, 0, 16, 3, 0, 0, 48, 3 }, Script(reader, 3));

            tool.KeyDown(level, new KeyEventArgs(Keys.Delete));
            Assert.Equal(new byte[] { 0, 4, 16, 0 }, Script(reader, 0));
            Assert.Same(tool.GetPathScript(reader, 0, false)[0], GlobalOptions.selectedNode);
            Assert.Equal(new byte[] { 1, 2, 16, 17 }, Script(reader, 2));
        }

        [Fact]
        public void PathAndNodeListsSelectANodeInTheMainWindow()
        {
            var reader = WorldMap();
            // Path 1 walks down, so its node shows another animation than path 0's.
            reader.Write8(0x55285, 0);
            var form = TestRom.OpenMainWindow(reader, 0);
            TestRom.Get<ToolStripMenuItem>(form, "stageToolStripMenuItem").DropDownItems[28].PerformClick();
            TestRom.Get<ListBox>(form, "listTools").SelectedIndex = 10;
            Assert.True(TestRom.Get<Panel>(form, "panelPath").Visible);
            var paths = TestRom.Get<ListBox>(form, "listPath");
            var nodes = TestRom.Get<ListBox>(form, "listPathNode");
            var animation = TestRom.Get<ComboBox>(form, "comboPathSprite");
            GlobalOptions.selectedNode = null;
            animation.SelectedIndex = 1;
            paths.SelectedIndex = 1;
            nodes.SelectedIndex = 0;
            Assert.Equal("Walk right", animation.Text);

            paths.SelectedIndex = 2;
            Assert.Equal("M, E, 1.0", nodes.Items[0].ToString());
            nodes.SelectedIndex = 0;

            Assert.Same(nodes.Items[0], GlobalOptions.selectedNode);
            Assert.Equal("Walk down", animation.Text);
            Assert.Equal(new byte[] { 1, 2, 16, 0 }, Script(reader, 2));

            // Enter rebuilds the node list; the node stays selected and its animation can change.
            TestRom.Call(form, "Form1_KeyDown", form, new KeyEventArgs(Keys.Enter));
            Assert.Equal(2, nodes.Items.Count);
            Assert.Same(nodes.SelectedItem, GlobalOptions.selectedNode);
            animation.SelectedIndex = 0;
            Assert.Equal(new byte[] { 1, 2, 16, 17, 1, 2, 16, 0 }, Script(reader, 2));
        }
    }
}
