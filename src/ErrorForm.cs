using System;
using System.Windows.Forms;

namespace DalsaBex
{
    public partial class ErrorForm : Form
    {
        public ErrorForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds the message as a new line and brings the window up.
        /// </summary>
        public void SetErrorMessage(string Message)
        {
            ErrorText.AppendText(Message + "\r\n");
            this.Show();
            this.BringToFront();
        }

        /// <summary>
        /// The user only hides the window, so later messages still have somewhere to go.
        /// </summary>
        private void ErrorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Visible = false;
            }
        }
    }
}
