/*
 * Each table maps a starting state and points balance to the state and menu label that result
 * after a text selection or a BTTran click, and a last test checks blank input.
 */
using System.Collections.Generic;
using Xunit;

namespace pdf.Tests
{
    // Each handler moves ClassMain.isjiekounum by the points balance and rewrites the menu labels.
    // (JobTests takes the selection through each state that 500 points keep.)
    public class StateTests
    {
        /// <summary>
        /// For example, state 6 falls to 5 with 150 points and to 4 with 50, state 7 falls to 2 or
        /// 1, and states 7 and 8 hold only at 500.
        /// </summary>
        [Theory]
        [InlineData(3, 50, 1, "百度AI翻译ToolStripMenuItem", "翻译-百度AI")]
        [InlineData(3, 150, 2, "谷歌智能云翻译ToolStripMenuItem", "翻译-谷歌智能云普通")]
        [InlineData(2, 50, 1, "百度AI翻译ToolStripMenuItem", "翻译-百度AI")]
        [InlineData(6, 50, 4, "toolStripMenuItem4", "翻译-生物医学AII")]
        [InlineData(6, 150, 5, "toolStripMenuItem5", "翻译-智云生物医学テ")]
        [InlineData(5, 50, 4, "toolStripMenuItem4", "翻译-生物医学AII")]
        [InlineData(7, 50, 1, "百度AI翻译ToolStripMenuItem", "翻译-百度AI")]
        [InlineData(7, 150, 2, "谷歌智能云翻译ToolStripMenuItem", "翻译-谷歌智能云普通")]
        [InlineData(7, 500, 7, "有道翻译英译中ToolStripMenuItem", "翻译-有道智云英译中SVIP")]
        [InlineData(8, 50, 4, "toolStripMenuItem4", "翻译-生物医学AII")]
        [InlineData(8, 150, 5, "toolStripMenuItem5", "翻译-智云生物医学テ")]
        [InlineData(8, 500, 8, "有道翻译中译英ToolStripMenuItem", "翻译-有道智云中译英SVIP")]
        [InlineData(9, 500, 4, "toolStripMenuItem4", "翻译-生物医学AII")]
        public void SelectionMovesTheState(int from, int points, int to, string item, string label)
        {
            using (Harness h = new Harness(from, points))
            {
                // Opens five characters with no fields and selects all of them.
                h.Viewer.Open("hello", new Dictionary<string, string>());
                h.Viewer.SelectText(0, 5);
                Assert.Equal(to, ClassMain.isjiekounum);
                Assert.Equal(label, h.Label(item));
            }
        }

        /// <summary>
        /// The checked item need not match the new state; for example, state 0 with no points moves
        /// to 4, while states 1, 2 and 3 hold at 500.
        /// </summary>
        [Theory]
        [InlineData(3, 50, 1, "百度AI翻译ToolStripMenuItem", "百度AI翻译(永久使用-积分不足)")]
        [InlineData(3, 150, 2, "百度AI翻译ToolStripMenuItem", "百度AI翻译(永久使用)")]
        [InlineData(3, 500, 3, "toolStripMenuItem4", "填表结果取消翻译(永久使用)")]
        [InlineData(2, 500, 2, "百度AI翻译ToolStripMenuItem", "百度AI翻译(永久使用)")]
        [InlineData(1, 500, 1, "百度AI翻译ToolStripMenuItem", "百度AI翻译(永久使用-积分不足)")]
        [InlineData(6, 50, 4, "toolStripMenuItem4", "翻译填表并创建文本框(永久使用)")]
        [InlineData(6, 150, 5, "toolStripMenuItem5", "填表结果翻译为中文(sani证书)")]
        [InlineData(6, 500, 6, "toolStripMenuItem6", "填表结果翻译为英文(sani证书-积分不足)")]
        [InlineData(5, 500, 5, "toolStripMenuItem5", "填表结果翻译为中文(sani证书)")]
        [InlineData(7, 500, 7, "有道翻译英译中ToolStripMenuItem", "有道翻译英译中(sani证书)")]
        [InlineData(8, 150, 5, "toolStripMenuItem5", "填表结果翻译为中文(sani证书)")]
        [InlineData(0, 0, 4, "toolStripMenuItem4", "翻译填表并创建文本框(永久使用)")]
        public void BTTranMovesTheState(int from, int points, int to, string item, string label)
        {
            using (Harness h = new Harness(from, points))
            {
                // Harness.Fields builds the field set that the BTTran click reads.
                h.Viewer.Open("", Harness.Fields("hello"));
                h.Viewer.ClickField("BTTran");
                Assert.Equal(to, ClassMain.isjiekounum);
                Assert.Equal(label, h.Label(item));
            }
        }

        // Blank text returns before the state, the labels or the translation thread.
        [Fact]
        public void BlankTextChangesNothing()
        {
            using (Harness h = new Harness(3, 150))
            {
                // Both the page and the field hold only spaces and line breaks, and a later
                // document holds an empty BTTran value.
                h.Viewer.Open(" \r\n\r ", Harness.Fields("\r\n \n"));
                h.Viewer.SelectText(0, 5);
                h.Viewer.ClickField("BTTran");
                h.Viewer.Open("", new Dictionary<string, string> { { "BTTran", "" } });
                h.Viewer.ClickField("BTTran");
                Assert.Equal(3, ClassMain.isjiekounum);
                // The label keeps its plain text with no suffix, which shows it was never
                // rewritten.
                Assert.Equal("百度AI翻译", h.Label("百度AI翻译ToolStripMenuItem"));
            }
        }
    }
}
