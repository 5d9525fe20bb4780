using Valdavia.Framework.Business;
using Xunit;

namespace Framework.Tests
{
    // MTEngine_Factory.TranslateBy with the int of SysConfig.MachineTranslation, as the add-ins call it: -1 (None)
    // translates nothing, Bing and Yahoo reach their own engine files, which DllLoader loads from the work folder.
    public class MTEngineFactoryTests
    {
        private delegate void TTranslateWord(int aSrcLangID, int aTarLangID, ref object aTxt, ref object result);

        [Fact]
        public void NoneGivesNothingAndBingAndYahooTranslateThroughTheirEngines()
        {
            Assert.Equal("", MTEngine_Factory.Instance.TranslateBy(-1, 1033, 2052, "Hello Bob"));
            Assert.Equal("你好Bob", MTEngine_Factory.Instance.TranslateBy((int)MachineTranslationType.Bing, 1033, 2052, "Hello Bob"));
            Assert.Equal("你好Bob", MTEngine_Factory.Instance.TranslateBy((int)MachineTranslationType.Yahoo, 1033, 2052, "Hello Bob"));
        }

        [Fact]
        public void DllLoaderRefusesAMissingFileAndAnExportTheFileLacks()
        {
            int google = DllLoader.LoadLibrary(PubFunction.WorkPath() + @"TranslateEngine\Google.dll");
            Assert.NotEqual(0, google);
            Assert.Null(DllLoader.GetAddress(google, "TranslateWord", typeof(TTranslateWord)));
            Assert.Equal(0, DllLoader.LoadLibrary(PubFunction.WorkPath() + @"TranslateEngine\WorldLingo.dll"));
        }
    }
}
