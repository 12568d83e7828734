/*
 * Holds one record of eight public fields, strings and ints, set together by the constructor in
 * parameter order; being a struct, it is copied on assignment and its default has null strings and
 * zero counts.
 */
namespace LabelExpert
{
    public struct GS1ID
    {
        public string id;
        public string abbr_de;
        public string abbr_en;
        public string desc_de;
        public string desc_en;
        public int var;
        public int id_len;
         public int cont_len;

         public GS1ID(string inId, string inAbbr_de, string inAbbr_en, string inDesc_de, string inDesc_en,  int inVar,
             int inId_len, int inCont_len)
         {
             id = inId;
             abbr_de = inAbbr_de;
             abbr_en = inAbbr_en;
             desc_de = inDesc_de;
             desc_en = inDesc_en;
             var = inVar;
             id_len = inId_len;
             cont_len = inCont_len;
        }
    }
}
