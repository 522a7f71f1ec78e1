/*
 * Paint event data that also carries the AuxTree being drawn, so a paint handler receives the
 * graphics, clip rectangle and tree together.
 */
using System.Drawing;
using System.Windows.Forms;

namespace RDE300i_ConfigMgr
{
    public class TreeEventArgs : PaintEventArgs
    {
        internal AuxTree tree;

        /// <summary>
        /// Internal, so only code in this assembly can create it.
        /// </summary>
        internal TreeEventArgs(Graphics graphics, Rectangle clipRect, AuxTree tree) 
            : base(graphics, clipRect)
        {
            this.tree = tree;
        }
    }
}
