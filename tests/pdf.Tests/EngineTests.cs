/*
 * Calls each engine method of Form1 through Harness against the running services, then checks the
 * text that comes back or the error that a wrong key causes.
 */
using System.Net;
using TranslateServer;
using Xunit;

namespace pdf.Tests
{
    public class EngineTests
    {
        /// <summary>
        /// The state goes into ClassMain.isjiekounum, which only getYouDao reads: 8 flips it to
        /// Chinese into English. Words that are missing from the glossary stay as they are, as
        /// "has" does.
        /// </summary>
        [Theory]
        [InlineData("getBaiDu", 1, "hello\nworld", "你好\n世界")]
        [InlineData("getShengWu", 3, "the patient\nhas cancer", "这 患者\nhas 癌症")]
        [InlineData("getGoogle", 2, "hello\nworld", "你好\n世界")]
        [InlineData("gettengxun", 3, "hello\nworld", "你好\n世界")]
        [InlineData("getYouDao", 7, "hello\nworld", "你好\n世界")]
        [InlineData("getYouDao", 8, "你好世界\n癌症", "hello world\ncancer")]
        public void EachEngineReturnsItsServicesTranslation(string engine, int state, string text, string translation)
        {
            using (Harness h = new Harness(state, 500))
            {
                Assert.Equal(translation, h.Call(engine, text));
            }
        }

        [Fact]
        public void TheWordLookupShowsTheWordAndItsMeaning()
        {
            using (Harness h = new Harness(1, 500))
            {
                Assert.Equal("<p>cancer</p><p>癌症</p>", h.Call("getBaiDudanci", "cancer"));
            }
        }

        // A key that the service does not share gets its error, not a translation.
        [Theory]
        [InlineData("getBaiDu", "Invalid Sign")]
        [InlineData("gettengxun", "The provided credentials could not be validated.")]
        public void AWrongKeyGetsNoTranslation(string engine, string error)
        {
            using (Harness h = new Harness(1, 500))
            {
                string baiDuKey = Server.BaiDuKey, tengXunSecretKey = Server.TengXunSecretKey;
                // Only the server's copies change; Form1 still signs with the keys in its
                // settings, so the two no longer match.
                Server.BaiDuKey = Server.TengXunSecretKey = "another key";
                try
                {
                    Assert.Equal(error, Assert.Throws<WebException>(() => h.Call(engine, "hello")).Message);
                }
                finally
                {
                    // Server is static and shared by every later test, so the keys must be
                    // restored even when the assertion fails.
                    Server.BaiDuKey = baiDuKey;
                    Server.TengXunSecretKey = tengXunSecretKey;
                }
            }
        }
    }
}
