/*
 * Builds the MDI main window and sets the static MainForm before anything else, since board
 * windows parent themselves to it. It then creates the error and CAN windows and shows them on
 * load.
 */
using System;
using System.Windows.Forms;

namespace DalsaBex
{
    public partial class Main : Form
    {
        public static Main MainForm;
        public static ErrorForm ErrorFormPntr;
        public static CANForm CANFormPntr;

        public Main()
        {
            InitializeComponent();
            MainForm = this;
            ErrorFormPntr = new ErrorForm();
            ErrorFormPntr.MdiParent = this;
            CANFormPntr = new CANForm();
            CANFormPntr.MdiParent = this;
        }

        private void Main_Load(object sender, EventArgs e)
        {
            ErrorFormPntr.Show();
            CANFormPntr.Show();
        }
    }
}
