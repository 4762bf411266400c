/*
 * Checks Localize lookups through the shared Localize.Instance, so each test sets its language
 * first. Known keys come from the language file, unknown keys come back as the key itself, and a
 * language with no file falls back to Chinese.
 */
using System.Globalization;
using System.Threading;
using SYRERIX.Localization;
using Xunit;

namespace SYRERIX.Tests
{
    public class LocalizationTests
    {
        [Fact]
        public void GetReadsTheLanguageFileAndGivesUnknownKeysBack()
        {
            Localize.Instance.SetLang("zh-CN");
            Assert.Equal("案例", Localize.Get("CLASSIC_CASE"));
            Assert.Equal("字数：7", string.Format(Localize.Get("CAPACITY"), 7));
            Assert.Equal("NO_SUCH_KEY", Localize.Get("NO_SUCH_KEY"));
        }

        [Fact]
        public void SetLangWithoutAFileFallsBackToChinese()
        {
            Localize.Instance.SetLang("fr-FR");
            Assert.Equal("视频", Localize.Get("CLASSIC_VIDEO"));
        }
    }
}
