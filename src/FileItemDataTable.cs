using System;
using System.Data;
using System.IO;

namespace Starksoft.FreeFTP
{
    /// <summary>
    /// The local grid's table: one row per subfolder and file of a folder.
    /// </summary>
    public class FileItemDataTable : DataTable
    {
        public FileItemDataTable(DirectoryInfo dir)
        {
            // LocalLoadGridView reads the columns by index, so their order is fixed.
            Columns.Add("Name", typeof(string));
            Columns.Add("FullName", typeof(string));
            Columns.Add("Attributes", typeof(string));
            Columns.Add("Modified", typeof(DateTime));
            Columns.Add("Size", typeof(long));
            Columns.Add("Type", typeof(string));
            Columns.Add("Extension", typeof(string));

            // A folder that cannot be read lists as empty.
            try
            {
                foreach (FileSystemInfo item in dir.GetFileSystemInfos())
                {
                    FileInfo file = item as FileInfo;
                    Rows.Add(item.Name, item.FullName, item.Attributes.ToString(), item.LastWriteTime,
                        file == null ? (object)DBNull.Value : file.Length,
                        file == null ? "Directory" : "File",
                        file == null ? String.Empty : file.Extension);
                }
            }
            catch (UnauthorizedAccessException)
            {
            }
            catch (IOException)
            {
            }
        }
    }
}
