/*
 * Runs PostControl against a local TestServer and checks that the reply's status code and body
 * come back in the response message and that both the request and the answer are logged. It also
 * checks that Program.Main refuses to run without a URL.
 */
using System.Collections;
using System.IO;
using TelmeTor.Example;
using TelmeTor.Interface;
using TelmeTor.Utils;
using Xunit;

namespace TelmeTor.Tests
{
    public class ExampleTests
    {
        [Fact]
        public void ExcutePostsParametersAsJsonAndLogs()
        {
            using (TempFolder tmp = new TempFolder())
            using (TestServer server = new TestServer((req, res) =>
            {
                res.StatusCode = 201;
                return "got " + TestServer.Body(req);
            }))
            {
                // With level 1, InfoLog lines are written, which is what excute uses for its POST
                // and ANSWER lines.
                LogUtils log = LogUtils.CreateInstance(tmp.Path, "Log", "yyyyMMdd", "example.log", 1);
                IResponseMessage msg = new PostControl(server.Url, log).excute(new Hashtable { { "a", "1" } });
                Assert.Equal(201, msg.code);
                Assert.Equal("got {\"a\":\"1\"}", msg.msg);
                // The file is searched for recursively because CreateInstance puts it under the
                // "Log" subfolder and a folder named by the current date.
                string text = File.ReadAllText(Directory.GetFiles(tmp.Path, "example.log", SearchOption.AllDirectories)[0]);
                Assert.Contains("POST " + server.Url + " {\"a\":\"1\"}", text);
                Assert.Contains("ANSWER 201 got", text);
            }
        }

        [Fact]
        public void MainWithoutUrlFails()
        {
            // With no arguments Main prints its usage line and returns 1 before it builds a
            // control.
            Assert.Equal(1, Program.Main(new string[0]));
        }
    }
}
