/*
 * One mutable term pair: source, target, id and flags. Clone makes a memberwise copy that shares
 * nothing, because every field is a string or a value type.
 */
namespace TermAnnotationTool
{
    class TermRecord
    {
        public string src;
        public string tar;
        public bool useful = false;
        public bool IsTerm = false;
        public int id;
        public bool isNew = false;
        public string speciality;
        public TermRecord Clone()
        {
            return (TermRecord)this.MemberwiseClone();
        }
    }
}
