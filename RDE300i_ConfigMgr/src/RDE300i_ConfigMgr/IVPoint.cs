/*
 * Pairs a current and voltage reading with an integer position; the constructor stores the three
 * values unchanged.
 */
namespace RDE300i_ConfigMgr
{
    public class IVPoint
    {
        public float i;
        public float v;
        public int index;

        public IVPoint(float I, float V, int pos)
        {
            i = I;
            v = V;
            index = pos;
        }
    }
}
