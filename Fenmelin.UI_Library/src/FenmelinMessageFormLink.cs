using System.Windows.Forms;
using System.Drawing;

namespace Fenmelin.UI_Library
{
    /// <summary>
    /// The dialog FenmelinMessageBoxLink fills in: the message form, 48 pixels taller, with a link
    /// that the message box places above the buttons.
    /// </summary>
    public class FenmelinMessageFormLink : FenmelinMessageForm
    {
        internal LinkLabel linkLabel1;

        /// <summary>Constructor. </summary>
        public FenmelinMessageFormLink() : base()
        {
            this.linkLabel1 = new LinkLabel();
            this.linkLabel1.Name = "linkLabel1";
            this.Controls.Add(this.linkLabel1);
            this.ClientSize = new Size(this.ClientSize.Width, this.ClientSize.Height + 48);
        }
    }
}
