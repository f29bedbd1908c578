/*
 * These tests check the Lang lookups by running the example program and the ResxDemo editor on a
 * private copy of en.resx. RunExample starts LangExample.exe under mono and returns its output
 * lines, and each line holds the key lookup and the Chinese-text lookup split by a tab. LoadCopy
 * points the static ResxDemo.AppPath at a fresh temp folder, so that edits never reach the shared
 * en.resx. Reopening the file with a new ResxDemo then shows what savedatatofile wrote.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace ResxEdit.Tests
{
    public class LangTests
    {
        static readonly string OutputDir = AppDomain.CurrentDomain.BaseDirectory;

        // Runs the example as its own program, so that config.txt is read beside it; one line a word.
        static string[] RunExample(params string[] args)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(OutputDir, "LangExample.exe") + "\" " + string.Join(" ", args));
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.StandardOutputEncoding = System.Text.Encoding.UTF8;
            // Chinese output only survives the round trip because the child runs under a UTF-8
            // locale and the pipe is read as UTF-8.
            psi.EnvironmentVariables["LANG"] = "C.UTF-8";
            using (Process p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
                // RemoveEmptyEntries drops the empty piece after the final newline, so the array
                // holds exactly one line per word.
                return output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        [Theory]
        [InlineData("1", "打开")]
        [InlineData("2", "Ouvrir")]
        [InlineData("0", "Open")]
        [InlineData("7", "Open")]
        public void KeyLookupFollowsTheFlagSetBeforeInit(string flag, string expected)
        {
            // Flag 7 has no language of its own, so it gives "Open", the same as flag 0, and an
            // unknown key gives the not-found text in the first column.
            string[] lines = RunExample(flag, "Open", "unknown");
            Assert.Equal(expected, lines[0].Split('\t')[0]);
            Assert.Equal("not find strKey=unknown", lines[1].Split('\t')[0]);
        }

        [Theory]
        [InlineData("0", "Save")]
        [InlineData("2", "Enregistrer")]
        public void ChineseTextTurnsIntoTheActiveLanguage(string flag, string expected)
        {
            // The second column turns Chinese into the active language, so with flag 2 "保存"
            // becomes "Enregistrer".
            string[] lines = RunExample(flag, "保存", "nothing");
            Assert.Equal(expected, lines[0].Split('\t')[1]);
            Assert.Equal("not find content", lines[1].Split('\t')[1]);
        }

        // A ResxDemo over a copy of en.resx in a folder of its own.
        static ResxDemo LoadCopy()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(OutputDir, "en.resx"), Path.Combine(dir, "en.resx"));
            // AppPath must be set before the constructor runs, because the file is read from
            // there, and the later ResxDemo in the same test reads from that folder too.
            ResxDemo.AppPath = dir;
            return new ResxDemo("en.resx");
        }

        static Language Entry(string key, string value, string comment)
        {
            Language lg = new Language();
            lg.strKey = key;
            lg.strValue = value;
            lg.strComment = comment;
            return lg;
        }

        [Fact]
        public void EditedEntriesAreSavedWithTheirComments()
        {
            ResxDemo resx = LoadCopy();
            resx.AddResx(Entry("Help", "Help", "Help menu"));
            resx.AddResx(Entry("Open", "Open file", "File menu: open a file"));
            // AddResx with an existing key replaces that entry rather than adding a second one.
            Assert.Single(resx.resxlist.Cast<Language>(), lg => lg.strKey == "Open");
            Assert.True(resx.savedatatofile());

            ResxDemo back = new ResxDemo("en.resx");
            Assert.Equal("Help", back.ReadResx("Help").strValue);
            Assert.Equal("Help menu", back.ReadResx("Help").strComment);
            Assert.Equal("Open file", back.ReadResx("Open").strValue);
            Assert.Equal("Save", back.ReadResx("Save").strValue);
            Assert.Equal("Exit", back.ReadResx("Exit").strValue);
        }

        [Fact]
        public void SaveAnswersFalseOnAnEmptyKeyAndKeepsTheOtherEntries()
        {
            ResxDemo resx = LoadCopy();
            resx.AddResx(Entry("", "nameless", "no key"));
            Assert.False(resx.savedatatofile());

            ResxDemo back = new ResxDemo("en.resx");
            // After the failed save, the file still holds only the three entries the copy started
            // with.
            Assert.Equal(3, back.resxlist.Count);
            Assert.Equal("Open", back.ReadResx("Open").strValue);
        }
    }
}
