using System;
using System.Windows.Forms;

namespace CSMW_Editor
{
    public partial class FrmEntityList : Form
    {
        private Level level;

        public FrmEntityList(object level)
        {
            this.level = (Level)level;

            InitializeComponent();
        }

        private void FrmEntityList_Load(object sender, EventArgs e)
        {
            Text += ": " + Level.GetLevelName(level.levelIndex);
            // The text box handler fills the list.
            txtEntityHex.Text = Hex.ConvertToHexString(level.GetEntityIndexes());
        }

        private void txtEntityHex_TextChanged(object sender, EventArgs e)
        {
            // A null result means the text did not parse, and nothing is written. At most the
            // first 16 bytes are used.
            byte[] hex = Hex.ConvertFromHexString(txtEntityHex.Text);
            if (hex != null)
            {
                level.SetEntityIndexes(hex);
                UpdateList();
            }
        }

        private void UpdateList()
        {
            listEntities.Items.Clear();
            byte[] ids = level.GetEntityIndexes();
            for (int i = 0; i < ids.Length; i++)
                listEntities.Items.Add($"{i.ToString("x")}: {ids[i].ToString("x2")} - {EntityGraphics.entityName[ids[i]]}");
        }
    }
}
