/*
 * Pairs a register address with a name, which ToString returns for display.
 */
namespace Fenmelin.RDE300i_Library
{
    public class CalibrationItem
    {
        public string Name { get; set; }

        public float Register { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
