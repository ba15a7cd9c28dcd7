using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IxvoRa;
using IxvoRa.Class;
using UnityEngine;

namespace ZalteRia
{
    public class LocalClient : Singleton<LocalClient>
    {
        private const string FILE_PROTOCAL_PRIFIX = "file:///";

        public LocalRequest<T> CreateRequest<T>(string path) where T : class
        {
            Logger.LogInfo($"[CreateRequest]:CreateRequest, Create request to get local resource, path = {path}");

            return new LocalRequest<T>(AppendFilePrefix(path));
        }

        public bool IsFileEixsts(string path)
        {
            return File.Exists(GetFormattedPath(path));
        }

        /// <summary>
        /// 获取文件列表
        /// </summary>
        public List<string> GetFileList(string directoryPath, string searchPattern, SearchOption searchOption)
        {
            Logger.LogInfo($"[GetFileList]:Get file list with directoryPath = '{directoryPath}', searchPattern = '{searchPattern}', searchOption = '{searchOption}'.");

            // A null search pattern becomes "*", so the overloads without one list every file;
            // Directory.GetFiles throws DirectoryNotFoundException for a missing directory.
            return Directory.GetFiles(GetFormattedPath(directoryPath), searchPattern ?? "*", searchOption).ToList<string>();
        }
        public List<string> GetFileList(string directoryPath)
        {
            return GetFileList(directoryPath, null, SearchOption.TopDirectoryOnly);
        }
        public List<string> GetFileList(string directoryPath, SearchOption searchOption)
        {
            return GetFileList(directoryPath, null, searchOption);
        }
        public string GetFormattedPath(string path)
        {
            if (path.StartsWith(FILE_PROTOCAL_PRIFIX))
            {
                path = path.Substring(FILE_PROTOCAL_PRIFIX.Length);
            }
            return path;
        }

        public string AppendFilePrefix(string path)
        {
            if (!path.StartsWith(FILE_PROTOCAL_PRIFIX) && !path.StartsWith($"jar:{FILE_PROTOCAL_PRIFIX}"))
            {
                path = $"{FILE_PROTOCAL_PRIFIX}{path}";
            }
            return path;
        }
    }
}
