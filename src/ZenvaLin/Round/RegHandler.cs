/*
 * A fixed yes/no dialog that closes through its buttons' DialogResult. StopPrompting reads the
 * check box live, so it stays readable after closing until the form is disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenvaLin.Round
{
    #region RegHandler
    // Asks the designer's user whether to register the image handler in web.config.
    class RegHandler : Form
    {
        private Label lblMessage;
        private CheckBox chkStopPrompting;
        private Button btnYes;
        private Button btnNo;

        public RegHandler()
        {
            this.InitializeComponent();
        }

        public bool StopPrompting
        {
            get
            {
                return this.chkStopPrompting.Checked;
            }
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.chkStopPrompting = new CheckBox();
            this.btnYes = new Button();
            this.btnNo = new Button();

            this.lblMessage.Location = new Point(12, 12);
            this.lblMessage.Size = new Size(316, 48);
            this.lblMessage.Text = "The image handler ZenvaLin_Round.axd is not registered in web.config.\r\nDo you want to register it?";

            this.chkStopPrompting.Location = new Point(12, 66);
            this.chkStopPrompting.Size = new Size(316, 20);
            this.chkStopPrompting.Text = "Do not ask again";

            this.btnYes.Location = new Point(172, 96);
            this.btnYes.Size = new Size(75, 23);
            this.btnYes.Text = "Yes";
            this.btnYes.DialogResult = DialogResult.Yes;

            this.btnNo.Location = new Point(253, 96);
            this.btnNo.Size = new Size(75, 23);
            this.btnNo.Text = "No";
            this.btnNo.DialogResult = DialogResult.No;

            this.AcceptButton = this.btnYes;
            this.CancelButton = this.btnNo;
            this.ClientSize = new Size(340, 131);
            this.Controls.AddRange(new Control[] { this.lblMessage, this.chkStopPrompting, this.btnYes, this.btnNo });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "ZenvaLin Round";
        }
    }
    #endregion
}
