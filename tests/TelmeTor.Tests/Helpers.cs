/*
 * Test helpers: a small HTTP server on a free loopback port and a temporary folder that is removed
 * on dispose. Tests wrap both in using blocks so the listener is closed and the folder deleted
 * even when an assertion fails.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

// LogUtils keeps one static instance, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TelmeTor.Tests
{
    /// <summary>
    /// 127.0.0.1 上空闲端口的 HttpListener，用 handle 的返回值作为应答内容
    /// </summary>
    sealed class TestServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        public readonly string Url;

        public TestServer(Func<HttpListenerRequest, HttpListenerResponse, string> handle)
        {
            // Binding to port 0 makes the OS choose a free port. The port is read and the probe
            // stopped, so HttpListener can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext ctx;
                    // Once Dispose closes the listener, GetContext throws, and the background
                    // thread ends here.
                    try { ctx = listener.GetContext(); } catch (Exception) { return; }
                    // handle runs before any body bytes are written, so a status code it sets on
                    // the response is still sent.
                    byte[] data = Encoding.UTF8.GetBytes(handle(ctx.Request, ctx.Response));
                    ctx.Response.OutputStream.Write(data, 0, data.Length);
                    ctx.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }

        public static string Body(HttpListenerRequest req)
        {
            using (StreamReader reader = new StreamReader(req.InputStream, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    /// <summary>
    /// 测试结束时删除的临时目录
    /// </summary>
    sealed class TempFolder : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each instance gets its own
        /// directory under the temp path.
        /// </summary>
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public TempFolder()
        {
            Directory.CreateDirectory(Path);
        }

        public void Dispose()
        {
            // Deleting recursively removes any log subfolders and files the test created.
            Directory.Delete(Path, true);
        }
    }
}
