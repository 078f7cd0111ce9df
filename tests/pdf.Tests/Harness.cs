/*
 * Builds one Form1 per test, sets ClassMain's static state and clears the server's request log.
 * The services start once, in the static constructor, for the whole run. Private fields and
 * methods of Form1 are reached by reflection, and Dispose puts the edition check back to false.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using AxiStylePDF;
using TranslateServer;
using Xunit;

// The tests share ClassMain's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace pdf.Tests
{
    // Form1 as the program makes it, with the stand-in services running. The test sets the edition
    // check itself, so that no notice (a message box) blocks the run.
    public sealed class Harness : IDisposable
    {
        /// <summary>
        /// A static constructor runs once, before the first Harness, so the listener is started
        /// only once per test run.
        /// </summary>
        static Harness()
        {
            Server.Start();
        }

        /// <summary>
        /// Field initializers run before the constructor body, so Form1 is built, and its settings
        /// are read, before the ClassMain values below are set.
        /// </summary>
        public readonly Form1 Form = new Form1();

        public Harness(int isjiekounum, int jifenNum)
        {
            ClassMain.isVersion = true;
            ClassMain.isjiekounum = isjiekounum;
            ClassMain.jifenNum = jifenNum;
            // The server thread adds to this list as requests arrive, so it is only touched under
            // its lock.
            lock (Server.Requests)
            {
                Server.Requests.Clear();
            }
        }

        public AxSPApplication Viewer { get { return Get<AxSPApplication>("axSPApplication1"); } }

        public T Get<T>(string field)
        {
            // A wrong field name makes GetField return null, which ends in a
            // NullReferenceException here.
            return (T)typeof(Form1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        public string Label(string item)
        {
            return Get<ToolStripMenuItem>(item).Text;
        }

        public string Call(string method, string text)
        {
            try
            {
                return (string)typeof(Form1).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, new object[] { text });
            }
            catch (TargetInvocationException ex)
            {
                // Invoke wraps the method's exception; rethrowing the inner one keeps its stack,
                // so Assert.Throws<WebException> sees the real type.
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                // Never reached, but the compiler needs it, since it cannot tell that Throw does
                // not return.
                throw;
            }
        }

        /// <summary>
        /// Only contrealallpdd carries text; the other two fields are empty.
        /// </summary>
        public static Dictionary<string, string> Fields(string contrealallpdd)
        {
            return new Dictionary<string, string> { { "contrealallpdd", contrealallpdd }, { "BTTran", "" }, { "contrealprtemppdd", "" } };
        }

        // Waits until the stand-in services have received "path text".
        public static void WaitFor(string request)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Polls every 20 ms for up to 10 seconds, then Assert.Contains fails with the log if
            // the request never came.
            while (!Requests().Contains(request) && watch.ElapsedMilliseconds < 10000)
            {
                Thread.Sleep(20);
            }
            Assert.Contains(request, Requests());
        }

        private static List<string> Requests()
        {
            lock (Server.Requests)
            {
                // Copies under the lock, so the caller reads a snapshot while the server keeps
                // adding.
                return Server.Requests.ToList();
            }
        }

        public void Dispose()
        {
            Form.Dispose();
            ClassMain.isVersion = false;
        }
    }
}
