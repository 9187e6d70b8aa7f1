using System.Windows.Forms;

namespace CSMW_Editor
{
    /// <summary>
    /// Plain stand-in: running the game from a point of the stage needs an emulator, which this
    /// editor does not hold. The menu items that open it stay hidden; the form only holds the
    /// level.
    /// </summary>
    public partial class FrmEmulate : Form
    {
        private Level level;

        public FrmEmulate(object level)
        {
            this.level = (Level)level;

            InitializeComponent();
        }
    }
}
