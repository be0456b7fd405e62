/*
 * Sends blocking HTTP requests and handles URL-encoded data for calls to remote services. Get adds
 * a prepared query string to a URL and returns the body as UTF-8 text. PostSync posts a string
 * body through a new HttpClient and returns the response text, and one form also returns the
 * status code. buildQuery makes such a query string from a dictionary by passing each value
 * through UrlEncode, and AnalysisHttpContent turns a query-style response back into a Hashtable.
 * No state is shared between calls, so the methods can be called in any order.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using System.Net;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Collections.Generic;
namespace TelmeTor.Utils
{
    /// <summary>
    /// HttpUtils 的摘要说明
    /// </summary>
    public class HttpUtils
    {
        #region Get方式
        public static string Get(string Url, string postDataStr)
        {
            // The "?" separator is added only when postDataStr is non-empty, so an empty string
            // requests Url unchanged; postDataStr must already be encoded, for example the output
            // of buildQuery.
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(Url + (postDataStr == "" ? "" : "?") + postDataStr);
            request.Method = "GET";
            request.ContentType = "text/html;charset=UTF-8";

            // GetResponse blocks until the server answers, and an error status arrives as a
            // WebException rather than as a returned string.
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                Stream myResponseStream = response.GetResponseStream();
                // The body is always decoded as UTF-8, whatever charset the server declares.
                StreamReader myStreamReader = new StreamReader(myResponseStream, Encoding.UTF8);
                string retString = myStreamReader.ReadToEnd();
                myStreamReader.Close();
                myResponseStream.Close();
                return retString;
            }
        }
        #endregion
        /// <summary>   
        /// HttpClient 同步请求 
        /// </summary> 
        /// <param name="host">接口地址</param> 
        /// <param name="strContent">传入参数</param>        
        /// <param name="strMediatype">默认为 application/json</param>
        /// <param name="header">默认空集合</param> 
        public static string PostSync(string host, string strContent, string strMediatype = "application/json", Dictionary<string, string> header = null)
        {
            try
            {
                HttpStatusCode statuscode;
                // Delegates to the overload below and drops the status code, so a caller of this
                // form cannot tell an error response from a success by the return value.
                return PostSync(host, strContent,out statuscode, strMediatype, header);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>   
        /// HttpClient 同步请求 
        /// </summary> 
        /// <param name="host">接口地址</param> 
        /// <param name="strContent">传入参数</param>        
        /// <param name="strMediatype">默认为 application/json</param>
        /// <param name="header">默认空集合</param> 
        public static string PostSync(string host,string strContent,out HttpStatusCode statuscode, string strMediatype = "application/json", Dictionary<string, string> header = null)
        {   
            // A new client is made for each call and disposed in the finally block, so no headers
            // or timeout carry over between requests.
            HttpClient httpClient = new HttpClient();  
            HttpResponseMessage responseMessager = null;
            HttpContent httpContent = null;
            try
            {
                if (!string.IsNullOrEmpty(strContent))
                {
                    // StringContent carries the body, and its Content-Type is then set to
                    // strMediatype, which is "application/json" by default.
                    httpContent = new StringContent(strContent);
                    httpClient.Timeout = TimeSpan.FromMinutes(1);
                    httpContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(strMediatype);
                }
                if (header != null)
                {
                    foreach (var item in header.Keys)
                    {
                        // Header values go on the client's default headers, which reach
                        // only this request because the client is not reused.
                        httpClient.DefaultRequestHeaders.Add(item, header[item]);
                    }
                }
                // Result blocks until the POST completes, and a failed task arrives as an
                // AggregateException that the catch below rethrows.
                responseMessager = httpClient.PostAsync(host, httpContent).Result;
                if (responseMessager != null)
                {
                    // Every status is passed back, including 4xx and 5xx, and the body is still
                    // read and returned, so callers must check statuscode themselves.
                    statuscode = responseMessager.StatusCode;
                    var task = responseMessager.Content.ReadAsStringAsync();
                    return task.Result;
                }
                // Reached only if no response object was produced, in which case the caller gets
                // NotFound and an empty string.
                statuscode = HttpStatusCode.NotFound;              
                return string.Empty;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Releases the response and the content before the client, and runs on success and
                // on exception alike.
                if (responseMessager != null) responseMessager.Dispose();
                if (httpContent != null) httpContent.Dispose();
                httpClient.Dispose();
                responseMessager = null;
                httpClient = null;
            }          

        }
        /// <summary>
        /// 把请求参数打包成数组
        /// </summary>
        /// <param name="dicParams">请求参数数组</param>
        /// <param name="encoding">字符编码</param>
        /// <returns>拼接成的字符串</returns>
        public static string buildQuery(Dictionary<string, string> dicParams,
                                             System.Text.Encoding encoding = null)
        {
            // Null or empty input gives null, while a dictionary whose entries are all skipped
            // gives an empty string.
            if (dicParams == null || dicParams.Count == 0)
                return null;

            if (encoding == null)
            {
                encoding = System.Text.Encoding.UTF8;
            }

            StringBuilder query = new StringBuilder();
            bool hasParam = false;

            foreach (KeyValuePair<string, string> kv in dicParams)
            {
                string name = kv.Key;
                string value = kv.Value;
                // 忽略参数名或参数值为空的参数
                if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(value))
                {
                    // hasParam makes sure "&" is written only between pairs and never before the
                    // first one.
                    if (hasParam)
                    {
                        query.Append("&");
                    }
                    else
                    {
                        hasParam = true;
                    }
                    // Only the value is encoded, and names are appended as given. For example,
                    // {"a":"1 2","b":"","c":"x"} gives "a=1+2&c=x", in the dictionary's
                    // enumeration order.
                    query.Append(name).Append("=").Append(UrlEncode(value, encoding));
                }
            }
            return query.ToString();
        }
        public static Hashtable AnalysisHttpContent(string content)
        {
            // ParseQueryString URL-decodes names and values and gathers repeated names under one
            // key.
            var nvc = HttpUtility.ParseQueryString(content);
            var hashtable = new System.Collections.Hashtable();
            // Each key maps to null, to one string, or to a string[] when the name repeats. For
            // "a=1&a=2&b=3", a maps to {"1","2"} and b maps to "3", so callers must check the type
            // of each value.
            foreach (string name in nvc.AllKeys)
            {
                string[] values = nvc.GetValues(name);
                if (name == null)
                {
                    // A segment without "=" comes under a null name; it is kept as a key that maps
                    // to null, unless it is empty or the same name also comes with a value.
                    foreach (string flag in values)
                    {
                        if (flag != "" && nvc.GetValues(flag) == null) hashtable[flag] = null;
                    }
                }
                else if (values == null)
                {
                    hashtable.Add(name, null);
                }
                else if (values.Length == 0)
                {
                    hashtable.Add(name, null);
                }
                else if (values.Length == 1)
                {
                    hashtable.Add(name, values[0]);
                }
                else if (values.Length > 1)
                {
                    hashtable.Add(name, values);
                }
            }
            return hashtable;
        }
        /// <summary>
        /// 对字符串进行URL编码，支持中文转码;
        /// </summary>
        public static string UrlEncode(string str, Encoding encoding)
        {
            StringBuilder result = new StringBuilder();
            // Encoding one character at a time shows which characters changed, so only the escaped
            // ones are uppercased.
            for (int i = 0; i < str.Length; i++)
            {
                // A surrogate pair is encoded as one character, so that it gives its own UTF-8 bytes.
                string ori = char.IsHighSurrogate(str[i]) && i + 1 < str.Length ? str.Substring(i++, 2) : str[i].ToString();
                string cur = HttpUtility.UrlEncode(ori, encoding);
                // Unchanged characters such as letters and digits are copied as they are. Changed
                // ones get uppercase hex: "/" becomes "%2f" and then "%2F", while a space becomes
                // "+", which uppercasing leaves alone.
                if (ori == cur)
                {
                    result.Append(ori);
                }
                else
                {
                    result.Append(cur.ToUpper());
                }
            }
            return result.ToString();
        }
    }
}
