/*
 * Works like FenmelinMessageBox but on FenmelinMessageFormLink, adding a clickable link below the
 * message text. The first Show overload converts standard button and icon values, then calls the
 * second overload with the link text and URL. It disposes the icon bitmap afterwards. The second
 * overload validates and lays out the form the same way, with a larger height margin for tall
 * text. It then places the link label 50 pixels above the OK button and wires its click to the
 * static handler. The handler opens the URL stored in the label's Tag through Process.Start.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Fenmelin.UI_Library;
using System.Diagnostics;

namespace Fenmelin.UI_Library
{
    public static class FenmelinMessageBoxLink
    {
        public enum eDialogButtons { OK, OKCancel, YesNo, YesNoCancel }
        /// <summary>
        /// Display a message box
        /// </summary>
        /// <param name="Text">the text to be displayed</param>
        /// <param name="Title">title of the dialog</param>
        /// <param name="buttons">determines which buttons to show</param>
        /// <param name="icon">determines which icon to display</param>
        /// <param name="linkText">text to show for the link to a url</param>
        /// <param name="url">url of a web page to open from end user's default web browser </param>
        public static DialogResult Show(string Text, string Title, MessageBoxButtons buttons, MessageBoxIcon icon, string linkText, string url)
        {
            // Button values with no case below, such as RetryCancel, fall back to a single OK
            // button.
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

            // Error/Stop, Warning and Information are aliases of Hand, Exclamation and Asterisk,
            // so those icons are covered by these cases.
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

            // The argument order differs from the public signature. Text, linkText and url come
            // first, then Title, to match the second overload's parameter list.
            DialogResult result = Show(Text, linkText, url, Title, dialogButtons, DlgImage);
            DlgImage?.Dispose();
            return result;

          
        }

        /// <summary>
        /// Display a message box
        /// </summary>
        /// <param name="Text">the text to be displayed</param>
        /// <param name="linkText">text to show for the link to a url</param>
        /// <param name="url">url of a web page to open from end user's default web browser</param>
        /// <param name="Title">title of the dialog</param>
        /// <param name="Buttons">determines which buttons to show</param>
        /// <param name="Image">set image shown in dialog. This must be 128x128</param>
        public static DialogResult Show(string Text, string linkText, string url, string Title = "", eDialogButtons Buttons = eDialogButtons.OK, Image Image=null)
        {
            FenmelinMessageFormLink msg = new FenmelinMessageFormLink();
            msg.Text = Title;

            if(Image != null)
            {
                // Images over 128 pixels in either dimension throw before the dialog is shown.
                // Smaller images are accepted as they are.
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

            // Integer division sets the step. For example, 650 characters give 650 / 200 = 3, so
            // the form is 150 pixels wider and the label's maximum width is 225 pixels larger.
            if(Text.Length > 200)
            {
                msg.Width += 50 * (Text.Length / 200);
                msg.lblText.MaximumSize = new Size(msg.lblText.MaximumSize.Width + 75 * (Text.Length / 200), msg.lblText.MaximumSize.Height);
                msg.lblText.Font  = new Font("Microsoft Sans Serif", 14, FontStyle.Regular, GraphicsUnit.Point, 0);
                Text += "\n\n\n";
            }

            msg.lblText.Text = Text;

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
                // Yes and No are moved onto the OK and Cancel locations after those two are
                // hidden.
                case eDialogButtons.YesNo:
                    msg.btnOK.Visible = false;
                    msg.btnCancel.Visible = false;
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

            if (msg.lblText.Height > 64)
            {
                msg.Height = msg.lblText.Top + msg.lblText.Height + 78;
            }

            // This overrides the 64-pixel rule and adds 150 pixels below the label, 32 more than
            // FenmelinMessageBox adds.
            if (msg.lblText.Height > 100)
            {
                msg.Height = msg.lblText.Top + msg.lblText.Height + 150;
            }          
            
            // The link label takes the form's font and auto-sizes to its text. The URL is kept in
            // Tag so the shared static handler can read it from the sender.
            msg.linkLabel1.AutoSize = true;
            msg.linkLabel1.Font = msg.Font;
            msg.linkLabel1.Text = linkText;
            msg.linkLabel1.Tag = url; 
            // The handler subscribes to a control of this form only, and the form is disposed
            // after the dialog closes.
            msg.linkLabel1.LinkClicked += dynamicLinkLabelClicked;
            
            // The Y position comes from btnOK even when OK is hidden, as it is for YesNo and
            // YesNoCancel. With OK at Y 200, the link sits at Y 150, level with the label's left
            // edge.
            Point pt = new Point(msg.lblText.Location.X, msg.btnOK.Location.Y - 50);
            msg.linkLabel1.Location = pt;

            DialogResult result = msg.ShowDialog();
            msg.Dispose();
            return result;

        }

        /// <summary>
        /// Casts the sender back to LinkLabel to reach the URL stored in its Tag.
        /// </summary>
        private static void dynamicLinkLabelClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkLabel linkLabel = (LinkLabel)sender;

            // Marks the link visited so it takes the visited link color.
            linkLabel.LinkVisited = true;

            // The Tag string is handed directly to Process.Start.
            Process.Start(linkLabel.Tag.ToString());

        }
    }
}
