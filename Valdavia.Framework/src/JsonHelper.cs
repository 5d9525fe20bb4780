/*
 * Adds a ToJSON extension to any object, serializing it with Newtonsoft.Json.
 */
namespace Valdavia.Framework
{
    public static class JsonHelper
    {
        public static string ToJSON(this object obj)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(obj);
        }
    }

}
