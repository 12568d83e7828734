/*
 * Holds ten values in one struct, filled positionally by its constructor; nothing checks or
 * relates them.
 */
namespace LabelExpert
{
    public struct vinfo
    {
        public int modules;
        public int version;
        public int quality;
        public int lbitsalpha;
        public int lbitsnumeric;
        public int lbitsbyte;
        public int codewords;
        public int eccwords;
        public int blockinfos;
        public binfo[] blockinfo;
        
        /// <summary>
        /// Argument order matters: l1, l2 and l3 go to lbitsalpha, lbitsnumeric and lbitsbyte in
        /// that order.
        /// </summary>
        public vinfo(int m,int v,int q,int l1,int l2,int l3,int c,int e,int b, binfo[] bl)
        {
            modules=m;
            version=v;
            quality=q;
            lbitsalpha=l1;
            lbitsnumeric=l2;
            lbitsbyte=l3;
            codewords=c;
            eccwords=e;
            blockinfos=b;
            // The array reference is shared with the caller, not copied.
            blockinfo=bl;
        }
    }
}
