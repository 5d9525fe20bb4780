/*
 * A source/target term pair; FlagTerms skips it unless useful and IsTerm.
 */
namespace Valdavia.VstoAddIn.Vsto
{
    class TermRecord
    {
        public string src;
        public string tar;
        public bool useful;
        public bool IsTerm;
        public TermRecord Clone()
        {
            return (TermRecord)MemberwiseClone();
        }
    }
}
