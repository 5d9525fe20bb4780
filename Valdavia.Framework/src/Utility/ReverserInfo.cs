/*
 * A mutable struct that pairs a name with a Direction and a Target, and each nested enum defaults
 * to its first member.
 */
namespace Valdavia.Framework.Utility
{
    public struct ReverserInfo
    {
        public string name;
        
        public Direction direction;
        
        public Target target;

        public enum Direction
        {
            ASC,
            DESC,
            /// <summary>
            /// Positive is an alias of ASC and shares its value 0.
            /// </summary>
            Positive = ASC
        }

        public enum Target
        {
            CUSTOMER,
            FORM,
            FIELD,
            SERVER
        }
    }
}
