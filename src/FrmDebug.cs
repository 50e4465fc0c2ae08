using System.Windows.Forms;

namespace SelloutBits
{
    public partial class FrmDebug : Form
    {
        public FrmDebug()
        {
            FormClosing += FrmDebug_FormClosing;
            InitializeComponent();
        }

        private void FrmDebug_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Triggered by the window's close button: hide it; an exit or shutdown closes it
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                // The cancelled close keeps the form and its lists and log alive for reshowing.
                Visible = false;
            }
        }
    }
}
