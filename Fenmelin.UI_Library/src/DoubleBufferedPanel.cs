using System.Windows.Forms;

namespace Fenmelin.UI_Library
{
    /// <summary>
    /// A panel that paints through an off-screen buffer, so redrawing many children does not
    /// flicker.
    /// </summary>
    public class DoubleBufferedPanel : Panel
    {
        /// <summary>Constructor. </summary>
        public DoubleBufferedPanel() : base()
        {
            this.DoubleBuffered = true;
        }
    }
}
