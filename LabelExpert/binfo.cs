/*
 * Bundles three integers, blocks, data and ecc, which the constructor sets together.
 */
namespace LabelExpert
{
    public struct binfo
    {
        public int blocks;
        public int data;
        public int ecc;

        public binfo(int b, int d, int e) 
        {
            blocks = b;
            data = d;
            ecc = e;
        }
    }
}
