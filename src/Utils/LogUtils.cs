/*
 * Writes timestamped, level-filtered text lines to log files under a dated subfolder, using either
 * a configured instance or the shared static instance held in logInstance, which the S-prefixed
 * methods use. Factory methods fill in the folder, subfolder, date format, file name and size
 * limit, and start every instance at the Error level. Each public logging method checks the
 * message kind against the configured LogLevel, prefixes a right-aligned tag and passes the text
 * to PutLog. PutLog builds the path, renames the file when it is too large and appends one line.
 * Instance methods filter and write with their own settings, and every method also creates
 * logInstance with default settings if it is still null.
 */
using System;
using System.IO;

namespace TelmeTor.Utils
{
    /// <summary>
    /// Log操作类
    /// </summary>
    public class LogUtils
    {
        /// <summary>
        /// Log操作实例（可用静态的）
        /// </summary>
        public static LogUtils logInstance = null;

        /// <summary>
        /// File name placed inside the dated folder; PutLog keeps its last four characters when it
        /// renames a full file.
        /// </summary>
        private string _LogFileName;
        /// <summary>
        /// Log文件名称
        /// </summary>
        public string LogFileName
        {
            get
            {
                return _LogFileName;
            }
            set
            {
                _LogFileName = value;
            }
        }

        private string _LogFolder;
        /// <summary>
        /// log根目录
        /// </summary>
        public string LogFolder
        {
            get
            {
                return _LogFolder;
            }
            set
            {
                _LogFolder = value;
            }
        }

        private string _SubFolderName;
        /// <summary>
        /// 子目录名称
        /// </summary>
        public string SubFolderName
        {
            get
            {
                return _SubFolderName;
            }
            set
            {
                _SubFolderName = value;
            }
        }

        /// <summary>
        /// Format passed to DateTime.ToString to name the per-day folder.
        /// </summary>
        private string _SubFolderDateFormat;
        /// <summary>
        /// 子目录的日期格式
        /// </summary>
        public string SubFolderDateFormat
        {
            get
            {
                return _SubFolderDateFormat;
            }
            set
            {
                _SubFolderDateFormat = value;
            }
        }

        /// <summary>
        /// PutLog renames the file once it reaches LogMaxSize * 1024 * 1024 * 10 bytes, so a value
        /// of 1 means 10,485,760 bytes.
        /// </summary>
        private long _LogMaxSize;
        /// <summary>
        /// Log最大容量
        /// </summary>
        public long LogMaxSize
        {
            get
            {
                return _LogMaxSize;
            }
            set
            {
                _LogMaxSize = value;
            }
        }

        /// <summary>
        /// A message is written only when this value is at least the message's kind, so higher
        /// values log more. At the default Error (3), Info, Warning and Error lines are written,
        /// but Business and Debug lines are not. Exception logs skip this check.
        /// </summary>
        private LogLevelKind _LogLevel;
        /// <summary>
        /// 日志级别：（0:订单,1:Info,2:Warning,3:Error,4:业务日志,5:Debug）
        /// </summary>
        public LogLevelKind LogLevel
        {
            get
            {
                return _LogLevel;
            }
            set
            {
                _LogLevel = value;
            }
        }

        #region Log日志级别枚举
        /// <summary>
        /// Log日志级别
        /// </summary>
        public enum LogLevelKind
        {
            /// <summary>
            /// 订单日志
            /// </summary>
            Order = 0,

            /// <summary>
            /// Info
            /// </summary>
            Info,

            /// <summary>
            /// Warning
            /// </summary>
            Warning,

            /// <summary>
            /// Error
            /// </summary>
            Error,

            /// <summary>
            /// 业务日志
            /// </summary>
            Business,

            /// <summary>
            /// Debug
            /// </summary>
            Debug,

            /// <summary>
            /// 异常错误
            /// </summary>
            Exception
        }
        #endregion

        /// <summary>
        /// 创建实例
        /// </summary>
        /// <returns></returns>
        public static LogUtils CreateInstance()
        {
            // Strips the extension from the domain's friendly name to build the default file name,
            // e.g. app.exe gives app.log.
            string appName = System.AppDomain.CurrentDomain.FriendlyName;
            appName = Path.GetFileNameWithoutExtension(appName);

            LogUtils log = new LogUtils();
            // Defaults put logs under BaseDirectory/Log/<yyyyMMdd>/. LogMaxSize 1 below gives a
            // 10,485,760-byte rollover.
            log.LogFolder = System.AppDomain.CurrentDomain.BaseDirectory;
            log.SubFolderName = "Log";
            log.SubFolderDateFormat = "yyyyMMdd";
            log.LogFileName = appName + ".log";
            log.LogLevel = LogLevelKind.Error;
            log.LogMaxSize = 1;

            return log;
        }

        /// <summary>
        /// 创建实例
        /// </summary>
        /// <param name="LogFolder">log根目录</param>
        /// <param name="SubFolderName">子目录名称</param>
        /// <param name="SubFolderDateFormat">子目录的日期格式</param>
        /// <param name="LogFileName">Log文件名称</param>
        /// <param name="LogMaxSize">Log最大容量</param>
        /// <returns></returns>
        public static LogUtils CreateInstance(string LogFolder, string SubFolderName, string SubFolderDateFormat, string LogFileName, long LogMaxSize)
        {
            LogUtils log = new LogUtils();
            // A null or empty LogFolder falls back to the application base directory. Every other
            // argument is used as given, including null.
            log.LogFolder = System.AppDomain.CurrentDomain.BaseDirectory;
            if (!string.IsNullOrEmpty(LogFolder)) log.LogFolder = LogFolder;
            log.SubFolderName = SubFolderName;
            log.SubFolderDateFormat = SubFolderDateFormat;
            log.LogFileName = LogFileName;
            log.LogLevel = LogLevelKind.Error;
            log.LogMaxSize = LogMaxSize;

            return log;
        }

        /// <summary>
        /// 创建静态的Log实例
        /// </summary>
        /// <param name="LogFolder">log根目录</param>
        /// <param name="SubFolderName">子目录名称</param>
        /// <param name="SubFolderDateFormat">子目录的日期格式</param>
        /// <param name="LogFileName">Log文件名称</param>
        /// <param name="LogMaxSize">Log最大容量</param>
        public static void CreateStaticInstance(string LogFolder, string SubFolderName, string SubFolderDateFormat, string LogFileName, long LogMaxSize)
        {
            // Replaces any existing shared instance, so later S-prefixed calls and the lazy null
            // checks use these settings.
            logInstance = new LogUtils();
            logInstance.LogFolder = System.AppDomain.CurrentDomain.BaseDirectory;
            if (!string.IsNullOrEmpty(LogFolder)) logInstance.LogFolder = LogFolder;
            logInstance.SubFolderName = SubFolderName;
            logInstance.SubFolderDateFormat = SubFolderDateFormat;
            logInstance.LogFileName = LogFileName;
            logInstance.LogLevel = LogLevelKind.Error;
            logInstance.LogMaxSize = LogMaxSize;
        }


        /// <summary>
        /// 调整对齐靠左
        /// </summary>
        /// <returns></returns>
        public static string PadLeft()
        {
            // Returns 23 spaces, a tab, 12 spaces and a tab. This matches the 23-character
            // timestamp and the 12-wide level tag, so continuation text lines up under the message
            // column.
            return "".PadLeft(23, ' ') + "\t" + "".PadLeft(12, ' ') + "\t";
        }

        /// <summary>
        /// 设置Log日志记录级别
        /// </summary>
        /// <param name="logLevel"></param>
        public void SetLogLevel(int logLevel)
        {
            // Only 0 to 5 are mapped. Any other value leaves LogLevel unchanged, and Exception
            // cannot be chosen here.
            switch (logLevel)
            {
                case 0:
                    LogLevel = LogLevelKind.Order;
                    break;
                case 1:
                    LogLevel = LogLevelKind.Info;
                    break;
                case 2:
                    LogLevel = LogLevelKind.Warning;
                    break;
                case 3:
                    LogLevel = LogLevelKind.Error;
                    break;
                case 4:
                    LogLevel = LogLevelKind.Business;
                    break;
                case 5:
                    LogLevel = LogLevelKind.Debug;
                    break;
            }
        }

        /// <summary>
        /// 调试日志
        /// </summary>
        /// <param name="WriteMsg">日志</param>
        public void InterfaceLog(string WriteMsg)
        {
            // Lazily creates the shared instance with defaults. This does not change which
            // settings this call uses, because the level check and the write below go through this
            // instance.
            if (logInstance == null)
            {
                logInstance = LogUtils.CreateInstance();
            }

            // Needs LogLevel Debug (5). It shares the Debug kind with DebugLog and differs only in
            // the INTERFACE tag.
            if (LogLevel >= LogLevelKind.Debug)
                this.PutLog("INTERFACE\t" + WriteMsg, LogLevelKind.Debug, null);
        }

        /// <summary>
        /// 调试日志
        /// </summary>
        /// <param name="WriteMsg">日志</param>
        public void DebugLog(string WriteMsg)
        {
            if (logInstance == null)
            {
                logInstance = LogUtils.CreateInstance();
            }

            if (LogLevel >= LogLevelKind.Debug)
                this.PutLog("DEBUG\t" + WriteMsg, LogLevelKind.Debug, null);
        }

        /// <summary>
        /// 业务日志
        /// </summary>
        /// <param name="WriteMsg">日志</param>
        public static void SBizLog(string WriteMsg)
        {
            // Static variants use only the shared instance's level and path.
            if (logInstance == null)
            {
                logInstance = LogUtils.CreateInstance();
            }

            // PadLeft(12) right-aligns the tag in 12 columns, the width that PadLeft() assumes for
            // alignment.
            if (logInstance.LogLevel >= LogLevelKind.Business)
                logInstance.PutLog("BUSINESS".PadLeft(12, ' ') + "\t" + WriteMsg, LogLevelKind.Business, null);
        }

        /// <summary>
        /// 业务日志
        /// </summary>
        /// <param name="WriteMsg">日志</param>
        public void BizLog(string WriteMsg)
        {
            if (logInstance == null)
            {
                logInstance = LogUtils.CreateInstance();
            }

            if (LogLevel >= LogLevelKind.Business)
                this.PutLog("BUSINESS".PadLeft(12, ' ') + "\t" + WriteMsg, LogLevelKind.Business, null);
        }

        /// <summary>
        /// 业务日志
        /// </summary>
        /// <param name="WriteMsg">日志</param>
        public void BizLog(string WriteMsg, params object[] arg)
        {
            // String.Format runs before BizLog checks the level, so a malformed placeholder or a
            // null format throws even when Business messages are filtered out.
            WriteMsg = System.String.Format(WriteMsg, arg);//格式化字符串
            BizLog(WriteMsg);
        }

        /// <summary>
        /// 错误日志
        /// </summary>
        /// <param name="WriteMsg">日志</param>
        public static void SErrorLog(string WriteMsg)
        {
            if (logInstance == null)
            {
                logInstance = LogUtils.CreateInstance();
            }

            // Error (3) is the default level, so static error messages are written unless the
            // level was lowered to Order, Info or Warning.
            if (logInstance.LogLevel >= LogLevelKind.Error)
                logInstance.PutLog("ERROR".PadLeft(12, ' ') + "\t" + WriteMsg, LogLevelKind.Error, null);
        }

        /// <summary>
        /// 错误日志
        /// </summary>
        /// <param name="WriteMsg">日志</param>
        public void ErrorLog(string WriteMsg)
        {
            if (logInstance == null)
            {
                logInstance = LogUtils.CreateInstance();
            }

            if (LogLevel >= LogLevelKind.Error)
                this.PutLog("ERROR".PadLeft(12,' ') + "\t" + WriteMsg, LogLevelKind.Error, null);
        }

        /// <summary>
        /// 错误日志
        /// </summary>
        /// <param name="WriteMsg">日志</param>
        public void ErrorLog(string WriteMsg, params object[] arg)
        {
            WriteMsg = System.String.Format(WriteMsg, arg);//格式化字符串
            ErrorLog(WriteMsg);
        }

        /// <summary>
        /// 警告日志
        /// </summary>
        /// <param name="WriteMsg">日志</param>
        public static void SWarningLog(string WriteMsg)
        {
            if (logInstance == null)
            {
                logInstance = LogUtils.CreateInstance();
            }

            if (logInstance.LogLevel >= LogLevelKind.Warning)
                logInstance.PutLog("WARNING".PadLeft(12, ' ') + "\t" + WriteMsg, LogLevelKind.Warning, null);
        }

        /// <summary>
        /// 警告
        /// </summary>
        /// <param name="WriteMsg">日志</param>
        /// <param name="args">参数</param>
        public void WarningLog(string WriteMsg, params object[] args)
        {
            if (logInstance == null)
            {
                logInstance = LogUtils.CreateInstance();
            }

            // Formatting happens before the level test, so bad placeholders throw even when the
            // message would be discarded.
            WriteMsg = System.String.Format(WriteMsg, args);
            if (LogLevel >= LogLevelKind.Warning)
                this.PutLog("WARNING".PadLeft(12, ' ') + "\t" + WriteMsg, LogLevelKind.Warning, null);
        }

        /// <summary>
        /// 警告日志
        /// </summary>
        /// <param name="WriteMsg">日志</param>
        public void WarningLog(string WriteMsg)
        {
            if (logInstance == null)
            {
                logInstance = LogUtils.CreateInstance();
            }

            if (LogLevel >= LogLevelKind.Warning)
                this.PutLog("WARNING".PadLeft(12, ' ') + "\t" + WriteMsg, LogLevelKind.Warning, null);
        }
        /// <summary>
        /// 普通日志
        /// </summary>
        public static void SInfoLog(string WriteMsg)
        {
            if (logInstance == null)
            {
                logInstance = LogUtils.CreateInstance();
            }

            // Info is the lowest filtered kind, so info lines appear at every level except Order.
            if (logInstance.LogLevel >= LogLevelKind.Info)
                logInstance.PutLog("INFO".PadLeft(12, ' ') + "\t" + WriteMsg, LogLevelKind.Info, null);
        }

        /// <summary>
        /// 普通日志
        /// </summary>
        /// <param name="WriteMsg">日志</param>
        public void InfoLog(string WriteMsg)
        {
            if (logInstance == null)
            {
                logInstance = LogUtils.CreateInstance();
            }

            if (LogLevel >= LogLevelKind.Info)
                this.PutLog("INFO".PadLeft(12,' ') + "\t" + WriteMsg, LogLevelKind.Info, null);
        }

        /// <summary>
        /// 异常日志
        /// </summary>
        /// <param name="ex">异常</param>
        public static void SExceptionLog(Exception ex)
        {

            if (logInstance == null)
            {
                logInstance = LogUtils.CreateInstance();
            }
            // Exception logs have no level check and are always written; a null ex throws
            // NullReferenceException here.
            string WriteMsg = "EXCEPTION".PadLeft(12, ' ') + "\t" + ex.Message;
            if (ex.InnerException != null)
            {
                // Only the first inner exception's message is added, in parentheses after the
                // outer message.
                WriteMsg = WriteMsg + "(详细：" + ex.InnerException.Message + ")";
            }
            // The stack trace goes on its own line after CRLF. An exception that was never thrown
            // has a null trace, which concatenates as empty text.
            WriteMsg += "\r\n";
            WriteMsg += ex.StackTrace;
            logInstance.PutLog(WriteMsg, LogLevelKind.Exception, null);
        }


        /// <summary>
        /// 异常日志
        /// </summary>
        /// <param name="ex">异常</param>
        public void ExceptionLog(Exception ex)
        {

            if (logInstance == null)
            {
                logInstance = LogUtils.CreateInstance();
            }

            string WriteMsg = "EXCEPTION".PadLeft(12, ' ') + "\t" + ex.Message;
            if (ex.InnerException != null)
            {
                WriteMsg = WriteMsg + "(详细：" + ex.InnerException.Message + ")";
            }
            WriteMsg += "\r\n";
            WriteMsg += ex.StackTrace;
            // Unlike SExceptionLog, this writes to this instance's own file with its own settings.
            this.PutLog(WriteMsg, LogLevelKind.Exception, null);
        }





        /// <summary>
        /// 将Log日志写入文件
        /// </summary>
        /// <param name="WriteMsg">Log日志</param>
        /// <param name="kind">Log日志记录级别</param>
        private void PutLog(string WriteMsg, LogLevelKind kind, string FileName)
        {
            if (logInstance == null)
            {
                logInstance = LogUtils.CreateInstance();
            }

            DateTime M_now = System.DateTime.Now;

            string file = string.Empty;   //日志文件名称
            string path = string.Empty;   //文件的路径
            string fullName = string.Empty;  //文件的全路径,包含扩展名

            file = LogFileName;
            // The path is LogFolder/SubFolderName/<date>/, then another slash and the file name,
            // e.g. the base directory, Log, an eight-digit yyyyMMdd folder and app.log. The date
            // comes from the current clock, so a new folder starts each day.
            path = LogFolder + "/" + SubFolderName + "/" +  DateTime.Now.ToString(SubFolderDateFormat) + "/";
            fullName = path + "/" + file;

            #region 处理写入信息
            // The variable file is reused here to hold the line text: a 23-character millisecond
            // timestamp, a tab and the tagged message.
            file = M_now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "\t" + WriteMsg;
            #endregion
             // I/O failures inside this block, including directory creation and the rename, are
             // printed to the console instead of reaching the caller.
             try
            {

                //文件大小限制，超过就循环使用
                if (File.Exists(fullName))
                {
                    FileInfo dInfo = new FileInfo(fullName);
                    // With LogMaxSize 1, a file of 10,485,760 bytes or more is renamed before this
                    // write.
                    if (dInfo.Length >= LogMaxSize * 1024 * 1024 * 10)
                    {
                        // Inserts a millisecond timestamp before the last four characters, so
                        // app.log becomes app<yyyyMMddHHmmssfff>.log. The write below then starts
                        // a fresh file with the original name.
                        string backupName = fullName.Substring(0, fullName.Length - 4) + DateTime.Now.ToString("yyyyMMddHHmmssfff") + fullName.Substring(fullName.Length - 4, 4);
                        dInfo.MoveTo(backupName);
                    }
                }

                // Creates the dated folder on the first write of each day.
                ToolsUtils.CreateDirectory(fullName);
                StreamWriter TmpStreamWriter = null;   //流写类     
                // Opens in append mode and creates the file if it is absent. The using block
                // disposes the writer even if WriteLine fails.
                using (TmpStreamWriter = new StreamWriter(fullName, true))
                {
                    try
                    {
                        TmpStreamWriter.WriteLine(file);
                        TmpStreamWriter.Flush();
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                    finally
                    {
                        TmpStreamWriter.Close();
                        TmpStreamWriter.Dispose();
                    }
                }
                TmpStreamWriter = null;
                GC.Collect();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

    }
}
