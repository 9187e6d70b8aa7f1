/*
 * Tool for choosing which chunk ID each stage chunk position uses, through Level's chunk getters
 * and setters. Every mouse handler turns screen pixels into tile coordinates by adding the camera
 * offset and dividing by 16. Mid click stores a chunk ID in copyChunk, left click writes it at
 * another position, and right click moves a shared position to an unused ID. Render labels each
 * visible chunk with its ID and usage count from GetChunkUsageCount.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CSMW_Editor.Edit
{
    class ChunkManager : IEdit
    {
        /// <summary>
        /// Chunk ID captured by mid click and pasted by left click; it stays 0 until the first
        /// capture.
        /// </summary>
        int copyChunk;

        public ChunkManager()
        {

        }

        public string Description()
        {
            return "Mid click to capture as source chunk." + Environment.NewLine +
                "Left click to paste source chunk over to this location." + Environment.NewLine +
                "Right click to allocate unique memory for this chunk. May trigger warning, see note below." + Environment.NewLine + 
                Environment.NewLine +
                "NOTE: Each stage originally takes 18x2 chunks in size, but there's only enough space to store 32 chunks per stage. Hence the use of chunk management.";
        }

        public bool KeyDown(Level level, KeyEventArgs e)
        {
            return false;
        }

        public bool KeyPress(Level level, KeyPressEventArgs e, Shift shift)
        {
            return false;
        }

        public bool KeyUp(Level level, KeyEventArgs e)
        {
            return false;
        }

        public bool MouseDown(Level level, MouseEventArgs e, Shift shift, System.Drawing.Point camera)
        {
            if (e.Button.HasFlag(MouseButtons.Left))
            {
                // Apply copied chunk
                level.SetChunkFromTile((e.X + camera.X) / 16, (e.Y + camera.Y) / 16, copyChunk);
                return true;
            }
            else if (e.Button.HasFlag(MouseButtons.Right))
            {
                int[] chunkUsage = level.GetChunkUsageCount();

                // Check if we can allocate a chunk
                if (chunkUsage[level.GetChunkFromTile((e.X + camera.X) / 16, (e.Y + camera.Y) / 16)] <= 1)
                    return false;
                // Find empty chunk
                for (int i = 0; i < 32; i++)
                {
                    if (chunkUsage[i] == 0)
                    {
                        level.SetChunkFromTile((e.X + camera.X) / 16, (e.Y + camera.Y) / 16, i);
                        return true;
                    }
                }
                MessageBox.Show("Can't allocate more than 32 chunks per stage.");
            }
            else if (e.Button.HasFlag(MouseButtons.Middle))
            {
                // Capturing changes no level data, so the method still returns false.
                copyChunk = level.GetChunkFromTile((e.X + camera.X) / 16, (e.Y + camera.Y) / 16);
            }
            return false;
        }

        public bool MouseMove(Level level, MouseEventArgs e, Shift shift, Point camera)
        {
            // Every move is handled as a press, so holding left pastes across each position the
            // cursor passes. With no button held, no branch matches and false is returned.
            return MouseDown(level, e, shift, camera);
        }

        public bool MouseUp(Level level, MouseEventArgs e, Shift shift, Point camera)
        {
            return false;
        }

        public void Render(Level level, Graphics g, Point camera)
        {
            int[] chunkUsage = level.GetChunkUsageCount();

            // Each chunk column is 256 pixels wide, so at most three columns from camera.X / 256
            // are labelled, capped at chunkCount; e.g. camera.X 600 covers columns 2, 3 and 4.
            for (int start = camera.X / 256 + 3, i = camera.X / 256; i < start && i < level.chunkCount; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    // Second-row chunks are stored after the whole first row, so their index is
                    // offset by chunkCount.
                    int c = i + j * level.chunkCount;
                    int chunk = level.GetChunk(c);
                    Point pos = new Point(16 * 5 - camera.X + i * 256, 16 * 6 - camera.Y + j * 240);
                    g.FillRectangle((chunkUsage[chunk] <= 1 ? Brushes.DarkGoldenrod : Brushes.DarkBlue), new Rectangle(pos, new Size(16 * 6, 32)));
                    using (Font arialFont = new Font(FontFamily.GenericSansSerif, 10))
                    {
                        g.DrawString("Chunk ID: " + chunk + Environment.NewLine + (chunkUsage[chunk] <= 1 ? "Unique!" : "Usage count: " + chunkUsage[chunk]), arialFont, Brushes.White, pos);
                    }
                }
            }
        }

        public void ToolChanged(bool active)
        {
            if (active)
                GlobalOptions.multiSelect = GlobalOptions.MultiSelect.None;
        }

        public bool UpdateTileSelect() { return false; }

        public override string ToString()
        {
            return "- Chunk manager";
        }

    }
}
