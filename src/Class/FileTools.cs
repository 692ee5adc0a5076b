/*
 * Reports a file's length in bytes and turns a byte count into a two-decimal string with a B, K, M
 * or G suffix, using 1024 as the step between units.
 */
using System;
using System.IO;

namespace SoltaRa.Class
{
    class FileTools
    {
        /// <summary>
        /// 获取单个文件大小
        /// </summary>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        public static long GetFileSize(String fullPath)
        {
            // A path that does not exist yields 0 rather than an exception, so a missing file
            // reads the same as an empty one.
            long size = 0;
            if (true == File.Exists(fullPath))
            {
                FileInfo fileInfo = new FileInfo(fullPath);
                size = fileInfo.Length;
            }
            return size;
        }

        public static string FileSizeFormat(long size)
        {
            string fileSize = "";
            double doubleSize = 1024;

            if (size < 1024)
            {
                fileSize = size.ToString("F2") + " B";
            }
            else if (size >= 1024 && size < 1048576)
            {
                // Each branch divides by 1024 once more. For example, 1536 falls here and gives
                // 1536 / 1024 = "1.50 K".
                fileSize = (size / doubleSize).ToString("F2") + " K";
            }
            else if (size >= 1048576 && size < 1073741824)
            {
                fileSize = (size / doubleSize / doubleSize).ToString("F2") + " M";
            }
            else if (size >= 1073741824)
            {
                fileSize = (size / doubleSize / doubleSize / doubleSize).ToString("F2") + " G";
            }
            return fileSize;
        }
    }
}
