/*
 * A GroupBox whose constructor gives it an 18-point Microsoft Sans Serif font and
 * FenmelinColors.FenmelinBlue as its text color.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;

namespace Fenmelin.UI_Library
{
    [ToolboxItem(typeof(ToolboxItem))]
    public sealed class SolrizoBlueTextGroupBox : GroupBox
    {
        // Constructor.
        /// <summary>Constructor. </summary>
        public SolrizoBlueTextGroupBox() : base()
        {
            // The blue is read once at construction, so later changes to FenmelinBlue affect only
            // boxes created afterwards.
            this.Font = new Font("Microsoft Sans Serif", 18, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.ForeColor = FenmelinColors.FenmelinBlue;
        }
    }
}
