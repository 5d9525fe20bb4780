using Valdavia.Framework.Business;
using Xunit;

namespace Framework.Tests
{
    // MTEngine_Factory.TranslateBy with the int of SysConfig.MachineTranslation, as the add-ins call it (Google and
    // Youdao are in EngineTests): -1 (None) translates nothing, Bing and Yahoo reach their own engine files.
    public class MTEngineFactoryTests
    {
        [Fact]
        public void NoneGivesNothingAndBingAndYahooTranslateThroughTheirEngines()
        {
            Assert.Equal("", MTEngine_Factory.Instance.TranslateBy(-1, 1033, 2052, "Hello Bob"));
            Assert.Equal("你好Bob", MTEngine_Factory.Instance.TranslateBy((int)MachineTranslationType.Bing, 1033, 2052, "Hello Bob"));
            Assert.Equal("你好Bob", MTEngine_Factory.Instance.TranslateBy((int)MachineTranslationType.Yahoo, 1033, 2052, "Hello Bob"));
        }
    }
}
