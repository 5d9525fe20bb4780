using System;
using WordHost;
using Xunit;

namespace Word.Tests
{
    // The add-in keeps its state in singletons (SysConfig, Translate, FrmPicWords ...): its tests run one at a time.
    [CollectionDefinition("Word", DisableParallelization = true)]
    public class WordCollection { }

    internal static class WordSessions
    {
        public static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;

        // Starts the stand-in Word with the add-in (as Word loads it) on a new .txt document holding text.
        public static HostSession Start(string text)
        {
            return TCloudSessions.Start(text);
        }
    }
}
