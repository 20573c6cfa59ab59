/*
 * Deletes old entries from one folder according to a configurable retention rule and round-trips
 * that rule through one line of comma-separated text. Clean is the entry point: it returns early
 * when disabled or when the folder is missing, then lets Policy choose the file pass, the
 * directory pass or both. Each pass lists only the folder's top-level entries. Unit then picks the
 * rule: Item keeps the newest Count entries by the chosen timestamp, and Day keeps entries no more
 * than Count whole days old. Both passes follow the same logic, but directories are removed with
 * their contents.
 */
namespace WELDEFEN.Service.Watchdog
{
    using System;
    using System.Drawing.Design;
    using System.IO;
    using System.Linq;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms.Design;

    // ReSharper disable once InconsistentNaming
    public class AutoCleanItem
    {
        public override string ToString() => $"[{this.Count} {this.Unit}] {this.Location}";

        /// <summary>
        /// Field order must match the indexes read in FromString, and Location goes last so commas
        /// in a path survive. Enums are written by member name.
        /// </summary>
        internal string GetSerializeString()
        {
            return string.Format(
                "{0},{1},{2},{3},{4},{5}",
                this.Enabled,
                this.Count,
                this.Unit,
                this.Policy,
                this.CompareMode,
                this.Location);
        }

        /// <summary>
        /// Whitespace-only text yields null. Splitting into at most six parts keeps commas inside
        /// Location, and text with fewer fields or unparsable values throws.
        /// </summary>
        internal static AutoCleanItem FromString(string s)
        {
            if (s.Trim() == "")
            {
                return null;
            }

            string[] array = s.Split(new char[] { ',' }, 6);
            AutoCleanItem item = new AutoCleanItem();
            item.Enabled = bool.Parse(array[0]);
            item.Count = int.Parse(array[1]);
            // Enum.Parse accepts the member names that GetSerializeString writes, and numeric text
            // as well.
            item.Unit = (AutoCleanItem.CleanupUnit)Enum.Parse(typeof(AutoCleanItem.CleanupUnit), array[2]);
            item.Policy = (AutoCleanItem.CleanupPolicy)Enum.Parse(typeof(AutoCleanItem.CleanupPolicy), array[3]);
            item.CompareMode = (AutoCleanItem.CompareType)Enum.Parse(typeof(AutoCleanItem.CompareType), array[4]);
            item.Location = array[5];
            return item;
        }

        [Category("General"), Description("Cleanup directory"), Editor(typeof(FolderNameEditor), typeof(UITypeEditor))]
        public string Location { get; set; } = "";

        [Category("General"), Description("Set to true to enable automatic clean up")]
        public bool Enabled { get; set; } = true;

        [Category("Cleanup strategy"), Description("Cleanup time unit")]
        public AutoCleanItem.CleanupUnit Unit { get; set; } = AutoCleanItem.CleanupUnit.Day;

        [Category("Cleanup strategy"), Description("Cleanup policy")]
        public AutoCleanItem.CleanupPolicy Policy { get; set; } = AutoCleanItem.CleanupPolicy.All;

        [Category("Cleanup strategy"), Description("Comparision type ")]
        public AutoCleanItem.CompareType CompareMode { get; set; } = AutoCleanItem.CompareType.CreationTime;

        [Category("Cleanup strategy"), Description("Number of units")]
        public int Count { get; set; } = 90;

        public void Clean()
        {
            if (!this.Enabled)
            {
                return;
            }

            if (!Directory.Exists(this.Location))
            {
                return;
            }

            // All runs the file pass before the directory pass, and an undefined Policy value
            // deletes nothing.
            switch (this.Policy)
            {
                case AutoCleanItem.CleanupPolicy.File:
                    this.CleanupFile();
                    break;
                case AutoCleanItem.CleanupPolicy.Directory:
                    this.CleanupDir();
                    break;
                case AutoCleanItem.CleanupPolicy.All:
                    this.CleanupFile();
                    this.CleanupDir();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Directory.GetFiles without a pattern or search option lists only files directly in
        /// Location, so files in subfolders are handled only when CleanupDir removes their folder.
        /// </summary>
        private void CleanupFile()
        {
            List<FileInfo> filelist = Directory
                .GetFiles(this.Location)
                .Select(x => new FileInfo(x))
                .ToList();
            switch (this.Unit)
            {
                case CleanupUnit.Item:
                    {
                        // Each comparer puts y before x, so the newest entry comes first. Any
                        // other CompareMode value falls back to LastWriteTime.
                        switch (this.CompareMode)
                        {
                            case AutoCleanItem.CompareType.LastWriteTime:
                                filelist.Sort((x, y) => DateTime.Compare(y.LastWriteTime, x.LastWriteTime));
                                break;
                            case AutoCleanItem.CompareType.CreationTime:
                                filelist.Sort((x, y) => DateTime.Compare(y.CreationTime, x.CreationTime));
                                break;
                            default:
                                filelist.Sort((x, y) => DateTime.Compare(y.LastWriteTime, x.LastWriteTime));
                                break;
                        }

                        // Dropping the first Count entries keeps the newest ones and leaves the
                        // rest to delete. With 10 files and Count 3, seven are deleted; with 2
                        // files, Math.Min avoids an out-of-range removal and nothing is deleted.
                        filelist.RemoveRange(0, Math.Min(filelist.Count, this.Count));
                        filelist.ForEach(x => x.Delete());
                    }

                    break;
                case CleanupUnit.Day:
                    {
                        // Reading the clock once measures every entry against the same instant.
                        DateTime now = DateTime.Now;
                        foreach (var x in filelist)
                        {
                            // Age is counted in whole days, so with Count 90 a file 90 days and 23
                            // hours old has Days 90 and is kept, while one 91 days old is deleted.
                            if (this.CompareMode == AutoCleanItem.CompareType.LastWriteTime
                                && (now - x.LastWriteTime).Days <= this.Count)
                            {
                                continue;
                            }

                            if (this.CompareMode == AutoCleanItem.CompareType.CreationTime
                                && (now - x.CreationTime).Days <= this.Count)
                            {
                                continue;
                            }

                            // An entry reaches this line only when the check for the active
                            // CompareMode did not keep it, so a CompareMode outside the two
                            // defined values deletes every file.
                            x.Delete();
                        }
                    }

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Mirrors CleanupFile for the immediate subdirectories of Location, using the same sorting
        /// and day rules.
        /// </summary>
        private void CleanupDir()
        {
            List<DirectoryInfo> filelist = Directory
                .GetDirectories(this.Location)
                .Select(x => new DirectoryInfo(x))
                .ToList();
            switch (this.Unit)
            {
                case CleanupUnit.Item:
                    {
                        switch (this.CompareMode)
                        {
                            case AutoCleanItem.CompareType.LastWriteTime:
                                filelist.Sort((x, y) => DateTime.Compare(y.LastWriteTime, x.LastWriteTime));
                                break;
                            case AutoCleanItem.CompareType.CreationTime:
                                filelist.Sort((x, y) => DateTime.Compare(y.CreationTime, x.CreationTime));
                                break;
                            default:
                                filelist.Sort((x, y) => DateTime.Compare(y.LastWriteTime, x.LastWriteTime));
                                break;
                        }

                        filelist.RemoveRange(0, Math.Min(filelist.Count, this.Count));
                        // Delete(true) removes each directory together with all of its contents.
                        filelist.ForEach(x => x.Delete(true));
                    }

                    break;
                case CleanupUnit.Day:
                    {
                        DateTime now = DateTime.Now;
                        foreach (var x in filelist)
                        {
                            if (this.CompareMode == AutoCleanItem.CompareType.LastWriteTime
                                && (now - x.LastWriteTime).Days <= this.Count)
                            {
                                continue;
                            }

                            if (this.CompareMode == AutoCleanItem.CompareType.CreationTime
                                && (now - x.CreationTime).Days <= this.Count)
                            {
                                continue;
                            }

                            // As in the file pass, an undefined CompareMode keeps nothing, and
                            // each old directory is removed with everything inside it.
                            x.Delete(true);
                        }
                    }

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Selects which passes Clean runs; the names are what GetSerializeString writes and
        /// FromString parses back.
        /// </summary>
        public enum CleanupPolicy
        {
            File = 0,
            Directory = 1,
            All = 2,
        }

        /// <summary>
        /// Item counts entries to keep, while Day counts whole days of age to keep.
        /// </summary>
        public enum CleanupUnit
        {
            Item = 0,
            Day = 1,
        }

        public enum CompareType
        {
            LastWriteTime = 0,
            CreationTime = 1,
        }
    }
}
