using System.Collections.Generic;
using System.Windows.Forms;

namespace Label_Printing
{
    /// <summary>A label made of one or more printable pages.</summary>
    public interface CalibrationLabel
    {
        List<Form> getPages();
    }
}
