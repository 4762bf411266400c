/*
 * Picks a language's .resources file from a Languages folder beside the running assembly and
 * serves strings from it through one shared instance. The constructor loads the current UI
 * culture, SetLang reloads for another name, and Get reads through the instance and falls back to
 * the key itself.
 */
using System;
using System.IO;
using System.Resources;
using System.Threading;

namespace SYRERIX.Localization
{
    /// <summary>
    /// 示例：Localize.Get("KEY")
    /// </summary>
    public class Localize
    {
        /// <summary>
        /// Built once when the type is initialized, so the starting language is whatever the UI
        /// culture is at first use.
        /// </summary>
        public static readonly Localize Instance = new Localize();
        private ResourceManager? mResourceManager;

        private Localize()
        {
            string lang = Thread.CurrentThread.CurrentUICulture.Name;
            LoadResourceManager(lang);
        }

        private void LoadResourceManager(string lang)
        {
            // CodeBase is a URI, so LocalPath turns it into a file path.
            var codeBase = new Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase!);
            string directoryPath = Path.GetDirectoryName(codeBase.LocalPath)!;

            // 先查看是否有该语言
            if (File.Exists(directoryPath + "\\Languages\\" + lang + ".resources"))
            {
                mResourceManager = ResourceManager.CreateFileBasedResourceManager(lang, directoryPath + "\\Languages", null);
            }
            // 如果没有，将使用默认语言 zh-CN
            else if (File.Exists(directoryPath + "\\Languages\\zh-CN.resources"))
            {
                mResourceManager = ResourceManager.CreateFileBasedResourceManager("zh-CN", directoryPath + "\\Languages", null);
            }
            else // 开发模式用
            {
                // As a last resort, a fixed folder under HOMEPATH is checked; if that file is also
                // absent, the current manager is left unchanged.
                directoryPath = Path.Combine(Environment.GetEnvironmentVariable("HOMEPATH")!, "source/rep1os/Intelligent Teaching Assistant/SYRERIX.Localization");
                if (File.Exists(directoryPath + "\\Languages\\zh-CN.resources"))
                {
                    mResourceManager = ResourceManager.CreateFileBasedResourceManager("zh-CN", directoryPath + "\\Languages", null);
                }
            }
        }

        /// <summary>
        /// 切换语言
        /// </summary>
        public void SetLang(string lang)
        {
            LoadResourceManager(lang);
        }

        /// <summary>
        /// 根据 key 返回文本
        /// </summary>
        /// <param name="key">键名</param>
        /// <returns>当没有找到 key 时显示 key</returns>
        public static string Get(string key)
        {
            return Instance.GetValue(key);
        }

        private string GetValue(string key)
        {
            // A null manager or a missing entry both yield the key, so Get("TITLE") returns
            // "TITLE".
            return mResourceManager?.GetString(key) ?? key;
        }
    }
}
