/*
 * These tests check the watchdog service's clean and backup items and its Check pass, each in a
 * unique temp folder that Dispose deletes with all it contains. MakeFile backdates a file's last
 * write by whole days. Names lists the folder's entries sorted, so expected arrays can be written
 * in a fixed order. The tests cover cleaning by age and by item count, by file or directory policy
 * and by creation time; a disabled item; zip backups paced by DayCount; round trips through the
 * items' strings; and Check going on after a startup program fails to start.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using WELDEFEN.Service.Watchdog;
using Xunit;

namespace WELDEFEN.Tests
{
    public class WatchdogTests : IDisposable
    {
        /// <summary>
        /// The GUID keeps each test's folder apart from any other run.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "wd_" + Guid.NewGuid().ToString("N"));

        public WatchdogTests() => Directory.CreateDirectory(_dir);
        public void Dispose() => Directory.Delete(_dir, true);

        string MakeFile(string name, int daysOld)
        {
            var path = Path.Combine(_dir, name);
            File.WriteAllText(path, name);
            // Cleaning and backup compare against times backdated this way.
            File.SetLastWriteTime(path, DateTime.Now.AddDays(-daysOld));
            return path;
        }

        string[] Names() => Directory.GetFileSystemEntries(_dir).Select(Path.GetFileName).OrderBy(x => x).ToArray();

        [Fact]
        public void CleanByDaysDeletesOnlyOlderFiles()
        {
            MakeFile("old", 10);
            MakeFile("new", 1);
            Directory.CreateDirectory(Path.Combine(_dir, "sub"));
            // With 5 days and the File policy, "old" (10 days) goes, "new" (1 day) stays, and
            // "sub" stays because directories are not in scope.
            new AutoCleanItem { Location = _dir, Count = 5, Unit = AutoCleanItem.CleanupUnit.Day, Policy = AutoCleanItem.CleanupPolicy.File, CompareMode = AutoCleanItem.CompareType.LastWriteTime }.Clean();
            Assert.Equal(new[] { "new", "sub" }, Names());
        }

        [Fact]
        public void CleanByItemsKeepsNewestDirectories()
        {
            for (int i = 0; i < 3; i++)
            {
                var d = Directory.CreateDirectory(Path.Combine(_dir, "d" + i));
                File.WriteAllText(Path.Combine(d.FullName, "f"), "");
                // d0 is written now, d1 one day ago and d2 two days ago.
                Directory.SetLastWriteTime(d.FullName, DateTime.Now.AddDays(-i));
            }
            MakeFile("file", 9);
            // Keeping 1 item under the Directory policy leaves only the newest, d0. The 9-day-old
            // file survives because files are not in scope.
            new AutoCleanItem { Location = _dir, Count = 1, Unit = AutoCleanItem.CleanupUnit.Item, Policy = AutoCleanItem.CleanupPolicy.Directory, CompareMode = AutoCleanItem.CompareType.LastWriteTime }.Clean();
            Assert.Equal(new[] { "d0", "file" }, Names());
        }

        [Fact]
        public void CleanAllByCreationTimeRemovesFilesAndDirectories()
        {
            // A file's creation time cannot be later than its last write on this platform, so an
            // old last write makes an old entry either way.
            MakeFile("old", 3);
            MakeFile("new", 0);
            var d = Directory.CreateDirectory(Path.Combine(_dir, "olddir"));
            Directory.SetLastWriteTime(d.FullName, DateTime.Now.AddDays(-3));
            // With 1 day and the All policy, both the 3-day-old file and the 3-day-old directory
            // go; only "new" is left.
            new AutoCleanItem { Location = _dir, Count = 1, Unit = AutoCleanItem.CleanupUnit.Day, Policy = AutoCleanItem.CleanupPolicy.All, CompareMode = AutoCleanItem.CompareType.CreationTime }.Clean();
            Assert.Equal(new[] { "new" }, Names());
        }

        [Fact]
        public void DisabledCleanItemDeletesNothing()
        {
            MakeFile("old", 10);
            // Count 0 in Item units would leave nothing if the item ran, so the surviving file
            // shows that Enabled = false stops it.
            new AutoCleanItem { Location = _dir, Enabled = false, Count = 0, Unit = AutoCleanItem.CleanupUnit.Item }.Clean();
            Assert.Equal(new[] { "old" }, Names());
        }

        [Fact]
        public void BackupWritesOneZipBesideTheFolderUntilDayCountPasses()
        {
            var folder = Path.Combine(_dir, "data");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "a.txt"), "a");
            var item = new AutoBackupItem { Location = folder, DayCount = 1 };
            item.Backup();
            // Waits just over a second so that a second archive would differ in time from the
            // first; only one zip exists afterwards, so DayCount 1 held back the second backup.
            Thread.Sleep(1100);
            item.Backup();
            var zips = Directory.GetFiles(_dir, "data_*.zip");
            Assert.Single(zips);
            // The archive is written next to the folder, not inside it, and holds just the
            // folder's contents.
            Assert.Empty(Directory.GetFiles(folder, "*.zip"));
            using (var zip = System.IO.Compression.ZipFile.OpenRead(zips[0]))
                Assert.Equal("a.txt", zip.Entries.Single().FullName);

            // Once the newest archive is older than DayCount a new one is written.
            File.SetLastWriteTime(zips[0], DateTime.Now.AddDays(-2));
            // Both times are backdated so the archive counts as older than DayCount whichever time
            // is compared.
            File.SetCreationTime(zips[0], DateTime.Now.AddDays(-2));
            item.Backup();
            Assert.Equal(2, Directory.GetFiles(_dir, "data_*.zip").Length);
        }

        [Fact]
        public void ItemsReadBackFromTheirStrings()
        {
            // A location with a comma checks that the string form carries separator-like
            // characters intact.
            var clean = new AutoCleanItem { Location = "/a,b", Count = 7, Unit = AutoCleanItem.CleanupUnit.Item, Policy = AutoCleanItem.CleanupPolicy.Directory, CompareMode = AutoCleanItem.CompareType.LastWriteTime, Enabled = false };
            var c = AutoCleanItem.FromString(clean.GetSerializeString());
            Assert.Equal(clean.GetSerializeString(), c.GetSerializeString());
            Assert.Equal("/a,b", c.Location);
            var b = AutoBackupItem.FromString(new AutoBackupItem { Location = "/x,y", DayCount = 3 }.GetSerializeString());
            Assert.Equal((true, 3, "/x,y"), (b.Enabled, b.DayCount, b.Location));
            // Whitespace-only or empty strings give null instead of an item.
            Assert.Null(AutoCleanItem.FromString("  "));
            Assert.Null(AutoBackupItem.FromString(""));
        }

        [Fact]
        public void CheckStartsTheMissingStartupProgramAndGoesOnAfterAFailure()
        {
            var marker = Path.Combine(_dir, "started");
            var script = Path.Combine(_dir, "station.sh");
            File.WriteAllText(script, $"#!/bin/sh\ntouch '{marker}'\n");
            // The script needs the execute bit so it can be started directly through /bin/sh.
            System.Diagnostics.Process.Start("chmod", $"+x '{script}'").WaitForExit();
            // A random name keeps any running process from matching, so Check tries to start the
            // program.
            Env.StartupAppName = "no-such-station-" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // A startup program that cannot start is only reported; the clean items still run.
            Env.StartupAppLocation = Path.Combine(_dir, "missing");
            MakeFile("old", 10);
            // The first Check fails to start the program at the missing location, yet the clean
            // item still removes "old".
            Program.Check(new List<AutoCleanItem> { new AutoCleanItem { Location = _dir, Count = 5, Policy = AutoCleanItem.CleanupPolicy.File } }, new List<AutoBackupItem>());
            Assert.DoesNotContain("old", Names());
            Env.StartupAppLocation = script;
            Program.Check(new List<AutoCleanItem>(), new List<AutoBackupItem>());
            // The program starts on its own, so the test polls up to about 5 s for its marker
            // file.
            for (int i = 0; i < 50 && !File.Exists(marker); i++) Thread.Sleep(100);
            Assert.True(File.Exists(marker));
        }
    }
}
