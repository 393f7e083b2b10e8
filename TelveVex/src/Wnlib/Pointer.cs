/*
 * Pointer record; its constructor sets only the type, parsed from a string by PointerType.of.
 */
namespace Wnlib
{
    public class Pointer
    {
        public PointerType ptp;
        public PartOfSpeech pos;
        public int sce;
        public int dst;
        public int off;
        public SynSet target = null;
        public Pointer(string s)
        {
            ptp = PointerType.of(s);
        }
    }
}
