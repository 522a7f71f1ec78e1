/*
 * Holds the image lists, font and root node for drawing a device tree; the empty constructor
 * leaves each field null until assigned.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace RDE300i_ConfigMgr
{
    class AuxTree
    {
        internal ImageList mainImages;
        internal ImageList stateImages;
        internal AuxTreeNode root;
        /// <summary>
        /// Ranks each device kind for display: RDE300I 0, MARS 1, RC22 2.
        /// </summary>
        internal static Dictionary<ATONODEVICES, int> DisplayOrderDict =
           new Dictionary<ATONODEVICES, int> { { ATONODEVICES.RDE300I, 0 }, { ATONODEVICES.MARS, 1 },  { ATONODEVICES.RC22, 2 } };
        internal Font font;

        public AuxTree()
        {

        }
        
    }
}
