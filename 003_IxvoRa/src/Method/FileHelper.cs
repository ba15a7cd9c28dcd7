/*
 * Static helpers for common file work: readable sizes, recursive size totals, file timestamps,
 * reading and writing text, and copy, move and delete. Reads and writes first check the path or
 * create the file. Read failures are logged and rethrown. Write failures are logged and swallowed,
 * so callers of WriteFile get no error signal.
 */
using System;
using System.IO;

namespace IxvoRa.Method
{
    public static class FileHelper
    {
        //文件大小格式化
        public static string ToFileSize(long size)
        {
            string msg = "";
            long result = size;
            // Each branch divides by 1024 once more than the last and keeps two decimals. For
            // example, 500 gives "500.00B", 1536 gives "1.50KB" and 5242880 gives "5.00MB".
            // Negative sizes fall into this first branch.
            if (result < 1024)
            {
                msg = result.ToString("F2") + "B";
            }
            else if (result >= 1024 && result < 1024 * 1024)
            {
                msg = (result / 1024.00).ToString("F2") + "KB";
            }
            else if (result >= 1024 * 1024 && result < 1024 * 1024 * 1024)
            {
                msg = (result / 1024.00 / 1024.00).ToString("F2") + "MB";
            }
            else if (result >= 1024 * 1024 * 1024)
            {
                msg = (result / 1024.00 / 1024.00 / 1024.00).ToString("F2") + "GB";
            }
            return msg;
        }
        public static long FileSize(string filePath)
        {
            // Any path that is not an existing file is treated as a directory. If it is not a
            // directory either, Directory.GetFileSystemEntries throws.
            long temp = 0;
            //检测指定路径是否为已存在的文件
            if (File.Exists(filePath) == false)
            {
                //判断给出的路径是否是一个文件夹
                //适用于获取其中文件的大小
                string[] fileList = Directory.GetFileSystemEntries(filePath);
                // Entries include subdirectories, so the recursion sums every file in the tree. An
                // empty directory totals 0.
                foreach (string file in fileList)
                {
                    temp += FileSize(file);
                }
            }
            else
            {
                //获取给出路径下的文件信息
                //可直接获得路径下的文件大小
                FileInfo Info = new FileInfo(filePath);
                return Info.Length;
            }
            return temp;
        }
        /// <summary>
        /// 查询文件创建时间、修改时间、最后操作时间
        /// </summary>
        /// <param name="path">文件完整路径</param>
        /// <param name="fileInfoType">FileInfoType.CreationTime 创建时间；FileInfoType.LastWriteTime：修改时间；FileInfoType.LastAccessTime：最后访问时间</param>
        /// <returns></returns>
        public static DateTime GetFileTime(string path, FileTimeType fileInfoType = FileTimeType.CreationTime)
        {
            // A missing or empty path raises a plain Exception, not FileNotFoundException.
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                throw new Exception("目标路径不存在");
            }
            FileInfo file = new FileInfo(path);
            return GetFileTime(file, fileInfoType);
        }

        private static DateTime GetFileTime(FileInfo file, FileTimeType fileInfoType)
        {
            switch (fileInfoType)
            {
                case FileTimeType.CreationTime: return file.CreationTime;
                case FileTimeType.LastWriteTime: return file.LastWriteTime;
                case FileTimeType.LastAccessTime: return file.LastAccessTime;
                // Any enum value not listed falls back to the creation time.
                default:
                    return file.CreationTime;
            }
        }

        /// <summary>
        /// 文件读取
        /// </summary>
        /// <param name="path">要读取文件的完整路径</param>
        /// <returns></returns>
        public static string ReadFile(string path)
        {
            try
            {
                if (string.IsNullOrEmpty(path) || !File.Exists(path))
                {
                    throw new Exception("目标路径不存在");
                }
                // FileShare.ReadWrite lets the read succeed while another handle has the file open
                // for writing. Text is decoded with Encoding.Default unless the StreamReader finds
                // a byte-order mark.
                FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                StreamReader sr = new StreamReader(fs, System.Text.Encoding.Default);
                string sRet = sr.ReadToEnd();
                // Closing the reader also closes the underlying FileStream.
                sr.Close();
                sr.Dispose();
                return sRet;
            }
            catch (Exception e)
            {
                // Every failure, including the missing-path exception above, is logged and then
                // rethrown to the caller.
                Logger.LogError(e.ToString());
                throw;
            }
        }

        /// <summary>
        /// 读取文件，并设置文件的编码格式
        /// </summary>
        /// <param name="path">要读取文件的完整路径</param>
        /// <param name="encoding">编码格式</param>
        /// <returns></returns>
        public static string ReadFile(string path, System.Text.Encoding encoding)
        {
            try
            {
                if (string.IsNullOrEmpty(path) || !File.Exists(path))
                {
                    throw new Exception("目标路径不存在");
                }
                FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // Follows the same steps as the other overload but decodes with the caller's
                // encoding.
                StreamReader sr = new StreamReader(fs, encoding);
                string sRet = sr.ReadToEnd();
                sr.Close();
                sr.Dispose();
                return sRet;
            }
            catch (Exception e)
            {
                Logger.LogError(e.ToString());
                throw;
            }
        }

        /// <summary>
        /// 文件拷贝
        /// </summary>
        /// <param name="oldFile">旧文件，包括文件路径和文件名</param>
        /// <param name="newFile">新文件，包括文件路径和文件名</param>
        /// <param name="isCover">是否覆盖文件</param>
        public static void FileCoppy(string oldFile, string newFile, bool isCover = true)
        {
            // An existing target is overwritten unless isCover is false, in which case File.Copy
            // throws.
            File.Copy(oldFile, newFile, isCover);
        }

        /// <summary>
        /// 文件删除
        /// </summary>
        /// <param name="path">文件的完整路径</param>
        public static void FileDel(string path)
        {
            // File.Delete does not throw when the file is absent, but it does throw when the
            // directory is missing.
            File.Delete(path);
        }

        /// <summary>
        /// 文件移动
        /// </summary>
        /// <param name="oldFile">原始文件，包括文件路径和文件名</param>
        /// <param name="newFile">新文件，包括文件路径和文件名</param>
        public static void FileMove(string oldFile, string newFile)
        {
            // File.Move throws if newFile already exists.
            File.Move(oldFile, newFile);
        }

        /// <summary>
        /// 写入文件内容
        /// </summary>
        /// <param name="path">写入的文件名，带文件后缀名和从盘符至文件的沿途路径</param>
        /// <param name="content">写入的内容，为字符串类型</param>
        /// <param name="IsAppend">是否为追加，如果为false，则按照现有文本内容覆盖，否则追加到原有文本的结尾</param>
        public static void WriteFile(string path, string content, bool IsAppend = false)
        {
            try
            {
                object objlock = new object();
                // A missing file is created and its handle closed first, so the writer always
                // opens an existing file. An empty path makes File.Create throw, which lands in
                // the catch below.
                if (string.IsNullOrEmpty(path) || !File.Exists(path))
                {
                    FileStream fs1 = File.Create(path);
                    fs1.Close();
                }
                lock (objlock)
                {
                    // IsAppend false truncates the file and true adds to the end. WriteLine puts a
                    // line break after the content, so repeated appends give one entry per line.
                    using (StreamWriter sw = new StreamWriter(path, IsAppend, System.Text.Encoding.Default))
                    {
                        sw.WriteLine(content);
                        sw.Close();
                        sw.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                // Only the message is logged, and the exception is not rethrown.
                Logger.LogError(string.Format("写入文件{0}异常:{1}", path, e.Message));

            }
        }

        /// <summary>
        /// 写入文件内容
        /// </summary>
        /// <param name="path">文件的完整路径</param>
        /// <param name="content">文件内容</param>
        /// <param name="encoding">编码格式</param>
        /// <param name="IsAppend">是否追加内容</param>
        public static void WriteFile(string path, string content, System.Text.Encoding encoding, bool IsAppend = false)
        {
            try
            {
                object objlock = new object();
                if (string.IsNullOrEmpty(path) || !File.Exists(path))
                {
                    FileStream fs1 = File.Create(path);
                    fs1.Close();
                }
                lock (objlock)
                {
                    // Writes the same way as the overload above but encodes with the caller's
                    // encoding.
                    using (StreamWriter sw = new StreamWriter(path, IsAppend, encoding))
                    {
                        sw.WriteLine(content);
                        sw.Close();
                        sw.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogError(string.Format("写入文件{0}异常:{1}", path, e.Message));
            }
        }
    }
}
