/*
 * Handles text selection in the embedded PDF viewer and shows a translation of it in webBrowser1.
 * When the left button is released over the page, the handler checks the ClassMain licence and
 * login flags and tidies the selected text. It then recomputes the shared tier
 * ClassMain.isjiekounum from ClassMain.jifenNum, rewrites the translation menu labels to match,
 * and starts a background thread running 翻译. 翻译 reads that tier to choose one of the get* methods,
 * builds an HTML page, and hands it to the window's thread for display. Switching documents
 * selects a viewer tool, and three menu items open a help page through the shell.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Web;
using System.Threading;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;
using iStylePDF;
using System.Runtime.CompilerServices;
using AxiStylePDF;
using System.Diagnostics;

namespace pdf
{
    public partial class Form1 : Form
    {
        //选择文本时触发
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void axSPApplication1_OnViewLButtonUp(object sender, _ISPApplicationEvents_OnViewLButtonUpEvent e)
        {
            // Every path runs inside this try, and an exception is only written to the console. An
            // early return inside the try also skips the memory trimming at the end of the method.
            try
            {
                // The licence flag is checked before the selection is read, so an unlicensed copy
                // only shows the message box and never starts a translation thread.
                if (!ClassMain.isVersion)
                {
                    MessageBox.Show("请联系QQ示例客服购买专业翻译插件", ClassMain.myName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // The selection is read from the viewer's active document while this handler is
                // still on the UI thread, before any background work begins.
                string origin = axSPApplication1.Documents.ActiveDocument.Selection.Text();
                // Windows line pairs are removed with no space in their place, so the wrapped
                // lines of a sentence join directly. For example, "ab\r\ncd" becomes "abcd".
                string str = origin.Replace("\r\n", "");
                // Any lone "\r" left over becomes "\n". After Trim, a "\n" survives only between
                // lines, and that is the mark 翻译 later uses to tell a sentence from a single word.
                str = str.Replace("\r", "\n").Trim();
                // A selection made only of line breaks or spaces ends up empty here and is ignored
                // without checking the login.
                if (string.IsNullOrEmpty(str))
                {
                    return;
                }
                // isLogin() is called immediately before ClassMain.isLogin is read, so the check
                // sees whatever state that call has just left.
                isLogin();
                if (!ClassMain.isLogin)
                {
                    MessageBox.Show("登录信息已过期，请关闭重启，以使用翻译插件。", ClassMain.myName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // The tier is recomputed on every selection from jifenNum, using thresholds of 100
                // and 200. A tier only stays where it is or moves down, within two families: 1, 2,
                // 3, 7 and 4, 5, 6, 8. For example, tier 3 with jifenNum 150 fails the check for
                // under 100, passes the check for under 200, and becomes 2. With 250 it stays 3.
                if (ClassMain.isjiekounum==3)
                {
                    // Each branch rewrites all eight menu labels together with the tier. This
                    // keeps the menu text consistent with the tier that 翻译 will read.
                    if (ClassMain.jifenNum < 100)
                    {
                        百度AI翻译ToolStripMenuItem.Text = "翻译-百度AI";
                        谷歌智能云翻译ToolStripMenuItem.Text = "翻译-谷歌智能云";
                        谷歌生物医学专用翻译ToolStripMenuItem.Text = "翻译-谷歌生物医学专用";
                        toolStripMenuItem4.Text = "翻译-生物医学AI";
                        toolStripMenuItem5.Text = "翻译-智云生物医学";
                        toolStripMenuItem6.Text = "翻译-生物医学テ";
                        有道翻译英译中ToolStripMenuItem.Text = "翻译-有道智云英译中";
                        有道翻译中译英ToolStripMenuItem.Text = "翻译-有道智云中译英";
                        ClassMain.isjiekounum = 1;
                    }
                    else if (ClassMain.jifenNum<200)
                    {
                        百度AI翻译ToolStripMenuItem.Text = "翻译-百度AI免费";
                        谷歌智能云翻译ToolStripMenuItem.Text = "翻译-谷歌智能云普通";
                        谷歌生物医学专用翻译ToolStripMenuItem.Text = "翻译-谷歌生物医学专用";
                        toolStripMenuItem4.Text = "翻译-生物医学AI";
                        toolStripMenuItem5.Text = "翻译-智云生物医学";
                        toolStripMenuItem6.Text = "翻译-生物医学テ";
                        有道翻译英译中ToolStripMenuItem.Text = "翻译-有道智云英译中";
                        有道翻译中译英ToolStripMenuItem.Text = "翻译-有道智云中译英";
                        ClassMain.isjiekounum = 2;
                    }
                    else
                    {
                        百度AI翻译ToolStripMenuItem.Text = "翻译-百度AI免费";
                        谷歌智能云翻译ToolStripMenuItem.Text = "翻译-谷歌智能云";
                        谷歌生物医学专用翻译ToolStripMenuItem.Text = "翻译-谷歌生物医学专用";
                        toolStripMenuItem4.Text = "翻译-生物医学AI";
                        toolStripMenuItem5.Text = "翻译-智云生物医学";
                        toolStripMenuItem6.Text = "翻译-生物医学テ";
                        有道翻译英译中ToolStripMenuItem.Text = "翻译-有道智云英译中";
                        有道翻译中译英ToolStripMenuItem.Text = "翻译-有道智云中译英";
                        ClassMain.isjiekounum = 3;
                    }
                }
                else if (ClassMain.isjiekounum == 2)
                {
                    if (ClassMain.jifenNum < 100)
                    {
                        百度AI翻译ToolStripMenuItem.Text = "翻译-百度AI";
                        谷歌智能云翻译ToolStripMenuItem.Text = "翻译-谷歌智能云";
                        谷歌生物医学专用翻译ToolStripMenuItem.Text = "翻译-谷歌生物医学专用";
                        toolStripMenuItem4.Text = "翻译-生物医学AI";
                        toolStripMenuItem5.Text = "翻译-智云生物医学";
                        toolStripMenuItem6.Text = "翻译-生物医学テ";
                        有道翻译英译中ToolStripMenuItem.Text = "翻译-有道智云英译中";
                        有道翻译中译英ToolStripMenuItem.Text = "翻译-有道智云中译英";
                        ClassMain.isjiekounum = 1;
                    }
                    else
                    {
                        百度AI翻译ToolStripMenuItem.Text = "翻译-百度AI免费";
                        谷歌智能云翻译ToolStripMenuItem.Text = "翻译-谷歌智能云普通";
                        谷歌生物医学专用翻译ToolStripMenuItem.Text = "翻译-谷歌生物医学专用";
                        toolStripMenuItem4.Text = "翻译-生物医学AI";
                        toolStripMenuItem5.Text = "翻译-智云生物医学";
                        toolStripMenuItem6.Text = "翻译-生物医学テ";
                        有道翻译英译中ToolStripMenuItem.Text = "翻译-有道智云英译中";
                        有道翻译中译英ToolStripMenuItem.Text = "翻译-有道智云中译英";
                        ClassMain.isjiekounum = 2;
                    }
                }
                else if (ClassMain.isjiekounum == 1)
                {
                    百度AI翻译ToolStripMenuItem.Text = "翻译-百度AI";
                    谷歌智能云翻译ToolStripMenuItem.Text = "翻译-谷歌智能云";
                    谷歌生物医学专用翻译ToolStripMenuItem.Text = "翻译-谷歌生物医学专用";
                    toolStripMenuItem4.Text = "翻译-生物医学AI";
                    toolStripMenuItem5.Text = "翻译-智云生物医学";
                    toolStripMenuItem6.Text = "翻译-生物医学テ";
                    有道翻译英译中ToolStripMenuItem.Text = "翻译-有道智云英译中";
                    有道翻译中译英ToolStripMenuItem.Text = "翻译-有道智云中译英";
                    ClassMain.isjiekounum = 1;
                }
                else if (ClassMain.isjiekounum == 6)
                {
                    if (ClassMain.jifenNum<100)
                    {
                        百度AI翻译ToolStripMenuItem.Text = "翻译-百度AI免费";
                        谷歌智能云翻译ToolStripMenuItem.Text = "翻译-谷歌智能云";
                        谷歌生物医学专用翻译ToolStripMenuItem.Text = "翻译-谷歌生物医学专用";
                        toolStripMenuItem4.Text = "翻译-生物医学AII";
                        toolStripMenuItem5.Text = "翻译-智云生物医学";
                        toolStripMenuItem6.Text = "翻译-生物医学テ";
                        有道翻译英译中ToolStripMenuItem.Text = "翻译-有道智云英译中";
                        有道翻译中译英ToolStripMenuItem.Text = "翻译-有道智云中译英";
                        ClassMain.isjiekounum = 4;
                    }
                    else if (ClassMain.jifenNum<200)
                    {
                        百度AI翻译ToolStripMenuItem.Text = "翻译-百度AI免费";
                        谷歌智能云翻译ToolStripMenuItem.Text = "翻译-谷歌智能云";
                        谷歌生物医学专用翻译ToolStripMenuItem.Text = "翻译-谷歌生物医学专用";
                        toolStripMenuItem4.Text = "翻译-生物医学AI";
                        toolStripMenuItem5.Text = "翻译-智云生物医学テ";
                        toolStripMenuItem6.Text = "翻译-生物医学テ";
                        有道翻译英译中ToolStripMenuItem.Text = "翻译-有道智云英译中";
                        有道翻译中译英ToolStripMenuItem.Text = "翻译-有道智云中译英";
                        ClassMain.isjiekounum = 5;
                    }
                    else
                    {
                        百度AI翻译ToolStripMenuItem.Text = "翻译-百度AI免费";
                        谷歌智能云翻译ToolStripMenuItem.Text = "翻译-谷歌智能云";
                        谷歌生物医学专用翻译ToolStripMenuItem.Text = "翻译-谷歌生物医学专用";
                        toolStripMenuItem4.Text = "翻译-生物医学AI";
                        toolStripMenuItem5.Text = "翻译-智云生物医学";
                        toolStripMenuItem6.Text = "翻译-生物医学テ";
                        有道翻译英译中ToolStripMenuItem.Text = "翻译-有道智云英译中";
                        有道翻译中译英ToolStripMenuItem.Text = "翻译-有道智云中译英";
                        ClassMain.isjiekounum = 6;
                    }
                }
                else if (ClassMain.isjiekounum == 5)
                {
                    if (ClassMain.jifenNum<100)
                    {
                        百度AI翻译ToolStripMenuItem.Text = "翻译-百度AI免费";
                        谷歌智能云翻译ToolStripMenuItem.Text = "翻译-谷歌智能云";
                        谷歌生物医学专用翻译ToolStripMenuItem.Text = "翻译-谷歌生物医学专用";
                        toolStripMenuItem4.Text = "翻译-生物医学AII";
                        toolStripMenuItem5.Text = "翻译-智云生物医学";
                        toolStripMenuItem6.Text = "翻译-生物医学テ";
                        有道翻译英译中ToolStripMenuItem.Text = "翻译-有道智云英译中";
                        有道翻译中译英ToolStripMenuItem.Text = "翻译-有道智云中译英";
                        ClassMain.isjiekounum = 4;
                    }
                    else
                    {
                        百度AI翻译ToolStripMenuItem.Text = "翻译-百度AI免费";
                        谷歌智能云翻译ToolStripMenuItem.Text = "翻译-谷歌智能云";
                        谷歌生物医学专用翻译ToolStripMenuItem.Text = "翻译-谷歌生物医学专用";
                        有道翻译英译中ToolStripMenuItem.Text = "翻译-有道智云英译中";
                        有道翻译中译英ToolStripMenuItem.Text = "翻译-有道智云中译英";
                        toolStripMenuItem4.Text = "翻译-生物医学AI";
                        toolStripMenuItem5.Text = "翻译-智云生物医学テ";
                        toolStripMenuItem6.Text = "翻译-生物医学テ";
                        ClassMain.isjiekounum = 5;
                    }
                }
                else if (ClassMain.isjiekounum == 7)
                {
                    if (ClassMain.jifenNum < 100)
                    {
                        百度AI翻译ToolStripMenuItem.Text = "翻译-百度AI";
                        谷歌智能云翻译ToolStripMenuItem.Text = "翻译-谷歌智能云";
                        谷歌生物医学专用翻译ToolStripMenuItem.Text = "翻译-谷歌生物医学专用";
                        toolStripMenuItem4.Text = "翻译-生物医学AI";
                        toolStripMenuItem5.Text = "翻译-智云生物医学";
                        toolStripMenuItem6.Text = "翻译-生物医学テ";
                        有道翻译英译中ToolStripMenuItem.Text = "翻译-有道智云英译中";
                        有道翻译中译英ToolStripMenuItem.Text = "翻译-有道智云中译英";
                        ClassMain.isjiekounum = 1;
                    }
                    else if (ClassMain.jifenNum < 200)
                    {
                        百度AI翻译ToolStripMenuItem.Text = "翻译-百度AI免费";
                        谷歌智能云翻译ToolStripMenuItem.Text = "翻译-谷歌智能云普通";
                        谷歌生物医学专用翻译ToolStripMenuItem.Text = "翻译-谷歌生物医学专用";
                        toolStripMenuItem4.Text = "翻译-生物医学AI";
                        toolStripMenuItem5.Text = "翻译-智云生物医学";
                        toolStripMenuItem6.Text = "翻译-生物医学テ";
                        有道翻译英译中ToolStripMenuItem.Text = "翻译-有道智云英译中";
                        有道翻译中译英ToolStripMenuItem.Text = "翻译-有道智云中译英";
                        ClassMain.isjiekounum = 2;
                    }
                    else
                    {
                        百度AI翻译ToolStripMenuItem.Text = "翻译-百度AI免费";
                        谷歌智能云翻译ToolStripMenuItem.Text = "翻译-谷歌智能云";
                        谷歌生物医学专用翻译ToolStripMenuItem.Text = "翻译-谷歌生物医学专用";
                        toolStripMenuItem4.Text = "翻译-生物医学AI";
                        toolStripMenuItem5.Text = "翻译-智云生物医学";
                        toolStripMenuItem6.Text = "翻译-生物医学テ";
                        有道翻译英译中ToolStripMenuItem.Text = "翻译-有道智云英译中SVIP";
                        有道翻译中译英ToolStripMenuItem.Text = "翻译-有道智云中译英";
                        ClassMain.isjiekounum = 7;
                    }
                }
                else if (ClassMain.isjiekounum == 8)
                {
                    if (ClassMain.jifenNum < 100)
                    {
                        百度AI翻译ToolStripMenuItem.Text = "翻译-百度AI免费";
                        谷歌智能云翻译ToolStripMenuItem.Text = "翻译-谷歌智能云";
                        谷歌生物医学专用翻译ToolStripMenuItem.Text = "翻译-谷歌生物医学专用";
                        toolStripMenuItem4.Text = "翻译-生物医学AII";
                        toolStripMenuItem5.Text = "翻译-智云生物医学";
                        toolStripMenuItem6.Text = "翻译-生物医学テ";
                        有道翻译英译中ToolStripMenuItem.Text = "翻译-有道智云英译中";
                        有道翻译中译英ToolStripMenuItem.Text = "翻译-有道智云中译英";
                        ClassMain.isjiekounum = 4;
                    }
                    else if (ClassMain.jifenNum < 200)
                    {
                        百度AI翻译ToolStripMenuItem.Text = "翻译-百度AI免费";
                        谷歌智能云翻译ToolStripMenuItem.Text = "翻译-谷歌智能云";
                        谷歌生物医学专用翻译ToolStripMenuItem.Text = "翻译-谷歌生物医学专用";
                        toolStripMenuItem4.Text = "翻译-生物医学AI";
                        toolStripMenuItem5.Text = "翻译-智云生物医学テ";
                        toolStripMenuItem6.Text = "翻译-生物医学テ";
                        有道翻译英译中ToolStripMenuItem.Text = "翻译-有道智云英译中";
                        有道翻译中译英ToolStripMenuItem.Text = "翻译-有道智云中译英";
                        ClassMain.isjiekounum = 5;
                    }
                    else
                    {
                        百度AI翻译ToolStripMenuItem.Text = "翻译-百度AI免费";
                        谷歌智能云翻译ToolStripMenuItem.Text = "翻译-谷歌智能云";
                        谷歌生物医学专用翻译ToolStripMenuItem.Text = "翻译-谷歌生物医学专用";
                        toolStripMenuItem4.Text = "翻译-生物医学AI";
                        toolStripMenuItem5.Text = "翻译-智云生物医学";
                        toolStripMenuItem6.Text = "翻译-生物医学テ";
                        有道翻译英译中ToolStripMenuItem.Text = "翻译-有道智云英译中";
                        有道翻译中译英ToolStripMenuItem.Text = "翻译-有道智云中译英SVIP";
                        ClassMain.isjiekounum = 8;
                    }
                }
                else
                {
                    百度AI翻译ToolStripMenuItem.Text = "翻译-百度AI免费";
                    谷歌智能云翻译ToolStripMenuItem.Text = "翻译-谷歌智能云";
                    谷歌生物医学专用翻译ToolStripMenuItem.Text = "翻译-谷歌生物医学专用";
                    有道翻译英译中ToolStripMenuItem.Text = "翻译-有道智云英译中";
                    有道翻译中译英ToolStripMenuItem.Text = "翻译-有道智云中译英";
                    toolStripMenuItem4.Text = "翻译-生物医学AII";
                    toolStripMenuItem5.Text = "翻译-智云生物医学";
                    toolStripMenuItem6.Text = "翻译-生物医学テ";
                    ClassMain.isjiekounum = 4;
                }
                // The translation call runs off the UI thread, so a slow lookup does not freeze
                // the viewer. Because the thread is a background thread, it does not keep the
                // process alive on exit. A new thread starts for each selection.
                Thread td = new Thread(new ParameterizedThreadStart(翻译));
                td.IsBackground = true;
                td.Start(str);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            // These lines run only after a thread was started or an exception was caught.
            // GC.Collect forces a collection before the working set is trimmed.
            GC.Collect();
            // Passing -1 for both sizes is the Win32 request to remove as many pages as possible
            // from the current process's working set.
            IntPtr pHandle = GetCurrentProcess();
            SetProcessWorkingSetSize(pHandle, -1, -1);

        }

        /// <summary>
        /// Runs on the background thread with the cleaned selection text. It reads
        /// ClassMain.isjiekounum, set just before the thread started, to choose a lookup. It then
        /// writes the result page through Invoke, because webBrowser1 may only be touched on the
        /// window's thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void 翻译(object str)
        {
            try
            {
                // Concatenating with "" turns the object argument into a string, and a null
                // argument becomes "".
                string yuanwen = str + "";
                string yuan = "";
                string html = "";
                // For tiers 4, 5, 6 and 8, all line breaks are removed and a single "\n" is
                // appended. This forces these tiers down the sentence path below, even for a
                // one-word selection, because the appended "\n" is trimmed away again below.
                if (ClassMain.isjiekounum == 4|| ClassMain.isjiekounum == 5|| ClassMain.isjiekounum == 6 || ClassMain.isjiekounum == 8)
                {
                    yuanwen = yuanwen.Replace("\n", "") + "\n";
                }
                // With no "\n", only tiers 1, 2, 3 and 7 can reach this branch. They use
                // getBaiDudanci, and its result becomes the page unchanged, without the HTML
                // encoding the sentence branch applies.
                if (!yuanwen.Contains("\n"))
                {
                    yuan = getBaiDudanci(yuanwen);
                    html = yuan;
                }
                else
                {
                    // Trim strips the "\n" appended for tiers 4, 5, 6 and 8, so the text passed to
                    // the lookup ends without it.
                    yuanwen = yuanwen.Trim();
                    // The tiers are paired across the two families: 2/5, 1/4, 3/6 and 7/8 each
                    // call the same method. A tier outside 1–8 calls none of them and leaves yuan
                    // empty, so only the original text appears.
                    if (ClassMain.isjiekounum == 2 || ClassMain.isjiekounum == 5)
                    {
                        yuan = getGoogle(yuanwen);
                    }
                    else if (ClassMain.isjiekounum == 1 || ClassMain.isjiekounum == 4)
                    {
                        yuan = getBaiDu(yuanwen);
                    }
                    else if (ClassMain.isjiekounum == 3|| ClassMain.isjiekounum == 6)
                    {
                        // For tiers 3 and 6, the field 是否使用腾讯翻译 chooses between gettengxun and
                        // getShengWu at the moment each translation runs.
                        if (是否使用腾讯翻译)
                        {
                            yuan = gettengxun(yuanwen);
                        }
                        else
                        {
                            yuan = getShengWu(yuanwen);
                        }
                    }
                    else if (ClassMain.isjiekounum == 7|| ClassMain.isjiekounum==8)
                    {
                        yuan = getYouDao(yuanwen);
                    }
                    // The page shows the translation first and the original text below it, both
                    // centred. Both strings are HTML-encoded, so markup in the PDF text appears as
                    // literal characters, and each line break in them gets a <br>.
                    html = "<p align=\"center\">" + HttpUtility.HtmlEncode(yuan).Replace("\r", "\r<br>").Replace("\n", "\n<br>") + "</p></div><div><p align=\"center\">" + HttpUtility.HtmlEncode(yuanwen).Replace("\r", "\r<br>").Replace("\n", "\n<br>") + "</p></div>";
                }
                // Setting DocumentText replaces the entire previous page, so only the latest
                // selection is shown. The page belongs to the window's thread, so it is set there.
                Invoke(new MethodInvoker(delegate
                {
                    webBrowser1.DocumentText = html;
                    webBrowser1.Refresh();
                }));
            }
            catch (Exception ex)
            {
                // A failed lookup or a failed Invoke, for example after the form has closed, is
                // written to the console, and the page is left as it was.
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Whenever the active document changes, selects entry 2 of the viewer application's Tools
        /// collection. Any exception, such as one raised when no document is active, is written to
        /// the console only.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void axSPApplication1_OnDocumentChanged(object sender, _ISPApplicationEvents_OnDocumentChangedEvent e)
        {
            try
            {
                (axSPApplication1.Documents.ActiveDocument.Application as ISPApplication).Tools[2].Select();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }
        


        /// <summary>
        /// These three handlers open the same address through the shell. Each passes a different
        /// label string as the argument, and that label is the only difference between them.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Process.Start("https://www.yuque.com/docs/share/00000000-0000-0000-0000-000000000000?#", "百度AI");
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            Process.Start("https://www.yuque.com/docs/share/00000000-0000-0000-0000-000000000000?#", "谷歌智能云");
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            Process.Start("https://www.yuque.com/docs/share/00000000-0000-0000-0000-000000000000?#", "谷歌生物医学");
        }
    }

}
