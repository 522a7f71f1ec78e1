using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;

namespace Fenmelin.UI_Library
{
    /// <summary>
    /// Help window that is filled piece by piece: plain, bold and link text, and images and tables
    /// placed on blank lines kept free for them.
    /// </summary>
    public class FenmelinHelpBox : Form
    {
        private RichTextBox rtbHelp;
        private Font textFont = new Font("Microsoft Sans Serif", 12, FontStyle.Regular, GraphicsUnit.Point, 0);
        private Font boldFont = new Font("Microsoft Sans Serif", 12, FontStyle.Bold, GraphicsUnit.Point, 0);
        // Bold as well: Mono's rich text box loses the space after a plain underlined run.
        private Font linkFont = new Font("Microsoft Sans Serif", 12, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, 0);
        // Link text ranges {first, last + 1} with their urls.
        private List<Tuple<int, int, string>> links = new List<Tuple<int, int, string>>();
        // Images and tables, each with the index of the first blank line kept for it.
        private Dictionary<Control, int> embedded = new Dictionary<Control, int>();

        /// <summary>Constructor. </summary>
        public FenmelinHelpBox(string title)
        {
            this.Text = title;
            this.ClientSize = new Size(600, 420);
            this.StartPosition = FormStartPosition.CenterParent;

            this.rtbHelp = new RichTextBox();
            this.rtbHelp.BackColor = Color.White;
            this.rtbHelp.BorderStyle = BorderStyle.None;
            this.rtbHelp.Dock = DockStyle.Fill;
            this.rtbHelp.Font = textFont;
            this.rtbHelp.ReadOnly = true;
            this.rtbHelp.MouseClick += new MouseEventHandler(this.rtbHelp_MouseClick);
            this.rtbHelp.VScroll += new EventHandler(this.rtbHelp_VScroll);
            this.Controls.Add(this.rtbHelp);
            // Under Mono, text formatting set before the box has its handle is lost.
            IntPtr handle = this.rtbHelp.Handle;
        }

        public void appendText(string text)
        {
            append(text, textFont, Color.Black);
        }

        public void appendBoldText(string text)
        {
            append(text, boldFont, Color.Black);
        }

        /// <summary>
        /// The link text is set off by a space on each side; a click on it opens the url with the
        /// default handler, normally the browser.
        /// </summary>
        public void appendLink(string text, string url)
        {
            appendText(" ");
            int start = append(text, linkFont, Color.Blue);
            links.Add(Tuple.Create(start, start + text.Length, url));
            appendText(" ");
        }

        /// <summary>
        /// Shows the image at the given size on new lines below the text.
        /// </summary>
        public void appendImage(Image image, Size size)
        {
            PictureBox picture = new PictureBox();
            picture.Image = image;
            picture.Size = size;
            picture.SizeMode = PictureBoxSizeMode.Zoom;
            appendControl(picture, size.Height / textFont.Height + 1);
        }

        /// <summary>
        /// Shows the table, at its own size, over that many new blank lines.
        /// </summary>
        public void appendTable(DataGridView table, int lines)
        {
            appendControl(table, lines);
        }

        public void scrollToTop()
        {
            rtbHelp.Select(0, 0);
            rtbHelp.ScrollToCaret();
        }

        public void clearContents()
        {
            foreach (Control control in embedded.Keys)
            {
                rtbHelp.Controls.Remove(control);
            }
            embedded.Clear();
            links.Clear();
            rtbHelp.Clear();
        }

        public void ScaleWidth(float factor)
        {
            this.Width = (int)(this.Width * factor);
        }

        public void ScaleHeight(float factor)
        {
            this.Height = (int)(this.Height * factor);
        }

        private int append(string text, Font font, Color color)
        {
            int start = rtbHelp.TextLength;
            rtbHelp.AppendText(text);
            rtbHelp.Select(start, text.Length);
            rtbHelp.SelectionFont = font;
            rtbHelp.SelectionColor = color;
            rtbHelp.Select(rtbHelp.TextLength, 0);
            return start;
        }

        private void appendControl(Control control, int lines)
        {
            int start = append(new string('\n', lines), textFont, Color.Black);
            embedded.Add(control, start);
            control.Location = rtbHelp.GetPositionFromCharIndex(start);
            rtbHelp.Controls.Add(control);
        }

        private void rtbHelp_VScroll(object sender, EventArgs e)
        {
            // Child controls do not scroll with the text, so they are moved back onto their lines.
            foreach (KeyValuePair<Control, int> item in embedded)
            {
                item.Key.Location = rtbHelp.GetPositionFromCharIndex(item.Value);
            }
        }

        private void rtbHelp_MouseClick(object sender, MouseEventArgs e)
        {
            int index = rtbHelp.GetCharIndexFromPosition(e.Location);
            foreach (Tuple<int, int, string> link in links)
            {
                if (index >= link.Item1 && index < link.Item2)
                {
                    Process.Start(link.Item3);
                }
            }
        }
    }
}
