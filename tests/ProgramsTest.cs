/*
 * Runs sample programs as child processes under Mono and checks their exit codes, standard output
 * and standard error. Run builds each executable's path from the test output folder, passes the
 * arguments and returns the exit code, the non-empty output lines and the whole error text. Each
 * test then compares these against exact text or patterns.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    // Each test starts a built program under Mono, as a user does, and reads what it prints.
    public class ProgramsTest
    {
        // The tests run from tests/bin/<Configuration>/net10.0/, beside the programs built with the same configuration.
        static readonly DirectoryInfo Output = new DirectoryInfo(AppContext.BaseDirectory);
        /// <summary>
        /// Four Parent steps climb through net10.0, the configuration, bin and tests, so
        /// repo/tests/bin/Debug/net10.0/ gives repo.
        /// </summary>
        static readonly string Root = Output.Parent.Parent.Parent.Parent.FullName;

        static (int ExitCode, string[] Lines, string Errors) Run(string project, params string[] args)
        {
            // Output.Parent.Name is the configuration folder, so tests built as Debug run Debug
            // programs; the exe takes the last segment of project, so ".../Trouble" gives
            // Trouble.exe.
            string exe = Path.Combine(Root, project, "bin", Output.Parent.Name, "net48", Path.GetFileName(project) + ".exe");
            ProcessStartInfo start = new ProcessStartInfo("mono")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // ArgumentList passes each argument unsplit, so a folder path with spaces arrives as
            // one argument.
            start.ArgumentList.Add(exe);
            foreach (string arg in args)
                start.ArgumentList.Add(arg);
            start.Environment["LANG"] = "C.UTF-8";
            using (Process process = Process.Start(start))
            {
                // Reading standard error asynchronously while standard output is drained keeps a
                // full error pipe from blocking the child.
                var errors = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output.Split('\n', StringSplitOptions.RemoveEmptyEntries), errors.Result);
            }
        }

        [Fact]
        public void FundamentalsLoadsTheJpgFilesOfTheFolderTwice()
        {
            // The folder holds a text file too: it is passed over, not loaded as an image.
            var run = Run("001_Fundamentals/src/Fundamentals", Path.Combine(Root, "tests", "images"));

            Assert.Equal(0, run.ExitCode);
            Assert.Equal(2, run.Lines.Length);
            Assert.Matches(@"^İşlem süresi \d+$", run.Lines[0]);
            Assert.Matches(@"^İşlem süresi \(Paralel\) \d+$", run.Lines[1]);
        }

        [Fact]
        public void FundamentalsWithoutAFolderFailsOnTheOriginalPath()
        {
            var run = Run("001_Fundamentals/src/Fundamentals");

            Assert.NotEqual(0, run.ExitCode);
            Assert.Contains("DirectoryNotFoundException", run.Errors);
            // Without an argument the program falls back to this built-in folder, which shows up
            // in the exception text.
            Assert.Contains(@"D:\vs 2010\images\", run.Errors);
        }

        [Fact]
        public void TroublePrintsTheAltitudeOfTenRounds()
        {
            var run = Run("002_Trouble/src/Trouble");

            Assert.Equal(0, run.ExitCode);
            Assert.Equal(Enumerable.Repeat("500000", 10), run.Lines);
        }

        [Fact]
        public void BasicTaskCreationStartRunsSevenTasksToCompletion()
        {
            var run = Run("003_BasicTaskCreationStart/src/BasicTaskCreationStart/BasicTaskCreationStart");

            Assert.Equal(0, run.ExitCode);
            Assert.Equal(14, run.Lines.Length);
            Match[] matches = run.Lines.Take(7).Select(line => Regex.Match(line, @"^Managed TID : \d+ Number : (\d+)$")).ToArray();
            Assert.All(matches, match => Assert.True(match.Success));
            // The numbers are sorted before comparing because the seven tasks may print in any
            // order.
            Assert.Equal(new[] { 3, 4, 9, 12, 15, 18, 21 }, matches.Select(match => int.Parse(match.Groups[1].Value)).OrderBy(n => n));
            Assert.All(run.Lines.Skip(7), line => Assert.Equal("RanToCompletion", line));
        }
    }
}
