using System;
using System.Windows.Forms;
using System.Drawing;

namespace Fenmelin.UI_Library
{
    /// <summary>
    /// The dialog FenmelinMessageBox fills in. Yes, No and Cancel sit in one row at the bottom
    /// right, with OK on the No spot; every button closes the dialog with its own result.
    /// </summary>
    public class FenmelinMessageForm : Form
    {
        internal PictureBox picImage;
        internal Label lblText;
        internal Button btnOK;
        internal Button btnCancel;
        internal Button btnYes;
        internal Button btnNo;

        /// <summary>Constructor. </summary>
        public FenmelinMessageForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            // The size is set before the buttons are added, so their anchors keep these margins.
            this.ClientSize = new Size(434, 132);
            this.Font = new Font("Microsoft Sans Serif", 12, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;

            this.picImage = new PictureBox();
            this.lblText = new Label();
            this.btnYes = makeButton("btnYes", "Yes", DialogResult.Yes, 110);
            this.btnNo = makeButton("btnNo", "No", DialogResult.No, 216);
            this.btnOK = makeButton("btnOK", "OK", DialogResult.OK, 216);
            this.btnCancel = makeButton("btnCancel", "Cancel", DialogResult.Cancel, 322);

            this.picImage.Location = new Point(12, 12);
            this.picImage.Name = "picImage";
            this.picImage.Size = new Size(64, 64);
            this.picImage.SizeMode = PictureBoxSizeMode.Zoom;

            // The form height follows the label, which takes the height of its wrapped text.
            this.lblText.Font = new Font("Microsoft Sans Serif", 16, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblText.Location = new Point(88, 20);
            this.lblText.MaximumSize = new Size(300, 0);
            this.lblText.Name = "lblText";
            this.lblText.TextChanged += new EventHandler(this.lblText_TextChanged);

            this.Controls.Add(this.lblText);
            this.Controls.Add(this.picImage);
        }

        private void lblText_TextChanged(object sender, EventArgs e)
        {
            // Measured here, because Mono's auto-sized label keeps one line's height when it wraps.
            this.lblText.Size = this.lblText.GetPreferredSize(new Size(this.lblText.MaximumSize.Width, 0));
        }

        private Button makeButton(string name, string text, DialogResult result, int x)
        {
            Button button = new Button();
            // Anchored bottom right, so the buttons follow when the form is widened or heightened.
            button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button.DialogResult = result;
            button.Location = new Point(x, 92);
            button.Name = name;
            button.Size = new Size(100, 32);
            button.Text = text;
            this.Controls.Add(button);
            return button;
        }
    }
}
