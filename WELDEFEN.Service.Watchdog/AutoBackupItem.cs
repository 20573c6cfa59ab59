/*
 * Keeps one folder's zip backups fresh and stores each backup setting as a single line of text.
 * GetSerializeString and FromString turn an item into comma-separated text and back. Backup writes
 * a new archive only when the item is enabled and its folder exists. It also skips the write when
 * the newest matching archive beside the folder is under DayCount whole days old.
 */
namespace WELDEFEN.Service.Watchdog
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms.Design;

    // ReSharper disable once InconsistentNaming
    public class AutoBackupItem
    {
        public override string ToString()
        {
            return $"[{this.DayCount} Days] {this.Location}";
        }

        /// <summary>
        /// Location is written last so FromString can leave any commas inside the path untouched.
        /// </summary>
        internal string GetSerializeString()
        {
            return $"{this.Enabled},{this.DayCount},{this.Location}";
        }

        /// <summary>
        /// Blank or whitespace-only input yields null. Splitting into at most three parts keeps
        /// commas in Location, while bad flag or count text makes bool.Parse or int.Parse throw.
        /// </summary>
        internal static AutoBackupItem FromString(string s)
        {
            if (s.Trim() == "")
            {
                return null;
            }

            string[] arg = s.Split(new char[] { ',' }, 3);
            return new AutoBackupItem()
            {
                Enabled = bool.Parse(arg[0]),
                DayCount = int.Parse(arg[1]),
                Location = arg[2]
            };
        }

        [Category("General"), Description("Backupup directory"), Editor(typeof(FolderNameEditor), typeof(UITypeEditor))]
        public string Location { get; set; } = "";

        [Category("General"), Description("Set to true to enable automatic clean up")]
        public bool Enabled { get; set; } = true;

        [Category("General"), Description("Number of days")]
        public int DayCount { get; set; } = 1;

        public void Backup()
        {
            if (!this.Enabled)
            {
                return;
            }

            if (!Directory.Exists(this.Location))
            {
                return;
            }

            // Backups are written beside the folder as Location_yyyyMMdd_HHmmss.zip, so they are
            // looked for there.
            List<FileInfo> filelist = Directory.GetFiles(Path.GetDirectoryName(Path.GetFullPath(this.Location)), Path.GetFileName(this.Location) + "_*.zip").Select(x => new FileInfo(x)).ToList();
            if (filelist.Count > 0)
            {
                // Sorting by creation time with y compared to x puts the newest archive at index
                // 0.
                filelist.Sort((x, y) => DateTime.Compare(y.CreationTime, x.CreationTime));
                // Skip if the latest backup is not out of date
                if ((DateTime.Now - filelist[0].CreationTime).Days < this.DayCount)
                {
                    return;
                }
            }

            // Reaching here means no archive matched or the newest is at least DayCount whole days
            // old. With DayCount 1, an archive 30 hours old gives Days 1, not below 1, so a new
            // one is made here.
            Utils.BackupFolder(this.Location, this.Location + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".zip");
        }
    }
}
