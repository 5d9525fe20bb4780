/*
 * An industry entry pairing its identifier with its display name.
 */
namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 行业
    /// </summary>
    public class Specialty
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
