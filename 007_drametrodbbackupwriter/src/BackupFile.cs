using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace drametro.db.backupwriter
{
    class BackupFile
    {
        public string FilePath;
        public long FileSize;
        public DateTime CreationTime;
        public List<TimeSpan> IntervalLengths;

        /// <summary>
        /// Reads repeatedly, 250 ms apart, until two consecutive reads match, so a file still being
        /// written is not copied half-done. It never returns while the contents keep changing.
        /// </summary>
        static byte[] ReliablyReadAllBytes(string path)
        {
            byte[] bytes = ReadAllBytes(path);
            byte[] previousBytes;
            do
            {
                previousBytes = bytes;
                System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(250));
                bytes = ReadAllBytes(path);
            }
            while (!bytes.SequenceEqual(previousBytes));
            return bytes;
        }

        static byte[] ReadAllBytes(string path)
        {
            // FileShare.ReadWrite lets the read succeed while another process still holds the file
            // open for writing.
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return new BinaryReader(stream).ReadBytes((int)stream.Length);
        }

        public bool CopyDataFrom(string sourceFile)
        {
            if (File.Exists(FilePath))
                return false;

            // CreateNew fails if the name already exists, so a concurrent run cannot overwrite
            // this backup; the open handle also blocks others from reading it while empty.
            using (FileStream destinationFileStream = new FileStream(FilePath, FileMode.CreateNew, FileAccess.Write, FileShare.None))
            {
                byte[] data = ReliablyReadAllBytes(sourceFile);
                // If another run has meanwhile produced a newer backup, this one is dropped so the
                // folder never gets an older copy stamped after a newer one.
                if (new BackupFileCollection(Path.GetDirectoryName(FilePath)).BackupFiles.Any(file => file.CreationTime > CreationTime))
                {
                    destinationFileStream.Close();
                    File.Delete(FilePath);
                    return false;
                }

                destinationFileStream.Write(data, 0, data.Length);
                destinationFileStream.Close();
                return true;
            }
        }
    }
}
