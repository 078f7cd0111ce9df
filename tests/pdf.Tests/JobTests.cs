/*
 * These tests drive the Form1 window through a Harness built from a starting ClassMain.isjiekounum
 * state and a points balance. Each test opens plain text or form fields in the viewer, then
 * selects text or clicks a field. It then checks one of four things: the resulting state, a menu
 * label, the request path and text seen by a translation endpoint, or the thread on which the page
 * refreshes. Each Harness is disposed at the end of its using block.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using iStylePDF;
using Xunit;

namespace pdf.Tests
{
    public class JobTests
    {
        [Fact]
        public void StartShowsTheViewerThePanelAndTheMenus()
        {
            // State 0 and no points, because only the window layout is checked here.
            using (Harness h = new Harness(0, 0))
            {
                h.Form.Show();
                Assert.True(h.Viewer.Visible);
                Assert.Contains(h.Get<WebBrowser>("webBrowser1"), h.Form.Controls.Cast<Control>());
                // The menu strip must hold exactly these two top-level items, in this order.
                Assert.Equal(new[] { "翻译", "帮助" }, h.Form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
            }
        }

        // Tiers 4, 5, 6 and 8 join the lines; the others keep the line break that a lone CR leaves.
        [Theory]
        [InlineData(1, "/api/trans/vip/translate", "The patienthas cancer\nnow")]
        [InlineData(4, "/api/trans/vip/translate", "The patienthas cancernow")]
        [InlineData(2, "/translate_a/single", "The patienthas cancer\nnow")]
        [InlineData(5, "/translate_a/single", "The patienthas cancernow")]
        [InlineData(3, "/api/trans/vip/fieldtranslate", "The patienthas cancer\nnow")]
        [InlineData(6, "/api/trans/vip/fieldtranslate", "The patienthas cancernow")]
        [InlineData(7, "/translate", "The patienthas cancer\nnow")]
        [InlineData(8, "/translate", "The patienthas cancernow")]
        public void SelectingTextTranslatesItWithTheStatesEngine(int state, string path, string sent)
        {
            using (Harness h = new Harness(state, 500))
            {
                // The page has a CRLF, a lone CR and outer spaces; the expected text shows that
                // the outer spaces are trimmed and the CRLF is dropped, so "patient" and "has" run
                // together.
                string page = " The patient\r\nhas cancer\rnow ";
                h.Viewer.Open(page, new Dictionary<string, string>());
                h.Viewer.SelectText(0, page.Length);
                Harness.WaitFor(path + " " + sent);
                // With 500 points, each state from 1 to 8 keeps its own value after the selection.
                Assert.Equal(state, ClassMain.isjiekounum);
            }
        }

        // The translation thread hands the page to the window's thread.
        [Fact]
        public void TheTranslationIsShownOnTheWindowsThread()
        {
            using (Harness h = new Harness(1, 500))
            {
                PageProbe page = new PageProbe();
                // The private webBrowser1 field is swapped for the probe before Show, so the
                // form's later refresh reaches the probe.
                typeof(Form1).GetField("webBrowser1", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(h.Form, page);
                h.Form.Show();
                h.Viewer.Open("hello", new Dictionary<string, string>());
                h.Viewer.SelectText(0, 5);
                Stopwatch watch = Stopwatch.StartNew();
                // Messages are pumped for up to 10 seconds so that work handed to this thread can
                // run while the test waits.
                while (page.RefreshedOn == null && watch.ElapsedMilliseconds < 10000)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                // The test thread created the form, so the refresh must run here; RefreshedOn
                // stays null and the assert fails if no refresh came in time.
                Assert.Same(Thread.CurrentThread, page.RefreshedOn);
            }
        }

        private class PageProbe : WebBrowser
        {
            /// <summary>
            /// Volatile because the refreshing thread writes it while the polling loop reads it.
            /// </summary>
            public volatile Thread RefreshedOn;

            public override void Refresh()
            {
                RefreshedOn = Thread.CurrentThread;
                base.Refresh();
            }
        }

        [Fact]
        public void ClickingBTTranTranslatesTheField()
        {
            using (Harness h = new Harness(8, 500))
            {
                // The expected "ab c" shows that the CRLF is removed, the lone LF becomes a space
                // and the trailing space is trimmed.
                h.Viewer.Open("", Harness.Fields("a\r\nb\nc "));
                h.Viewer.ClickField("BTTran");
                Harness.WaitFor("/translate ab c");
                Assert.Equal(8, ClassMain.isjiekounum);
                Assert.Equal("有道翻译中译英(sani证书)", h.Label("有道翻译中译英ToolStripMenuItem"));
            }
        }

        [Fact]
        public void ClickingContrealprtemppddEmptiesTheField()
        {
            using (Harness h = new Harness(3, 150))
            {
                h.Viewer.Open("", Harness.Fields("some text"));
                h.Viewer.ClickField("contrealprtemppdd");
                // Clicking contrealprtemppdd clears the contrealallpdd field and leaves the state
                // at 3.
                Assert.Equal("", h.Viewer.Documents.ActiveDocument.Fields["contrealallpdd"].Value);
                Assert.Equal(3, ClassMain.isjiekounum);
            }
        }

        [Fact]
        public void ADocumentChangeSelectsTool2()
        {
            using (Harness h = new Harness(0, 0))
            {
                h.Viewer.Open("page", new Dictionary<string, string>());
                // Opening a document is enough to make the viewer select tool 2.
                Assert.Equal(2, (h.Viewer.Documents.ActiveDocument.Application as ISPApplication).SelectedTool);
            }
        }
    }
}
