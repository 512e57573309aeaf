/*
 * Static logger: while isDebug is true, it writes each message to the Unity console and also
 * appends it to a text file in a log folder beside the data folder. File names combine the date
 * and hour with the lastFilename suffix, so each suffix gets one file per hour. Lines are marked
 * (L) or (E), so logs and errors can share a file.
 */
using EVNEVAN.Utils;
using System;
using System.Text;
using UnityEngine;

namespace EVNEVAN.Logger
{
    /// <summary>
    /// 디버깅용 클래스
    /// </summary>

    public static class DEBUG
    {
        public static string SCREENSHOT_DIRECTORY = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "/";
        public static bool isDebug = true;
        /// <summary>
        /// Builds a path inside SCREENSHOT_DIRECTORY plus foldername, named by a millisecond
        /// timestamp with a .png extension, creates that folder if needed, and returns the path.
        /// </summary>
        public static string captureScreenShot( string foldername )
        {
            string path = FileOperation.GetUserDirectoryPath(
                  SCREENSHOT_DIRECTORY + foldername,
                  DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".png");
            return path;
        }

        public static void Log(string lastFilename, object obj)
        {
            if (!isDebug)
                return;
            // Seconds since startup, unaffected by time scale, written in brackets ahead of the
            // message in both outputs.
            float time = Time.realtimeSinceStartup;
            UnityEngine.Debug.Log("("+time+")"+obj);
            string path = FileOperation.GetUserDirectoryPath(
                Application.dataPath + "/../log",
                DateTime.Now.ToString("yyyy-MM-dd_HH") + "_Log" + lastFilename + ".txt");
            System.IO.File.AppendAllText(path, DateTime.Now.ToString("(" + time + ")yyyy-MM-dd HH:mm:ss fff") +" (L)  "+ obj + new StringBuilder().AppendLine() +"");
        }

        public static void LogError(string lastFilename, object obj, bool isScreenShot = false)
        {
            if (!isDebug)
                return;

            if (isScreenShot)
                captureScreenShot("LogError");
            float time = Time.realtimeSinceStartup;
            UnityEngine.Debug.LogError("(" + time + ")" + obj);
            string path = FileOperation.GetUserDirectoryPath(
                Application.dataPath + "/../log",
                DateTime.Now.ToString("yyyy-MM-dd_HH") + "_Log" + lastFilename + ".txt");
            System.IO.File.AppendAllText(path, DateTime.Now.ToString("(" + time + ")yyyy-MM-dd HH:mm:ss fff") + " (E)  " + obj + new StringBuilder().AppendLine() + "");
        }

    }
}
