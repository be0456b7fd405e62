/*
 * Exercises LogUtils through an instance logger and the static logger, each writing into a
 * temporary folder. Each test reads the log file back and checks which levels were written, how
 * lines are formatted, and what happens when a file is full.
 */
using System;
using System.IO;
using TelmeTor.Utils;
using Xunit;

namespace TelmeTor.Tests
{
    public class LogUtilsTests
    {
        private static string Read(string folder, string sub, string format, string name)
        {
            // The log file sits at folder/sub/current date in the given format/name.
            return File.ReadAllText(Path.Combine(folder, sub, DateTime.Now.ToString(format), name));
        }

        [Fact]
        public void InstanceLogFiltersByLevelAndWritesExceptions()
        {
            using (TempFolder tmp = new TempFolder())
            {
                // At level 1 the ERROR and INFO lines are written but the BUSINESS and DEBUG lines
                // are not. Each line holds the level name, a tab, then the message, with format
                // arguments applied ("e-{0}", 1 gives e-1).
                LogUtils log = LogUtils.CreateInstance(tmp.Path, "Log", "yyyyMMdd", "app.log", 1);
                log.ErrorLog("e-{0}", 1);
                log.InfoLog("i-1");
                log.BizLog("b-1");
                log.DebugLog("d-1");
                // Raising the level to 5 lets the later BUSINESS and DEBUG lines through.
                log.SetLogLevel(5);
                log.BizLog("b-2");
                log.DebugLog("d-2");
                try
                {
                    throw new InvalidOperationException("outer", new Exception("inner"));
                }
                catch (Exception ex)
                {
                    log.ExceptionLog(ex);
                }
                string text = Read(tmp.Path, "Log", "yyyyMMdd", "app.log");
                Assert.Contains("ERROR\te-1", text);
                Assert.Contains("INFO\ti-1", text);
                Assert.DoesNotContain("b-1", text);
                Assert.DoesNotContain("d-1", text);
                Assert.Contains("BUSINESS\tb-2", text);
                Assert.Contains("DEBUG\td-2", text);
                // The inner exception's message follows the outer one in parentheses.
                Assert.Contains("EXCEPTION\touter(详细：inner)", text);
                // The stack trace is written too, so the throwing method's name appears.
                Assert.Contains("InstanceLogFiltersByLevelAndWritesExceptions", text);
            }
        }

        [Fact]
        public void StaticLogWritesUnderItsFolder()
        {
            using (TempFolder tmp = new TempFolder())
            {
                // The static logger at level 1 keeps ERROR and WARNING and drops BUSINESS.
                LogUtils.CreateStaticInstance(tmp.Path, "S", "yyyy", "s.log", 1);
                LogUtils.SErrorLog("se");
                LogUtils.SWarningLog("sw");
                LogUtils.SBizLog("sb");
                string text = Read(tmp.Path, "S", "yyyy", "s.log");
                Assert.Contains("ERROR\tse", text);
                Assert.Contains("WARNING\tsw", text);
                Assert.DoesNotContain("sb", text);
            }
        }

        [Fact]
        public void FullLogFileIsMovedToBackup()
        {
            using (TempFolder tmp = new TempFolder())
            {
                // With the last argument 0, the file left by the first write counts as full. The
                // second write therefore moves it aside into a second file in the same date folder
                // and starts r.log fresh.
                LogUtils log = LogUtils.CreateInstance(tmp.Path, "R", "yyyyMMdd", "r.log", 0);
                log.ErrorLog("first");
                log.ErrorLog("second");
                string folder = Path.Combine(tmp.Path, "R", DateTime.Now.ToString("yyyyMMdd"));
                Assert.Equal(2, Directory.GetFiles(folder).Length);
                string text = File.ReadAllText(Path.Combine(folder, "r.log"));
                Assert.Contains("second", text);
                Assert.DoesNotContain("first", text);
            }
        }
    }
}
