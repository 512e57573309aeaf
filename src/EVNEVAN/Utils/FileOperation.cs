/*
 * Reads and writes whole files as byte arrays, and creates the target directory before a save.
 * Paths are built by joining the directory and the file name with the platform's directory separator.
 */
using System;
using System.IO;
using UnityEngine;

namespace EVNEVAN.Utils
{
    public class FileOperation
    {

        public FileOperation()
        {
        }

        /// <summary>
        /// 저장 파일 불러오기.
        /// </summary>
        public static byte[] read(string path)
        {
            byte[] fileBytes = null;
            // A missing file gives null, not an empty array.
            if (!File.Exists(path))
                return null;

            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                fileBytes = new byte[stream.Length];
                // Reads the whole length in a single Read call.
                stream.Read(fileBytes, 0, (int)stream.Length);
                stream.Close();
            }
            return fileBytes;
        }

        /// <summary>
        /// 데이터 파일로 저장하기.
        /// </summary>
        public static string save(byte[] fileBytes, string directory, string fileName)
        {
            String path = GetUserDirectoryPath(directory, fileName);
            // FileMode.Create replaces any existing file with that name.
            using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                stream.Write(fileBytes, 0, fileBytes.Length);
                stream.Close();
            }
            return path;
        }

        public static String GetUserDirectoryPath(String directory, string fileName )
        {
            string fullpath = String.Empty;
            // Creates the directory, along with any missing parents, when it is absent; the file
            // itself is not touched here.
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            fullpath = directory + Path.DirectorySeparatorChar + fileName;
            return fullpath;
        }

    }
}
