/*
 * Drives the host's Session end to end, as a user would. Each test writes kernel.log and
 * system.log into its own temporary folder and starts a session with a security status and a list
 * of permission names. It then sends text gestures and compares the rendered screen text. A screen
 * lists the notice, enabled controls, busy flag, checked logs, record limit and numbered entries,
 * and windows, errors and message boxes add lines after them. A download reads its destination
 * path from Console input, so tests replace Console.In before each download.
 */
using System;
using System.IO;
using Host;
using NationalInstruments.Security.Authentication.Client;
using Xunit;

// The program's runtime, page and device are one of each per process, as in the browser.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SYSlog.Tests
{
    /// <summary>
    /// The jobs, through App and MainPage as the host joins them, against the device's web
    /// service stand-in on a folder each test writes.
    /// </summary>
    public class HostTests : IDisposable
    {
        /// <summary>
        /// Screen line for a user allowed to view logs, with the four controls in the order the
        /// screen lists them.
        /// </summary>
        private const string AllEnabled = "enabled controls: FilterList RecordNumberView RefreshButton LogViewer\n";
        /// <summary>
        /// Shown whenever the logs may not be viewed, both at start without GetSyslog and after
        /// sign-out.
        /// </summary>
        private const string Notice = "notice: No one is logged in, or the user lacks the permission to view the system logs.\n";

        /// <summary>
        /// xUnit builds a new instance per test, so each test gets a fresh folder that Dispose
        /// removes.
        /// </summary>
        private readonly string _folder = Directory.CreateTempSubdirectory().FullName;
        /// <summary>
        /// Set by Start, or directly by a test that needs a different security status.
        /// </summary>
        private Session _session;

        public HostTests()
        {
            // The middle line's time does not parse, so it shows as 0001-01-01 00:00:00 and sorts
            // last among the entries.
            File.WriteAllText(Path.Combine(_folder, "kernel.log"),
                "2026-12-01T08:00:00\tkernel booted\nnot a time\tclock not set\n2026-12-01T08:03:00\teth0 up\n");
            // These times, 08:01 and 08:02, fall between kernel's 08:00 and 08:03, so the merged
            // list alternates between the two logs.
            File.WriteAllText(Path.Combine(_folder, "system.log"),
                "2026-12-01T08:01:00\tsyslogd started\n2026-12-01T08:02:00\tapp started\n");
        }

        public void Dispose()
        {
            // The session is released before the folder and any saved download files are deleted.
            _session.Dispose();
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Returns the first screen, which already shows whether the logs loaded for these
        /// permissions.
        /// </summary>
        private string Start(params string[] permissions)
        {
            _session = new Session(_folder, 0, NIAuthenticator.BackendSecurityStatus.SecurityEnabled, permissions);
            return _session.Screen();
        }

        /// <summary>
        /// Applies the gestures in order and returns only the screen after the last one.
        /// </summary>
        private string Do(params string[] gestures)
        {
            foreach (string gesture in gestures)
            {
                _session.Do(gesture);
            }
            return _session.Screen();
        }

        [Fact]
        public void StartLoadsTheLogsAndTheirNewestEntriesMergedNewestFirst()
        {
            // Only five entries exist although the limit is 10, so the list shows all of them,
            // newest first.
            Assert.Equal(
                "notice: hidden\n" + AllEnabled + "busy: no\n" +
                "logs:\n  [x] kernel\n  [x] system\nrecords: 10\nentries:\n" +
                "  1. 2026-12-01 08:03:00 | kernel | eth0 up\n" +
                "  2. 2026-12-01 08:02:00 | system | app started\n" +
                "  3. 2026-12-01 08:01:00 | system | syslogd started\n" +
                "  4. 2026-12-01 08:00:00 | kernel | kernel booted\n" +
                "  5. 0001-01-01 00:00:00 | kernel | clock not set\n",
                Start("GetSyslog"));
        }

        [Fact]
        public void WithoutGetSyslogTheNoticeShowsTheControlsAreDisabledAndNoLogLoads()
        {
            // GetSystemInfo alone does not grant access, so no logs are listed and no control is
            // enabled.
            Assert.Equal(Notice + "enabled controls: \nbusy: no\nlogs:\nrecords: 10\nentries:\n", Start("GetSystemInfo"));
        }

        [Fact]
        public void WithSecurityDisabledTheLogsAndEntriesLoadWithoutPermission()
        {
            // No permission names are passed, yet the logs load.
            _session = new Session(_folder, 0, NIAuthenticator.BackendSecurityStatus.SecurityDisabled);
            Assert.Contains("busy: no\nlogs:\n  [x] kernel\n  [x] system\nrecords: 10\nentries:\n  1. 2026-12-01 08:03:00", _session.Screen());
        }

        [Fact]
        public void SignOutClearsEverythingAndSigningInAgainReloads()
        {
            string started = Start("GetSyslog");
            Assert.Equal(Notice + "enabled controls: \nbusy: no\nlogs:\nrecords: 10\nentries:\n", Do("signout"));
            // Signing in again reproduces the first screen exactly, checks and entries included.
            Assert.Equal(started, Do("signin"));
        }

        [Fact]
        public void RefreshShowsTheChosenNumberOfNewestEntriesOfTheCheckedLogs()
        {
            Start("GetSyslog");
            // The two kernel lines shown are the last two lines of the file, not the two latest
            // times, because 08:00 is dropped while the unparsed line stays.
            string screen = Do("records 2", "uncheck system", "refresh");
            Assert.EndsWith("logs:\n  [x] kernel\n  [ ] system\nrecords: 2\nentries:\n" +
                "  1. 2026-12-01 08:03:00 | kernel | eth0 up\n" +
                "  2. 0001-01-01 00:00:00 | kernel | clock not set\n", screen);
            // With no log checked the refresh still ends, with nothing to show.
            Assert.EndsWith("busy: no\nlogs:\n  [ ] kernel\n  [ ] system\nrecords: 2\nentries:\n", Do("uncheck kernel", "refresh"));
        }

        [Theory]
        [InlineData("-1")]
        [InlineData("10001")]
        public void ANumberOutsideTheLimitsShowsTheLimitErrorAndEmptiesTheList(string records)
        {
            Start("GetSyslog");
            // Both values lie just outside 0..10000, and the list is left empty under the error
            // window.
            Assert.EndsWith("entries:\nerror window: Error | An error occurred. | The number of records must be between 0 and 10000.\n",
                Do("records " + records, "refresh"));
        }

        [Fact]
        public void OpeningAnEntryShowsItsWindowAndOkClosesIt()
        {
            Start("GetSyslog");
            // Concatenating a DateTime uses the current culture's format, so the expectation
            // follows whatever culture the test runs in. Entry 2 is system's 08:02 line.
            Assert.Contains("\nentry window: " + new DateTime(2026, 12, 1, 8, 2, 0) + " | system | app started\n", Do("open 2"));
            // After OK no window line of any kind remains.
            Assert.DoesNotContain("window", Do("ok"));
        }

        [Fact]
        public void DownloadWritesTheLogToTheChosenFileAndSaysSo()
        {
            Start("GetSyslog");
            string file = Path.Combine(_folder, "saved.txt");
            // The newline ends the path the download reads from Console input.
            Console.SetIn(new StringReader(file + "\n"));
            Assert.EndsWith("\nmessage box: The log system has been downloaded.\n", Do("download system"));
            Assert.Equal(File.ReadAllText(Path.Combine(_folder, "system.log")), File.ReadAllText(file));
            // A failed download shows its error, not the completed message.
            File.Delete(Path.Combine(_folder, "kernel.log"));
            Console.SetIn(new StringReader(file + "\n"));
            string screen = Do("download kernel");
            // The error names the /download request, the status code and the reason phrase.
            Assert.Contains("/download failed with HTTP status 404 (NotFound): No such log on the device | ", screen);
            Assert.DoesNotContain("message box", screen);
        }

        [Fact]
        public void AFailedRequestShowsTheHttpStatusAndReasonPhraseAndKeepsTheOtherLogsEntries()
        {
            Start("GetSyslog");
            // The file is removed after start, so only system's request fails on refresh.
            File.Delete(Path.Combine(_folder, "system.log"));
            string screen = Do("refresh");
            Assert.Contains("  1. 2026-12-01 08:03:00 | kernel | eth0 up\n", screen);
            // The request URL carries the record limit of 10 as its limit query.
            Assert.Contains("//syslogWebService/log/system.log?limit=10 failed with HTTP status 404 (NotFound): No such log on the device | ", screen);
        }

        [Fact]
        public void AnUnhandledExceptionIsReportedToThePageScript()
        {
            Start("GetSyslog");
            // The parent folder does not exist, so writing the download throws, and that exception
            // is unhandled.
            Console.SetIn(new StringReader(Path.Combine(_folder, "missing", "saved.txt") + "\n"));
            Assert.Contains("\nscript: throw new Error(\"Unhandled Error in Silverlight Application Could not find a part of the path", Do("download kernel"));
            // After the reported exception the session still serves a refresh.
            Assert.Contains("\n  [x] kernel\n", Do("refresh"));
        }
    }
}
