/*
 * Lets the user choose one stage's music from a list and writes the choice into the game's two
 * per-stage music tables. On load the list is filled with the names, and the entry whose number
 * matches the stage's current start music is selected while changingGui is set, so that selection
 * writes nothing. Each later pick by the user writes the same number to both tables. A level index
 * of -1 leaves the list unselected, and the handler skips every write.
 */
using System;
using System.Windows.Forms;

namespace CSMW_Editor
{
    public partial class FrmMusicSelect : Form
    {
        /// <summary>
        /// One byte a stage, in stage order: the music played when the stage starts, and the music
        /// played again after an invincibility star.
        /// </summary>
        const int startMusicTable = 0x7F0DB;
        const int starMusicTable = 0x724DE;

        /// <summary>
        /// Paired by position with musicNames, so selected index 3 writes 0x23; 0x2E is not in the
        /// list.
        /// </summary>
        static readonly byte[] musicNumbers = { 0x20, 0x21, 0x22, 0x23, 0x24, 0x25, 0x26, 0x27, 0x28, 0x29, 0x2A, 0x2B, 0x2C, 0x2D, 0x2F };
        static readonly string[] musicNames = { "Title", "Game over", "Player down", "Victory", "Main map", "Yoshi's island", "Valley of Bowser / Star", "Vanilla dome", "Forest of illusion", "Overworld", "Underground", "Ghost house", "Castle", "Underwater", "Ending" };

        private NesRomReader reader;
        private int levelIndex;
        private bool changingGui;

        public FrmMusicSelect(NesRomReader reader, int levelIndex)
        {
            this.reader = reader;
            this.levelIndex = levelIndex;

            InitializeComponent();
        }

        private void FrmMusicSelect_Load(object sender, EventArgs e)
        {
            listMusic.Items.AddRange(musicNames);
            if (levelIndex == -1)
            {
                Text += ": the World map has no stage music";
                return;
            }

            Text += ": " + Level.GetLevelName(levelIndex);
            // Selecting the current music must not write it into the star table.
            changingGui = true;
            // If the stored byte is not in musicNumbers, IndexOf returns -1 and the list stays
            // unselected.
            listMusic.SelectedIndex = Array.IndexOf(musicNumbers, reader.Read8(startMusicTable + levelIndex));
            changingGui = false;
        }

        private void listMusic_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (changingGui || levelIndex == -1 || listMusic.SelectedIndex < 0) return;
            reader.Write8(startMusicTable + levelIndex, musicNumbers[listMusic.SelectedIndex]);
            reader.Write8(starMusicTable + levelIndex, musicNumbers[listMusic.SelectedIndex]);
        }
    }
}
