/*
 * Bundles two integers with an array passed in by reference, not copied.
 */
namespace LabelExpert
{
    public struct ainfo
    {
        public int version;
        public int patterns;
        public int[] position;

        public ainfo(int v, int p, int[] p2)
        {
            version = v;
            patterns = p;
            position = p2;
        }
    }
}
