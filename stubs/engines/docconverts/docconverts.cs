// Stand-in for docconverts.dll, the native converter of a document to text: a .NET assembly with the original file
// name whose public static method Convert2TxtEx is its export (bound by DllLoader). It writes the text of the
// document as UTF-16 (little-endian) with CRLF line breaks: the "Text" of a file of the Word stand-in (its JSON),
// the content of any other file as is; each paragraph and table cell a line, comment marks left out.
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Valdavia.Engines
{
    public static class docconverts
    {
        public static bool Convert2TxtEx(ref object aSrcFile, ref object aTxtFile)
        {
            string text;
            try
            {
                text = File.ReadAllText(Convert.ToString(aSrcFile));
            }
            catch (IOException)
            {
                return false;
            }
            try
            {
                JObject doc = text.StartsWith("{") ? JObject.Parse(text) : null;
                if (doc != null && (int?)doc["ValdaviaWordStandIn"] == 1)
                    text = (string)doc["Text"];
            }
            catch (JsonException)
            {
            }
            text = text.Replace("\r\a", "\r").Replace("\r\n", "\r").Replace('\n', '\r').Replace("\x05", "").Replace("\r", "\r\n");
            File.WriteAllText(Convert.ToString(aTxtFile), text, Encoding.Unicode);
            return true;
        }
    }
}
