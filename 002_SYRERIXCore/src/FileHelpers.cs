/*
 * Builds the app's data paths under the roaming AppData folder and creates the folders. It writes
 * the default video background image only if that file is absent. InitalizeAppDataFolder must run
 * before NewLocalFileName, which builds on AppData.Download. Download names come from an MD5 hash
 * of the URL, so the same URL always maps to the same file name.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Windows;
using System.Text;
using System.Security.Cryptography;

namespace SYRERIX.Core
{
    public class AppFolder
    {
        public string Root { get; set; }
        public string Download { get; set; }
        public string Log { get; set; }
        public string VideoBackground { get; set; }
    }

    public class FileHelpers
    {
        /// <summary>
        /// Shared static paths filled by InitalizeAppDataFolder. They are null until it runs.
        /// </summary>
        public static AppFolder AppData = new AppFolder();

        public static bool InitalizeAppDataFolder()
        {
            const string appName = "SYRERIX";
            // The current user's roaming AppData folder, e.g. ...\AppData\Roaming\SYRERIX. If the
            // variable is unset, Path.Combine throws before the try block.
            var appDataFolder = Environment.GetEnvironmentVariable("AppData");

            AppData.Root = Path.Combine(appDataFolder, appName);
            AppData.Download = Path.Combine(AppData.Root, "Download");
            AppData.Log = Path.Combine(AppData.Root, "app.log");
            var assetsFolder = Path.Combine(AppData.Root, "Assets");
            AppData.VideoBackground = Path.Combine(assetsFolder, "video.png");
            // Any failure while creating the folders or saving the image is swallowed and reported
            // as false.
            try
            {
                Directory.CreateDirectory(AppData.Root);
                Directory.CreateDirectory(AppData.Download);
                Directory.CreateDirectory(assetsFolder);
                // An existing image is kept, so the embedded default is written only when the file
                // is missing.
                if (!File.Exists(AppData.VideoBackground)) {
                    Icons.Get("videobg", "png").Save(AppData.VideoBackground);
                }
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        public static string NewLocalFileName(string url, string suffix)
        {
            string md5 = Hash(url);
            // For example, suffix "mp3" gives a path in the Download folder named by 32 hex
            // characters plus ".mp3".
            return Path.Combine(AppData.Download, md5 + "." + suffix);
        }

        /// <summary>
        /// 文件名(用于生成目标文件名)
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        private static string Hash(string source)
        {
            // A null source makes GetBytes throw.
            byte[] sourceBytes = Encoding.UTF8.GetBytes(source);
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] result = md5.ComputeHash(sourceBytes);

            // The 16 hash bytes become 32 uppercase hex characters once the dashes are removed.
            return BitConverter.ToString(result).Replace("-", string.Empty);
        }
    }
}
