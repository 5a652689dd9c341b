/*
 * Runs the built console program as a child process against temporary folders and checks what it
 * leaves on disk. Run starts it with dotnet in a chosen working directory, sends one empty line,
 * closes stdin, reads all output and waits up to 60 seconds. NewFolder gives each test its own
 * random temp folder, so url.txt input and 结果 output never collide between tests.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

namespace ConsoleApplication8.Tests
{
    public class ProgramTests
    {
        // Starts the built program with `dotnet` in the given folder and presses Enter.
        static (int ExitCode, string Output) Run(string folder)
        {
            var start = new ProcessStartInfo("dotnet")
            {
                WorkingDirectory = folder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8,
            };
            // The dll path comes from the test's own output folder, while WorkingDirectory decides
            // where the program looks for url.txt and writes 结果.
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "ConsoleApplication8.dll"));
            using var process = Process.Start(start);
            // This empty line answers the program's wait for Enter; closing stdin afterwards turns
            // any further read into end of stream instead of a hang.
            process.StandardInput.WriteLine();
            process.StandardInput.Close();
            // Reading all output before WaitForExit keeps a full stdout pipe from blocking the
            // child.
            string output = process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(60000), "the program did not exit");
            return (process.ExitCode, output);
        }

        static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void SortsEachLineByPageTypeAndAppendsOnEveryRun()
        {
            string folder = NewFolder();
            var expected = new (string File, string Line)[]
            {
                ("aspx.txt", "http://a.example/list.aspx?id=1"),
                ("asp.txt", "http://b.example/news.asp?id=2"),
                ("php.txt", "http://c.example/index.php?id=3"),
                ("jsp.txt", "http://d.example/view.jsp?id=4"),
                ("other.txt", "http://e.example/page.html"),
            };
            File.WriteAllLines(Path.Combine(folder, "url.txt"), Array.ConvertAll(expected, e => e.Line));

            // The second run over the same folder checks appending: each file must then hold its
            // line twice.
            for (int run = 1; run <= 2; run++)
            {
                Assert.Equal(0, Run(folder).ExitCode);
                foreach (var (file, line) in expected)
                {
                    // The expected text uses CRLF endings on every platform.
                    string once = line + "\r\n";
                    string want = run == 1 ? once : once + once;
                    Assert.Equal(want, File.ReadAllText(Path.Combine(folder, "结果", file)));
                }
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void MissingInputExitsWithoutResultsAndEmptyInputWritesNoFile()
        {
            string missing = NewFolder();
            var (exitCode, output) = Run(missing);
            Assert.Equal(0, exitCode);
            Assert.Contains("文件缺失", output);
            Assert.False(Directory.Exists(Path.Combine(missing, "结果")));

            string empty = NewFolder();
            File.WriteAllText(Path.Combine(empty, "url.txt"), "");
            Assert.Equal(0, Run(empty).ExitCode);
            // GetFileSystemEntries throws if 结果 is absent, so this also requires an empty url.txt
            // to create the folder.
            Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(empty, "结果")));
            Directory.Delete(missing, true);
            Directory.Delete(empty, true);
        }
    }
}
