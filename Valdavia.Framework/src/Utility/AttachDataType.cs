/*
 * A one-member enumeration in which Text is 0, so Text is also the default value.
 */
namespace Valdavia.Framework.Utility
{
    public enum AttachDataType
    {
        Text,
    }
}
