/*
 * Handles left clicks on form fields of the PDF shown in the embedded axSPApplication1 control. A
 * click on the BTTran field reads the text of the contrealallpdd field and flattens its line
 * breaks. It then checks the ClassMain version and login flags, relabels the translation menu
 * items and adjusts the shared ClassMain.isjiekounum mode according to ClassMain.jifenNum. Finally
 * it hands the text to the 翻译 method on a background thread. A click on contrealprtemppdd clears
 * contrealallpdd instead, and the mode left in ClassMain.isjiekounum persists after the handler
 * returns.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO.Compression;
using System.Threading;
using System.Windows.Forms;

namespace pdf
{
	public partial class Form1 : Form
	{
		#region axSPApplication1_OnFieldLButtonDown

		/// <summary>
		/// NoInlining keeps the JIT from inlining this handler, so it always runs as its own stack
		/// frame.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void axSPApplication1_OnFieldLButtonDown(object sender, AxiStylePDF._ISPApplicationEvents_OnFieldLButtonDownEvent e)
		{
			// Only two field names are acted on; clicks on any other field fall through both
			// branches and do nothing.
			if (e.field.Name == "BTTran")
			{
				string fieldText = "";
				// The source text is looked up in the active document's field collection rather
				// than taken from e.field, which is the clicked button itself.
				iStylePDF.ISPDocument doc = axSPApplication1.Documents.ActiveDocument;
				iStylePDF.ISPFields fds = doc.Fields;
				// Count is read once, so the loop bound stays fixed for the whole scan.
				int num = fds.Count;
				// This is a linear scan by name. The first field named contrealallpdd wins. If no
				// such field exists, fieldText stays "" and the handler returns at the empty-text
				// check.
				for (int i = 0; i < num; i++)
				{
					if (fds[i].Name == "contrealallpdd")
					{
						// A null field value becomes empty text, so the Replace calls below never
						// receive null.
						fieldText = fds[i].Value == null ? "" : fds[i].Value;
						break;
					}
				}
				// The catch only covers the checks and label updates on this thread; an exception
				// thrown later inside 翻译 on the worker thread is not caught here.
				try
				{
					// This gate runs before the text is examined, so the message box appears on
					// every click without the flag, even when contrealallpdd is empty. Returning
					// here also skips the collection and working-set trim after the try, because
					// return leaves the method from inside it.
					if (!ClassMain.isVersion)
					{
						MessageBox.Show("正式版本才可以使用，其他版本请自行替换文中内容。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
					// CRLF pairs are deleted outright, joining the lines with no space, while a
					// lone LF becomes a space. Example: "ab\r\ncd\nef " becomes "abcd\nef ", then
					// "abcd ef" after the second Replace and Trim.
					string str1 = fieldText.Replace("\r\n", "");
					str1 = str1.Replace("\n", " ").Trim();
					// Whitespace-only text is empty after Trim, so it also returns here, before
					// any login check runs.
					if (string.IsNullOrEmpty(str1))
					{
						return;
					}
					// The login flag is read right after isLogin() runs, so it reflects whatever
					// that call leaves in ClassMain.isLogin.
					isLogin();
					if (!ClassMain.isLogin)
					{
						MessageBox.Show("请先登录账户！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
					// The chain below only keeps or lowers isjiekounum, using jifenNum thresholds
					// of 100 and 200, within two groups: modes 1, 2, 3 and 7 fall back to 1 or 2,
					// and modes 4, 5, 6 and 8 fall back to 4 or 5. Example: mode 3 with jifenNum
					// 150 becomes 2, and mode 2 at 150 stays 2. Each branch also rewrites all
					// eight menu labels to match the resulting mode.
					if (ClassMain.isjiekounum == 3)
					{
						if (ClassMain.jifenNum < 100)
						{
							百度AI翻译ToolStripMenuItem.Text = "百度AI翻译(永久使用-积分不足)";
							谷歌智能云翻译ToolStripMenuItem.Text = "谷歌智能云翻译(sani证书-积分不足)";
							谷歌生物医学专用翻译ToolStripMenuItem.Text = "谷歌生物医学专用翻译(积分不足)";
							toolStripMenuItem4.Text = "填表结果取消翻译(永久使用)";
							toolStripMenuItem5.Text = "填表结果翻译为中文(永久使用)";
							toolStripMenuItem6.Text = "填表结果翻译为英文(永久使用)";
							有道翻译英译中ToolStripMenuItem.Text = "有道翻译英译中(永久使用)";
							有道翻译中译英ToolStripMenuItem.Text = "有道翻译中译英(永久使用)";
							ClassMain.isjiekounum = 1;
						}
						else if (ClassMain.jifenNum < 200)
						{
							百度AI翻译ToolStripMenuItem.Text = "百度AI翻译(永久使用)";
							谷歌智能云翻译ToolStripMenuItem.Text = "谷歌智能云翻译(sani证书-积分不足)";
							谷歌生物医学专用翻译ToolStripMenuItem.Text = "谷歌生物医学专用翻译(积分不足)";
							toolStripMenuItem4.Text = "填表结果取消翻译(永久使用)";
							toolStripMenuItem5.Text = "填表结果翻译为中文(永久使用)";
							toolStripMenuItem6.Text = "填表结果翻译为英文(永久使用)";
							有道翻译英译中ToolStripMenuItem.Text = "有道翻译英译中(永久使用)";
							有道翻译中译英ToolStripMenuItem.Text = "有道翻译中译英(永久使用)";
							ClassMain.isjiekounum = 2;
						}
						else
						{
							百度AI翻译ToolStripMenuItem.Text = "百度AI翻译(永久使用)";
							谷歌智能云翻译ToolStripMenuItem.Text = "谷歌智能云翻译(sani证书-积分不足)";
							谷歌生物医学专用翻译ToolStripMenuItem.Text = "谷歌生物医学专用翻译(积分不足)";
							toolStripMenuItem4.Text = "填表结果取消翻译(永久使用)";
							toolStripMenuItem5.Text = "填表结果翻译为中文(永久使用)";
							toolStripMenuItem6.Text = "填表结果翻译为英文(永久使用)";
							有道翻译英译中ToolStripMenuItem.Text = "有道翻译英译中(永久使用)";
							有道翻译中译英ToolStripMenuItem.Text = "有道翻译中译英(永久使用)";
							ClassMain.isjiekounum = 3;
						}
					}
					else if (ClassMain.isjiekounum == 2)
					{
						if (ClassMain.jifenNum < 100)
						{
							百度AI翻译ToolStripMenuItem.Text = "百度AI翻译(永久使用-积分不足)";
							谷歌智能云翻译ToolStripMenuItem.Text = "谷歌智能云翻译(sani证书-积分不足)";
							谷歌生物医学专用翻译ToolStripMenuItem.Text = "谷歌生物医学专用翻译(积分不足)";
							toolStripMenuItem4.Text = "填表结果取消翻译(永久使用)";
							toolStripMenuItem5.Text = "填表结果翻译为中文(永久使用)";
							toolStripMenuItem6.Text = "填表结果翻译为英文(永久使用)";
							有道翻译英译中ToolStripMenuItem.Text = "有道翻译英译中(永久使用)";
							有道翻译中译英ToolStripMenuItem.Text = "有道翻译中译英(永久使用)";
							ClassMain.isjiekounum = 1;
						}
						else
						{
							百度AI翻译ToolStripMenuItem.Text = "百度AI翻译(永久使用)";
							谷歌智能云翻译ToolStripMenuItem.Text = "谷歌智能云翻译(sani证书-积分不足)";
							谷歌生物医学专用翻译ToolStripMenuItem.Text = "谷歌生物医学专用翻译(积分不足)";
							toolStripMenuItem4.Text = "填表结果取消翻译(永久使用)";
							toolStripMenuItem5.Text = "填表结果翻译为中文(永久使用)";
							toolStripMenuItem6.Text = "填表结果翻译为英文(永久使用)";
							有道翻译英译中ToolStripMenuItem.Text = "有道翻译英译中(永久使用)";
							有道翻译中译英ToolStripMenuItem.Text = "有道翻译中译英(永久使用)";
							ClassMain.isjiekounum = 2;
						}
					}
					else if (ClassMain.isjiekounum == 1)
					{
						// Mode 1 is the floor of its group, so it is kept whatever jifenNum holds.
						百度AI翻译ToolStripMenuItem.Text = "百度AI翻译(永久使用-积分不足)";
						谷歌智能云翻译ToolStripMenuItem.Text = "谷歌智能云翻译(sani证书-积分不足)";
						谷歌生物医学专用翻译ToolStripMenuItem.Text = "谷歌生物医学专用翻译(积分不足)";
						toolStripMenuItem4.Text = "填表结果取消翻译(永久使用)";
						toolStripMenuItem5.Text = "填表结果翻译为中文(永久使用)";
						toolStripMenuItem6.Text = "填表结果翻译为英文(永久使用)";
						有道翻译英译中ToolStripMenuItem.Text = "有道翻译英译中(永久使用)";
						有道翻译中译英ToolStripMenuItem.Text = "有道翻译中译英(永久使用)";
						ClassMain.isjiekounum = 1;

					}

					else if (ClassMain.isjiekounum == 6)
					{
						if (ClassMain.jifenNum < 100)
						{
							百度AI翻译ToolStripMenuItem.Text = "百度AI翻译(永久使用)";
							谷歌智能云翻译ToolStripMenuItem.Text = "谷歌智能云翻译(sani证书-积分不足)";
							谷歌生物医学专用翻译ToolStripMenuItem.Text = "谷歌生物医学专用翻译(积分不足)";
							// Mode 4 gets a different toolStripMenuItem4 label from every other
							// mode.
							toolStripMenuItem4.Text = "翻译填表并创建文本框(永久使用)";
							toolStripMenuItem5.Text = "填表结果翻译为中文(永久使用)";
							toolStripMenuItem6.Text = "填表结果翻译为英文(永久使用)";
							有道翻译英译中ToolStripMenuItem.Text = "有道翻译英译中(永久使用)";
							有道翻译中译英ToolStripMenuItem.Text = "有道翻译中译英(永久使用)";
							ClassMain.isjiekounum = 4;
						}
						else if (ClassMain.jifenNum < 200)
						{
							百度AI翻译ToolStripMenuItem.Text = "百度AI翻译(永久使用)";
							谷歌智能云翻译ToolStripMenuItem.Text = "谷歌智能云翻译(sani证书-积分不足)";
							谷歌生物医学专用翻译ToolStripMenuItem.Text = "谷歌生物医学专用翻译(积分不足)";
							toolStripMenuItem4.Text = "填表结果取消翻译(永久使用)";
							toolStripMenuItem5.Text = "填表结果翻译为中文(sani证书)";
							toolStripMenuItem6.Text = "填表结果翻译为英文(永久使用)";
							有道翻译英译中ToolStripMenuItem.Text = "有道翻译英译中(永久使用)";
							有道翻译中译英ToolStripMenuItem.Text = "有道翻译中译英(永久使用)";
							// Mode 5 gives toolStripMenuItem5 a different suffix, and mode 6 does
							// the same for toolStripMenuItem6; modes 7 and 8 do it for the two 有道
							// items.
							ClassMain.isjiekounum = 5;
						}
						else
						{
							百度AI翻译ToolStripMenuItem.Text = "百度AI翻译(永久使用)";
							谷歌智能云翻译ToolStripMenuItem.Text = "谷歌智能云翻译(sani证书-积分不足)";
							谷歌生物医学专用翻译ToolStripMenuItem.Text = "谷歌生物医学专用翻译(积分不足)";
							toolStripMenuItem4.Text = "填表结果取消翻译(永久使用)";
							toolStripMenuItem5.Text = "填表结果翻译为中文(永久使用)";
							toolStripMenuItem6.Text = "填表结果翻译为英文(sani证书-积分不足)";
							有道翻译英译中ToolStripMenuItem.Text = "有道翻译英译中(永久使用)";
							有道翻译中译英ToolStripMenuItem.Text = "有道翻译中译英(永久使用)";
							ClassMain.isjiekounum = 6;
						}
					}
					else if (ClassMain.isjiekounum == 5)
					{
						if (ClassMain.jifenNum < 100)
						{
							百度AI翻译ToolStripMenuItem.Text = "百度AI翻译(永久使用)";
							谷歌智能云翻译ToolStripMenuItem.Text = "谷歌智能云翻译(sani证书-积分不足)";
							谷歌生物医学专用翻译ToolStripMenuItem.Text = "谷歌生物医学专用翻译(积分不足)";
							toolStripMenuItem4.Text = "翻译填表并创建文本框(永久使用)";
							toolStripMenuItem5.Text = "填表结果翻译为中文(永久使用)";
							toolStripMenuItem6.Text = "填表结果翻译为英文(永久使用)";
							有道翻译英译中ToolStripMenuItem.Text = "有道翻译英译中(永久使用)";
							有道翻译中译英ToolStripMenuItem.Text = "有道翻译中译英(永久使用)";
							ClassMain.isjiekounum = 4;
						}
						else
						{
							百度AI翻译ToolStripMenuItem.Text = "百度AI翻译(永久使用)";
							谷歌智能云翻译ToolStripMenuItem.Text = "谷歌智能云翻译(sani证书-积分不足)";
							谷歌生物医学专用翻译ToolStripMenuItem.Text = "谷歌生物医学专用翻译(积分不足)";
							有道翻译英译中ToolStripMenuItem.Text = "有道翻译英译中(永久使用)";
							有道翻译中译英ToolStripMenuItem.Text = "有道翻译中译英(永久使用)";
							toolStripMenuItem4.Text = "填表结果取消翻译(永久使用)";
							toolStripMenuItem5.Text = "填表结果翻译为中文(sani证书)";
							toolStripMenuItem6.Text = "填表结果翻译为英文(永久使用)";
							ClassMain.isjiekounum = 5;
						}
					}

					else if (ClassMain.isjiekounum == 7)
					{
						if (ClassMain.jifenNum < 100)
						{
							百度AI翻译ToolStripMenuItem.Text = "百度AI翻译(永久使用-积分不足)";
							谷歌智能云翻译ToolStripMenuItem.Text = "谷歌智能云翻译(sani证书-积分不足)";
							谷歌生物医学专用翻译ToolStripMenuItem.Text = "谷歌生物医学专用翻译(积分不足)";
							toolStripMenuItem4.Text = "填表结果取消翻译(永久使用)";
							toolStripMenuItem5.Text = "填表结果翻译为中文(永久使用)";
							toolStripMenuItem6.Text = "填表结果翻译为英文(永久使用)";
							有道翻译英译中ToolStripMenuItem.Text = "有道翻译英译中(永久使用)";
							有道翻译中译英ToolStripMenuItem.Text = "有道翻译中译英(永久使用)";
							ClassMain.isjiekounum = 1;
						}
						else if (ClassMain.jifenNum < 200)
						{
							百度AI翻译ToolStripMenuItem.Text = "百度AI翻译(永久使用)";
							谷歌智能云翻译ToolStripMenuItem.Text = "谷歌智能云翻译(sani证书-积分不足)";
							谷歌生物医学专用翻译ToolStripMenuItem.Text = "谷歌生物医学专用翻译(积分不足)";
							toolStripMenuItem4.Text = "填表结果取消翻译(永久使用)";
							toolStripMenuItem5.Text = "填表结果翻译为中文(永久使用)";
							toolStripMenuItem6.Text = "填表结果翻译为英文(永久使用)";
							有道翻译英译中ToolStripMenuItem.Text = "有道翻译英译中(永久使用)";
							有道翻译中译英ToolStripMenuItem.Text = "有道翻译中译英(永久使用)";
							ClassMain.isjiekounum = 2;
						}
						else
						{
							百度AI翻译ToolStripMenuItem.Text = "百度AI翻译(永久使用)";
							谷歌智能云翻译ToolStripMenuItem.Text = "谷歌智能云翻译(sani证书-积分不足)";
							谷歌生物医学专用翻译ToolStripMenuItem.Text = "谷歌生物医学专用翻译(积分不足)";
							toolStripMenuItem4.Text = "填表结果取消翻译(永久使用)";
							toolStripMenuItem5.Text = "填表结果翻译为中文(永久使用)";
							toolStripMenuItem6.Text = "填表结果翻译为英文(永久使用)";
							有道翻译英译中ToolStripMenuItem.Text = "有道翻译英译中(sani证书)";
							有道翻译中译英ToolStripMenuItem.Text = "有道翻译中译英(永久使用)";
							ClassMain.isjiekounum = 7;
						}
					}
					else if (ClassMain.isjiekounum == 8)
					{
						if (ClassMain.jifenNum < 100)
						{
							百度AI翻译ToolStripMenuItem.Text = "百度AI翻译(永久使用)";
							谷歌智能云翻译ToolStripMenuItem.Text = "谷歌智能云翻译(sani证书-积分不足)";
							谷歌生物医学专用翻译ToolStripMenuItem.Text = "谷歌生物医学专用翻译(积分不足)";
							toolStripMenuItem4.Text = "翻译填表并创建文本框(永久使用)";
							toolStripMenuItem5.Text = "填表结果翻译为中文(永久使用)";
							toolStripMenuItem6.Text = "填表结果翻译为英文(永久使用)";
							有道翻译英译中ToolStripMenuItem.Text = "有道翻译英译中(永久使用)";
							有道翻译中译英ToolStripMenuItem.Text = "有道翻译中译英(永久使用)";
							ClassMain.isjiekounum = 4;
						}
						else if (ClassMain.jifenNum < 200)
						{
							百度AI翻译ToolStripMenuItem.Text = "百度AI翻译(永久使用)";
							谷歌智能云翻译ToolStripMenuItem.Text = "谷歌智能云翻译(sani证书-积分不足)";
							谷歌生物医学专用翻译ToolStripMenuItem.Text = "谷歌生物医学专用翻译(积分不足)";
							toolStripMenuItem4.Text = "填表结果取消翻译(永久使用)";
							toolStripMenuItem5.Text = "填表结果翻译为中文(sani证书)";
							toolStripMenuItem6.Text = "填表结果翻译为英文(永久使用)";
							有道翻译英译中ToolStripMenuItem.Text = "有道翻译英译中(永久使用)";
							有道翻译中译英ToolStripMenuItem.Text = "有道翻译中译英(永久使用)";
							ClassMain.isjiekounum = 5;
						}
						else
						{
							百度AI翻译ToolStripMenuItem.Text = "百度AI翻译(永久使用)";
							谷歌智能云翻译ToolStripMenuItem.Text = "谷歌智能云翻译(sani证书-积分不足)";
							谷歌生物医学专用翻译ToolStripMenuItem.Text = "谷歌生物医学专用翻译(积分不足)";
							toolStripMenuItem4.Text = "填表结果取消翻译(永久使用)";
							toolStripMenuItem5.Text = "填表结果翻译为中文(永久使用)";
							toolStripMenuItem6.Text = "填表结果翻译为英文(永久使用)";
							有道翻译英译中ToolStripMenuItem.Text = "有道翻译英译中(永久使用)";
							有道翻译中译英ToolStripMenuItem.Text = "有道翻译中译英(sani证书)";
							ClassMain.isjiekounum = 8;
						}
					}
					else
					{
						// Any other value, including 4, 0 or an unrecognised number, resets to
						// mode 4 without looking at jifenNum.
						百度AI翻译ToolStripMenuItem.Text = "百度AI翻译(永久使用)";
						谷歌智能云翻译ToolStripMenuItem.Text = "谷歌智能云翻译(sani证书-积分不足)";
						谷歌生物医学专用翻译ToolStripMenuItem.Text = "谷歌生物医学专用翻译(积分不足)";
						有道翻译英译中ToolStripMenuItem.Text = "有道翻译英译中(永久使用)";
						有道翻译中译英ToolStripMenuItem.Text = "有道翻译中译英(永久使用)";
						toolStripMenuItem4.Text = "翻译填表并创建文本框(永久使用)";
						toolStripMenuItem5.Text = "填表结果翻译为中文(永久使用)";
						toolStripMenuItem6.Text = "填表结果翻译为英文(永久使用)";
						ClassMain.isjiekounum = 4;
					}

					// The translation runs on a background thread, so the UI thread is free once
					// the handler returns, and IsBackground lets the process exit without waiting
					// for it. str1 is passed as the object argument of a ParameterizedThreadStart,
					// so 翻译 receives it as an object.
					Thread thr = new Thread(翻译);
					thr.IsBackground = true;
					thr.Start(str1);
				}
				catch (Exception ex)
				{
					// Failures are only written to the console; the user sees no message.
					Console.WriteLine(ex.ToString());
				}
				// This runs only when the try block completes or throws. It does a full
				// collection, then calls SetProcessWorkingSetSize with -1, -1, which asks Windows
				// to trim the process's working set.
				GC.Collect();
				IntPtr handle = GetCurrentProcess();
				SetProcessWorkingSetSize(handle, -1, -1);
			}
			else if (e.field.Name == "contrealprtemppdd")
			{
				iStylePDF.ISPDocument doc = axSPApplication1.Documents.ActiveDocument;
				iStylePDF.ISPFields fds = doc.Fields;
				int num = fds.Count;
				// The loop only confirms that a field named contrealprtemppdd exists in the active
				// document; contrealallpdd is then cleared by addressing it directly by name.
				for (int i = 0; i < num; i++)
				{
					if (fds[i].Name == "contrealprtemppdd")
					{
						fds["contrealallpdd"].Value = "";
						break;
					}
				}
			}
		}

		#endregion axSPApplication1_OnFieldLButtonDown
	}
}
