/*
 * Converts objects to and from JSON with Newtonsoft.Json. The read and write methods use
 * settings that skip null values, and the dated overload also formats DateTime values with a
 * pattern the caller gives, through IsoDateTimeConverter.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
namespace TelmeTor.Utils
{
    /// <summary>
    /// JsonUtils 的摘要说明
    /// </summary>
    public class JsonUtils
    {
        /// <summary>
        /// 将Json字符串处理成类
        /// </summary>
        public static T JsonDeserialize<T>(string jsonText)
        {
            JsonSerializerSettings s = new JsonSerializerSettings();
            // Skipping nulls on read means a JSON null leaves the target member as the constructed
            // object set it, instead of assigning null.
            s.NullValueHandling = NullValueHandling.Ignore;

            return JsonConvert.DeserializeObject<T>(jsonText, s);
        }

        /// <summary>
        /// 将对象序列化成Json字符串
        /// </summary>
        public static string JsonSerializer(object obj)
        {
            JsonSerializerSettings s = new JsonSerializerSettings();
            // Members whose value is null are left out of the output, so readers must treat a
            // missing key as null.
            s.NullValueHandling = NullValueHandling.Ignore;

            return JsonConvert.SerializeObject(obj, s);
        }

        /// <summary>
        /// 将对象序列化成Json字符串(指定日期格式)
        /// </summary>
        public static string JsonSerializer(object obj, string strDateFormat)
        {
            JsonSerializerSettings s = new JsonSerializerSettings();
            s.NullValueHandling = NullValueHandling.Ignore;

            IsoDateTimeConverter m_dtFormat = new IsoDateTimeConverter();
            // Takes a .NET date format pattern such as "yyyy-MM-dd HH:mm:ss", which replaces the
            // default ISO 8601 form.
            m_dtFormat.DateTimeFormat = strDateFormat;
            s.Converters.Add(m_dtFormat);
            // The output is indented over several lines, unlike the compact output of the overload
            // above.
            return JsonConvert.SerializeObject(obj, Formatting.Indented, s);
        }
    }
}
