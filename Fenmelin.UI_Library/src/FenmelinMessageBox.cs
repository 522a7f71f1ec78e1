/*
 * Shows a modal dialog built on FenmelinMessageForm and returns the button result. The first Show
 * overload maps standard MessageBoxButtons and MessageBoxIcon values onto the class's own button
 * enum and a system icon bitmap. It then passes them to the second overload and disposes that
 * bitmap once the dialog has closed. The second overload sets up a fresh form each call. It checks
 * the image size, widens the form and enlarges the font for long text, and hides or moves buttons.
 * It then grows the height for a tall label, shows the form modally and disposes it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Fenmelin.UI_Library;

namespace Fenmelin.UI_Library
{
    public static class FenmelinMessageBox
    {
        public enum eDialogButtons { OK, OKCancel, YesNo, YesNoCancel }
        /// <summary>
        /// Display a message box
        /// </summary>
        /// <param name="Text">the text to be displayed</param>
        /// <param name="Title">title of the dialog</param>
        /// <param name="buttons">determines which buttons to show</param>
        /// <param name="icon">determines which icon to display</param>
        public static DialogResult Show(string Text, string Title, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // Button values without a case below, such as AbortRetryIgnore or RetryCancel, keep
            // this default and show a plain OK dialog.
            eDialogButtons dialogButtons = eDialogButtons.OK;

            Image DlgImage = null;
            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    dialogButtons = eDialogButtons.OK;
                    break;
                case MessageBoxButtons.OKCancel:
                    dialogButtons = eDialogButtons.OKCancel;
                    break;
                case MessageBoxButtons.YesNo:
                    dialogButtons = eDialogButtons.YesNo;
                    break;
                case MessageBoxButtons.YesNoCancel:
                    dialogButtons = eDialogButtons.YesNoCancel;
                    break;
            }

            // Error and Stop share Hand's value, while Warning and Information share Exclamation's
            // and Asterisk's, so those icons land in these cases too. None, or a value with no
            // case, leaves the image null and hides the picture box.
            switch (icon)
            {
                case MessageBoxIcon.None:
                    DlgImage = null;
                    break;
                case MessageBoxIcon.Question:
                    DlgImage = SystemIcons.Question.ToBitmap();
                    break;
                case MessageBoxIcon.Hand:
                    DlgImage = SystemIcons.Error.ToBitmap();
                    break;
                case MessageBoxIcon.Exclamation:
                    DlgImage = SystemIcons.Warning.ToBitmap();
                    break;
                case MessageBoxIcon.Asterisk:
                    DlgImage = SystemIcons.Information.ToBitmap();
                    break;
            }

            // ShowDialog has returned by the time this call comes back, so the bitmap built above
            // is no longer on screen and can be disposed.
            DialogResult result = Show(Text, Title, dialogButtons, DlgImage);
            DlgImage?.Dispose();
            return result;

          
        }

        /// <summary>
        /// Display a message box
        /// </summary>
        /// <param name="Text">the text to be displayed</param>
        /// <param name="Title">title of the dialog</param>
        /// <param name="Buttons">determines which buttons to show</param>
        /// <param name="Image">set image shown in dialog. This must be 128x128</param>
        public static DialogResult Show(string Text, string Title = "", eDialogButtons Buttons = eDialogButtons.OK, Image Image=null)
        {
            FenmelinMessageForm msg = new FenmelinMessageForm();
            msg.Text = Title;

            if(Image != null)
            {
                // Only an upper limit of 128 pixels per side is enforced here. A larger image
                // throws a plain Exception before any button setup or display.
                if (Image.Height < 0 || Image.Height > 128)
                {
                    throw new Exception("Invalid image height. Valid height ranges from 0 to 128.");
                }

                if (Image.Width < 0 || Image.Width > 128)
                {
                    throw new Exception("Invalid image width. Valid width ranges from 0 to 128.");
                }

                msg.picImage.Image = Image;
            }
            else
            {
                msg.picImage.Visible = false;
            }            

            // Growth is stepped by integer division. With 450 characters, 450 / 200 = 2, so the
            // form gets 100 pixels wider and the label's maximum width grows by 150. Exactly 200
            // characters changes nothing.
            if(Text.Length > 200)
            {
                msg.Width += 50 * (Text.Length / 200);
                msg.lblText.MaximumSize = new Size(msg.lblText.MaximumSize.Width + 75 * (Text.Length / 200), msg.lblText.MaximumSize.Height);
                msg.lblText.Font = new Font("Microsoft Sans Serif", 14, FontStyle.Regular, GraphicsUnit.Point, 0);
                // The trailing blank lines become part of the label text set just below.
                Text += "\n\n\n";
            }

            msg.lblText.Text = Text;

            // Only the OK case sets a button to visible. The other cases hide what they don't need
            // and rely on the form's own settings for the rest. BringToFront puts the chosen
            // buttons on top of any controls they overlap.
            switch (Buttons)
            {
                case eDialogButtons.OK:
                    msg.btnYes.Visible = false;
                    msg.btnNo.Visible = false;
                    msg.btnCancel.Visible = false;
                    msg.btnOK.Visible = true;
                    msg.btnOK.BringToFront();
                    break;
                case eDialogButtons.OKCancel:
                    msg.btnYes.Visible = false;
                    msg.btnNo.Visible = false;
                    msg.btnOK.BringToFront();
                    msg.btnCancel.BringToFront();
                    break;
                case eDialogButtons.YesNo:
                    msg.btnOK.Visible = false;
                    msg.btnCancel.Visible = false;
                    // Yes and No take over the OK and Cancel positions, so a two-button dialog
                    // uses the same spots as OKCancel.
                    msg.btnYes.Location = msg.btnOK.Location;
                    msg.btnYes.BringToFront();
                    msg.btnNo.Location = msg.btnCancel.Location;
                    msg.btnNo.BringToFront();
                    break;
                case eDialogButtons.YesNoCancel:
                    msg.btnOK.Visible = false;
                    msg.btnCancel.BringToFront();
                    msg.btnYes.BringToFront();
                    msg.btnNo.BringToFront();
                    break;
            }

            // The second check overrides the first. With the label's top at 20 and a height of
            // 120, the form height becomes 20 + 120 + 118 = 258. A label of 64 pixels or less
            // keeps the form's own height.
            if (msg.lblText.Height > 64)
            {
                msg.Height = msg.lblText.Top + msg.lblText.Height + 78;
            }

            if (msg.lblText.Height > 100)
            {
                msg.Height = msg.lblText.Top + msg.lblText.Height + 118;
            }            

            // The form is disposed right after the modal loop ends, so each call uses a new form.
            DialogResult result = msg.ShowDialog();
            msg.Dispose();
            return result;

        }
    }
}
