/*
 * Writes an object of type T to an XML file and reads one back, using an XmlSerializer built for
 * T.
 */
using System.IO;
using System.Xml.Serialization;

namespace TelmeTor.Utils
{
    /// <summary>
    /// 序列化工具类
    /// </summary>
    /// <remarks>
    /// 公共类
    /// </remarks>
    public class SerializationUtils
    {
        /// <summary>
        /// 序列化一个类对象为Xml格式的字符串报文
        /// </summary>
        /// <param name="filepath"></param>
        /// <param name="objTarget"></param>
        public static void XMLSerialization<T>(string filepath, T objTarget)
        {
            // FileMode.Create truncates an existing file, so its previous content is replaced.
            using (FileStream fs = new FileStream(filepath, FileMode.Create))
            {
                XmlSerializer xmlSerilize = new XmlSerializer(typeof(T));
                xmlSerilize.Serialize(fs, objTarget);
            }
        }

        /// <summary>
        /// 序列化一个Xml格式的文件为类实体对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public static T XMLDeserialize<T>(string filepath)
        {
            // FileMode.Open throws if the file does not exist. The stream is closed after
            // deserializing.
            using (FileStream fs = new FileStream(filepath, FileMode.Open))
            {
                XmlSerializer xmlSerilize = new XmlSerializer(typeof(T));
                T objTarget = (T)xmlSerilize.Deserialize(fs);
                return objTarget;
            }
        }
    }

}
