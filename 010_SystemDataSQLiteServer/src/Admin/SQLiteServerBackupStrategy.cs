using System.Collections.Generic;
using System.Text;
using System.Data.SQLiteServer.IO.DataBlocks;

namespace System.Data.SQLiteServer.Admin
{
    /// <summary>
    /// Contains backup strategy settings for a SQLiteServer backup source.
    /// </summary>
    public class SQLiteServerBackupStrategy
    {
        private string _path = string.Empty;
        private string _filter = string.Empty;
        private List<Interval> _intervals = new List<Interval>();

        /// <summary>
        /// Missing values fall back to empty strings and zero interval fields rather than failing.
        /// </summary>
        internal static SQLiteServerBackupStrategy ReadFrom(DataBlock dataBlock)
        {
            SQLiteServerBackupStrategy backupStrategy = new SQLiteServerBackupStrategy();
            backupStrategy._path = dataBlock.GetString("path", string.Empty);
            backupStrategy._filter = dataBlock.GetString("filter", string.Empty);

            // Every "interval" child is read in order, so several intervals round-trip as repeated
            // sibling containers.
            foreach (var intervalBlock in dataBlock.GetBlockList("interval"))
            {
                Interval interval;
                interval.length = intervalBlock.GetInt32("length", 0);
                interval.limit = intervalBlock.GetInt32("limit", 0);
                backupStrategy._intervals.Add(interval);
            }

            return backupStrategy;
        }

        /// <summary>
        /// Appends to the given container without clearing it, so writing twice into the same block
        /// duplicates entries.
        /// </summary>
        internal void WriteTo(ContainerDataBlock dataBlock)
        {
            dataBlock.ChildBlocks.Add(new StringDataBlock("path", _path));
            dataBlock.ChildBlocks.Add(new StringDataBlock("filter", _filter));

            foreach (var interval in _intervals)
            {
                ContainerDataBlock containerBlock = new ContainerDataBlock("interval");
                // The container is attached before it is filled; because it is held by reference,
                // the order does not change the output.
                dataBlock.ChildBlocks.Add(containerBlock);

                containerBlock.ChildBlocks.Add(new Int32DataBlock("length", interval.length));
                containerBlock.ChildBlocks.Add(new Int32DataBlock("limit", interval.limit));
            }
        }

        /// <summary>
        /// The path where backup directories should be created.
        /// </summary>
        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        /// <summary>
        /// A filter to control which files will be included in a backup. Wildcards may be used. Separate multiple filters with \|. Only one filter will be applied to each backup.
        /// </summary>
        public string Filter
        {
            get { return _filter; }
            set { _filter = value; }
        }

        /// <summary>
        /// A list of backup intervals, used to control how often complete or partial backups should be created.
        /// </summary>
        public List<Interval> Intervals
        {
            // There is no setter; callers change the returned list in place.
            get { return _intervals; }
        }

        /// <summary>
        /// Represents a single backup interval.
        /// </summary>
        public struct Interval
        {
            /// <summary>The length of the period in hours.</summary>
            public int length;

            /// <summary>The maximum number of backups allowed within the period. For example, an \"interval\" of 24 and a \"limit\" of 2 would mean that backups should occur, as frequently as possible, such that that no more than 2 backups occur within any 24 hour period.</summary>
            public int limit;
        }
    }
}
