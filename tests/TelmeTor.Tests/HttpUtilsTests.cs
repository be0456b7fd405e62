/*
 * Checks HttpUtils against a local TestServer and against fixed strings. The cases cover query
 * building, GET with its error handling, POST with content type, headers and status, and parsing
 * of form-encoded text.
 */
using System.Collections.Generic;
using System.Net;
using TelmeTor.Utils;
using Xunit;

namespace TelmeTor.Tests
{
    public class HttpUtilsTests
    {
        [Fact]
        public void BuildQueryEncodesValuesOnlyAndSkipsEmptyPairs()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>
            {
                { "a", "1 2" }, { "b", "" }, { "", "x" }, { "名", "中/" }
            };
            // Only values are encoded: the space becomes "+", and "/" and the non-ASCII value
            // become uppercase %XX bytes, while the key "名" stays raw. The pairs with an empty
            // value or an empty key are dropped.
            Assert.Equal("a=1+2&名=%E4%B8%AD%2F", HttpUtils.buildQuery(dic));
            // A dictionary whose only pair is skipped gives an empty string, while a null or empty
            // dictionary gives null.
            Assert.Equal("", HttpUtils.buildQuery(new Dictionary<string, string> { { "b", null } }));
            Assert.Null(HttpUtils.buildQuery(null));
            Assert.Null(HttpUtils.buildQuery(new Dictionary<string, string>()));
        }

        [Fact]
        public void GetReadsUtf8BodyAndThrowsOnErrorStatus()
        {
            using (TestServer server = new TestServer((req, res) =>
            {
                if (req.Url.AbsolutePath == "/missing") res.StatusCode = 404;
                return req.HttpMethod + " " + req.Url.PathAndQuery + " 中";
            }))
            {
                Assert.Equal("GET /p?a=1+2 中", HttpUtils.Get(server.Url + "p", "a=1+2"));
                // An empty query adds no "?" to the URL.
                Assert.Equal("GET /p 中", HttpUtils.Get(server.Url + "p", ""));
                // Get does not return on a 404; it throws a WebException that still carries the
                // response and its status.
                WebException ex = Assert.Throws<WebException>(() => HttpUtils.Get(server.Url + "missing", ""));
                Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)ex.Response).StatusCode);
            }
        }

        [Fact]
        public void PostSyncSendsBodyTypeAndHeadersAndReturnsStatus()
        {
            using (TestServer server = new TestServer((req, res) =>
            {
                // The X-Status request header lets each call choose the reply status.
                if (req.Headers["X-Status"] != null) res.StatusCode = int.Parse(req.Headers["X-Status"]);
                return req.ContentType + "|" + req.Headers["X-Sign"] + "|" + TestServer.Body(req);
            }))
            {
                HttpStatusCode status;
                string body = HttpUtils.PostSync(server.Url, "{\"a\":1}", out status, "text/plain",
                    new Dictionary<string, string> { { "X-Sign", "s1" } });
                Assert.Equal(HttpStatusCode.OK, status);
                Assert.Equal("text/plain|s1|{\"a\":1}", body);

                body = HttpUtils.PostSync(server.Url, "x", out status, "application/json",
                    new Dictionary<string, string> { { "X-Status", "400" } });
                // Unlike Get, this PostSync overload returns the body of a 400 reply and reports
                // the status through the out parameter.
                Assert.Equal(HttpStatusCode.BadRequest, status);
                Assert.Equal("application/json||x", body);

                // The short overload sends application/json and no extra headers.
                Assert.Equal("application/json||y", HttpUtils.PostSync(server.Url, "y"));

                body = HttpUtils.PostSync(server.Url, "", out status, "application/json",
                    new Dictionary<string, string> { { "X-Sign", "s2" } });
                // With an empty body the server sees no content type, even though application/json
                // was passed, yet the X-Sign header still arrives.
                Assert.Equal("|s2|", body);
            }
        }

        [Fact]
        public void AnalysisHttpContentDecodesAndGathersRepeatedNames()
        {
            // Names and values are percent-decoded and "+" becomes a space. A name that repeats is
            // gathered into a string array in the order it appears.
            System.Collections.Hashtable table = HttpUtils.AnalysisHttpContent("a=1&a=2&%E5%90%8D=%E4%B8%AD+x");
            Assert.Equal(new[] { "1", "2" }, (string[])table["a"]);
            Assert.Equal("中 x", table["名"]);

            // A part without "=" is still stored as a key, with a null value.
            table = HttpUtils.AnalysisHttpContent("a=1&flag");
            Assert.Equal("1", table["a"]);
            Assert.True(table.ContainsKey("flag"));
            Assert.Null(table["flag"]);
        }
    }
}
