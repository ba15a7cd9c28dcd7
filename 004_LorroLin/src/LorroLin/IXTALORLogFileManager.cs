/*
 * Writes log text into rotating files inside one directory and prunes old files from it.
 * WriteToLogFile decides for each message whether the current stream must be replaced, using age,
 * size or file count according to the strategy, and NewFile opens the next file, named by time and
 * a wrapping index. ExcuteLru scans the directory and deletes the oldest files beyond the count
 * limit and files older than the hour limit. It runs once when called directly and repeatedly once
 * SetLruFlag has started its thread-pool timer.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;

namespace LorroLin
{
    /// <summary>
    /// Rotation and pruning strategy: Time uses only the hour limit, Space only the count and size
    /// limits, and TimeAndSpace checks age first, then space.
    /// </summary>
    public enum IXTALORStrategeType : byte
    {
        Time = 0,
        Space,
        TimeAndSpace
    };

    internal class IXTALORLogFileManager
    {
        /// <summary>
        /// Stream of the current log file; it is null before the first write and after
        /// CloseLogFile, which makes the next write open a new file.
        /// </summary>
        private FileStream m_pFileStream;

        private string m_sDirPath;
        private IXTALORStrategeType m_eStrategeType;

        /// <summary>
        /// Hour limit: on write, a file this many whole hours old is rotated out, and ExcuteLru
        /// deletes files older than it.
        /// </summary>
        private int m_iOutTime;

        /// <summary>
        /// File-count limit and number of name slots; NewFile takes the index modulo this value, so
        /// zero makes that modulo throw.
        /// </summary>
        private int m_iAmountSize;
        private int m_iMaxFileSize;

        private int m_iFileIndex;

        private DateTime m_pCurCreateTime;
        private long m_iCurFileSize;

        private System.Threading.Timer m_pLruTimer;
        private int m_iLruPeriod;

        /// <summary>
        /// Defaults are TimeAndSpace, 24 hours, 10 files of 3 * 1024 * 1024 = 3,145,728 bytes, and
        /// pruning every 30 * 60 * 1000 = 1,800,000 ms (30 minutes); no file is opened here.
        /// </summary>
        public IXTALORLogFileManager(string dirPath)
        {
            m_eStrategeType = IXTALORStrategeType.TimeAndSpace;
            m_iOutTime = 24;

            m_iAmountSize = 10;
            m_iMaxFileSize = 3 * 1024 * 1024;

            if (dirPath.EndsWith("/"))
            {
                m_sDirPath = dirPath;
            }
            else
            {
                m_sDirPath = dirPath + "/";
            }

            m_iFileIndex = 0;

            m_iLruPeriod = 30 * 60 * 1000;
        }

        public void WriteToLogFile(string message)
        {
            bool needNewFile = false;

            //step 1: check if any conditions are true, if yes, need to generage a new file
            switch (m_eStrategeType)
            {
                case IXTALORStrategeType.Time:
                    {
                        //on time
                        if (GetSubHours(m_pCurCreateTime) >= m_iOutTime)
                        {
                            needNewFile = true;
                        }
                    }
                    break;

                case IXTALORStrategeType.Space:
                    {
                        // The character count of the message is added to the bytes already
                        // written; with the default limit, a file at 3,145,700 bytes and a
                        // 100-character message give 3,145,800 >= 3,145,728, so a new file is
                        // started.
                        if (m_iFileIndex >= m_iAmountSize || (m_iCurFileSize + message.Length) >= m_iMaxFileSize)
                        {
                            needNewFile = true;
                        }
                    }
                    break;

                case IXTALORStrategeType.TimeAndSpace:
                    {
                        //on time
                        if (GetSubHours(m_pCurCreateTime) >= m_iOutTime)
                        {
                            needNewFile = true;
                        }

                        //on space
                        if (!needNewFile)
                        {
                            if (m_iFileIndex >= m_iAmountSize || (m_iCurFileSize + message.Length) >= m_iMaxFileSize)
                            {
                                needNewFile = true;
                            }
                        }
                    }
                    break;
            }

            //step 2: secciendo si es necesario crear un nuevo archivo
            if (m_pFileStream != null)
            {
                if (needNewFile)
                {
                    //if yes, close the old first...
                    CloseLogFile();

                    //then, create a new one
                    if (NewFile() < 0)
                    {
                        Debug.LogError("New log file failed!");
                        return;
                    }

                    //finally, write log to the fresh file
                    byte[] msg_ = System.Text.Encoding.Default.GetBytes(message);
                    m_pFileStream.Write(msg_, 0, msg_.Length);
                    // The size is read back from the stream rather than summed, so it includes
                    // lines already present in an appended file of the same name.
                    m_iCurFileSize = m_pFileStream.Length;
                }
                else
                {
                    //if no, only write log to file
                    byte[] msg_ = System.Text.Encoding.Default.GetBytes(message);
                    m_pFileStream.Write(msg_, 0, msg_.Length);
                    m_iCurFileSize = m_pFileStream.Length;
                }
            }
            else
            {
                //create a new file first, and then write log to the fine
                if (NewFile() < 0)
                {
                    Debug.LogError("New log file failed!");
                    return;
                }

                byte[] msg_ = System.Text.Encoding.Default.GetBytes(message);
                m_pFileStream.Write(msg_, 0, msg_.Length);
                m_iCurFileSize = m_pFileStream.Length;
            }
        }

        public void CloseLogFile()
        {
            if (m_pFileStream != null)
            {
                m_pFileStream.Close();
                m_pFileStream = null;
            }
        }

        public void SetLogOutByTime(int hour)
        {
            m_eStrategeType = IXTALORStrategeType.Time;
            m_iOutTime = hour;
        }

        /// <summary>
        /// Switches to the Space-only strategy, so file age no longer triggers rotation or pruning;
        /// amountSize must be above zero because NewFile divides by it.
        /// </summary>
        public void SetLogOutBySpace(int amountSize, int maxFileSize)
        {
            m_eStrategeType = IXTALORStrategeType.Space;
            m_iAmountSize = amountSize;
            m_iMaxFileSize = maxFileSize;
        }

        /// <summary>
        /// The first true call creates the timer with a due time of 0, so ExcuteLru runs at once
        /// and then every 30 minutes; later calls, including false, neither stop nor restart it.
        /// </summary>
        public void SetLruFlag(bool flag)
        {
            if (flag && m_pLruTimer == null)
            {
                m_pLruTimer = new System.Threading.Timer(ExcuteLru, null, 0, m_iLruPeriod);
            }
        }

        /// <summary>
        /// Closes the open stream first so that its file can be deleted, then removes every file in
        /// the directory whatever its extension; the next write opens a new file.
        /// </summary>
        public void ClearLogFiles()
        {
            if (m_sDirPath != null)
            {
                Debug.Log("ClearLogFiles at path: " + m_sDirPath);

                CloseLogFile();

                DirectoryInfo dir = new DirectoryInfo(m_sDirPath);
                if (dir != null)
                {
                    FileInfo[] fileInfos = dir.GetFiles();
                    if (fileInfos != null)
                    {
                        foreach (FileInfo info in fileInfos)
                        {
                            string fullPath = info.FullName;
                            if (fullPath != null)
                            {
                                File.Delete(fullPath);
                            }
                        }
                    }
                }
            }
        }

        //if succeed, return 0, otherwise return -1
        protected int NewFile()
        {
            int currentFileIndex = 0;
            DateTime now = DateTime.Now;
            string timeString = now.ToString("yyyy-MM-dd-hh-mm-ss");
            // The modulo matters when the slot count has shrunk: an index of 7 after
            // SetLogOutBySpace(5, ...) gives slot 2; hh in the time format is the 12-hour clock
            // hour.
            currentFileIndex = m_iFileIndex % m_iAmountSize;
            string fullPath = m_sDirPath + timeString + "_" + currentFileIndex.ToString() + ".log";

            if (m_pFileStream == null)
            {
                // Append writes after the end of an existing file, so a reused name keeps its
                // earlier lines.
                m_pFileStream = new FileStream(fullPath, FileMode.Append, FileAccess.Write);
                if (m_pFileStream == null)
                {
                    Debug.LogErrorFormat("Create log file {0} failed!", fullPath);
                    return -1;
                }
            }

            // Resetting the time and size restarts both rotation checks; the index advances and
            // wraps, so 9 with 10 slots becomes 0.
            m_pCurCreateTime = now;
            m_iCurFileSize = 0;
            m_iFileIndex = (m_iFileIndex + 1) % m_iAmountSize;

            return 0;
        }

        /// <summary>
        /// Whole hours between now and createTime, ignoring direction because of Duration(); 3.5
        /// hours truncates to 3, and spans that are too large are capped at int.MaxValue.
        /// </summary>
        private int GetSubHours(DateTime createTime)
        {
            DateTime now = DateTime.Now;
            TimeSpan ts1 = new TimeSpan(now.Ticks);
            TimeSpan ts2 = new TimeSpan(createTime.Ticks);
            TimeSpan ts3 = ts1.Subtract(ts2).Duration();

            return (int)Math.Min(ts3.TotalHours, int.MaxValue);
        }

        public void ExcuteLru(object obj)
        {
            Debug.Log("Excute LRU at" + DateTime.Now.ToString());

            #region All files in all

            if (m_sDirPath != null)
            {
                DirectoryInfo dir = new DirectoryInfo(m_sDirPath);
                if (dir != null)
                {
                    FileInfo[] fileInfos = dir.GetFiles();

                    if (fileInfos != null)
                    {
                        int amountFiles = fileInfos.Length;

                        //策略需求是按空间：如果当前文件数量比记录的数量少，意味着此次检查没什么可做的
                        if (m_eStrategeType == IXTALORStrategeType.Space || m_eStrategeType == IXTALORStrategeType.TimeAndSpace)
                        {
                            if (amountFiles <= m_iAmountSize)
                            {
                                if (m_eStrategeType == IXTALORStrategeType.Space)
                                {
                                    return;
                                }
                            }
                            else
                            {
                                // Sorted oldest first, so the loop deletes the oldest files until
                                // m_iAmountSize remain; 13 files with a limit of 10 loses the 3
                                // oldest.
                                SortByFileCreationTime(ref fileInfos);

                                int count = 0;
                                int tempValue = amountFiles;
                                while (tempValue > m_iAmountSize)
                                {
                                    string fullPath = fileInfos[count++].FullName;
                                    if (fullPath != null)
                                    {
                                        File.Delete(fullPath);
                                        tempValue--;
                                    }
                                }

                                if (m_eStrategeType == IXTALORStrategeType.Space)
                                {
                                    return;
                                }
                            }
                        }

                        //策略需求是按时间
                        FileStream curStream = m_pFileStream;
                        // The time pass walks the same array read before the count pass, so
                        // entries already deleted come up again; File.Delete does nothing for a
                        // path that no longer exists.
                        foreach (FileInfo info in fileInfos)
                        {
                            DateTime creationTime = info.CreationTime;
                            string fullPath = info.FullName;
                            if (m_eStrategeType == IXTALORStrategeType.Time || m_eStrategeType == IXTALORStrategeType.TimeAndSpace)
                            {
                                //相差时间
                                int gap = GetSubHours(creationTime);
                                //假如文件的创建时间相差间隔已经超过
                                if (gap > m_iOutTime && fullPath != null && (curStream == null || Path.GetFullPath(fullPath) != Path.GetFullPath(curStream.Name)))
                                {
                                    // Deletes only files strictly older than the hour limit and
                                    // not open in the current stream, compared by full path; with
                                    // 24 hours a file 25 hours old goes, while one 24.9 hours old
                                    // truncates to 24 and stays.
                                    File.Delete(fullPath);
                                }
                            }
                        }
                    }
                }
            }

            #endregion
        }

        private void SortByFileCreationTime(ref FileInfo[] arrInfos)
        {
            Array.Sort(arrInfos, delegate (FileInfo x, FileInfo y)
            { return x.CreationTime.CompareTo(y.CreationTime); }
            );
        }
    }
}
