/*
 * File and text helpers: creating a file's parent folder, writing text in GB2312, loading CSV
 * lines into objects, counting pages and reformatting a fourteen-character timestamp string.
 * LogUtils calls CreateDirectory before writing log files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace TelmeTor.Utils
{
    /// <summary>
    /// 工具类
    /// </summary>
    public class ToolsUtils
    {
        /// <summary>
        /// 创建指定文件目录
        /// </summary>
        /// <param name="fileName">文件全路径名称</param>
        public static void CreateDirectory(string fileName)
        {

            FileInfo fi = new FileInfo(fileName);
            // Uses the directory part of the file path; Directory.CreateDirectory also creates any
            // missing parent folders.
            if (!Directory.Exists(fi.DirectoryName)) Directory.CreateDirectory(fi.DirectoryName);
        }


        /// <summary>
        /// 在指定目录创建一个指定名称的文件名并写入指定信息
        /// </summary>
        /// <param name="fileName">指定文件名称</param>
        /// <param name="putStr">需要写入的信息</param>
        /// <returns></returns>
        public static bool PutToFile(string fileName, string putStr,bool append)
        {
            try
            {
                //创建对应的目录                  
                CreateDirectory(fileName);                
                    // append false overwrites the file, and true adds to its end.
                    using (StreamWriter TmpStreamWriter = new StreamWriter(fileName,append, Encoding.GetEncoding("gb2312")))
                    {
                        TmpStreamWriter.Write(putStr);
                        TmpStreamWriter.Dispose();
                        TmpStreamWriter.Close();
                    }                

            }
            catch (Exception ex)
            {
                // Any failure propagates to the caller, so the method either returns true or
                // throws.
                throw ex;
            }
            return true;
        }



        /// <summary>
        /// 读取一个CSV的实体类转成List数组
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="path"></param>
        /// <returns></returns>
        public static List<T> ReadCsv<T>(string path)
        {
            List<T> data = new List<T>();
            string line;
            try
            {
                using (StreamReader read = new StreamReader(path, System.Text.Encoding.UTF8))
                {
                    // Every line, including a header or blank line, becomes one item.
                    while ((line = read.ReadLine()) != null)
                    {
                        try
                        {
                            Type t = typeof(T);
                            // T needs a public parameterless constructor. If T has a public
                            // GetLine method taking the line, that method fills in the item.
                            T item = (T)System.Activator.CreateInstance(typeof(T));
                            var method = t.GetMethod("GetLine");
                            object[] param = { line };
                            if (method != null)
                            {
                                method.Invoke(item, param);
                            }
                            // Items are added even when T has no GetLine. A line whose constructor
                            // or GetLine throws is printed to the console and skipped.
                            data.Add(item);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // If the file cannot be opened, the error is printed and the list returned is
                // empty.
                Console.WriteLine(ex.Message);
            }

            return data;
        }


        /// <summary>
        /// 计算总页数
        /// </summary>
        /// <param name="recordNum">总记录数</param>
        /// <param name="maxPageNum">每页最大数</param>
        /// <returns>总页数</returns>
        public static int GetPageTotal(int recordNum, int maxPageNum)
        {
            // A zero page size yields one page instead of dividing by zero.
            if (maxPageNum == 0) return 1;

            // Uses decimal division, then a ceiling. For example, 25 records at 10 per page gives
            // 2.5 and so 3 pages, while 0 records gives 0 pages.
            decimal dm = (decimal)recordNum / maxPageNum;
            int page = (int)Math.Ceiling(dm); //向上取整
            return page;
        }



        /// <summary>
        /// 将表AE的是YYYYMMDDHHMMSS转成yyyy/MM/dd HH:MM:SS的格式
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static String ConvertStringToDate(String data)
        {
            string str = data;
            // Only strings of exactly 14 characters are reshaped, by fixed positions, into
            // YYYY/MM/DD HH:MM:SS. Other strings come back unchanged, and null throws.
            if (data.Length == 14)
            {
                str = data.Substring(0, 4) + "/";
                str = str + data.Substring(4, 2) + "/";
                str = str + data.Substring(6, 2) + " ";
                str = str + data.Substring(8, 2) + ":";
                str = str + data.Substring(10, 2) + ":";
                str = str + data.Substring(12, 2);
            }
            return str;
        }

    } 

}
