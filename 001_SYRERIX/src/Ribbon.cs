/*
 * Provides PowerPoint's custom ribbon. GetCustomUI returns ribbon XML read from a resource
 * embedded in the assembly. The public methods that take an IRibbonControl answer the ribbon's
 * callbacks: labels come from GetStringByTabId and icons from GetResourceBitmap. Clicks go to
 * HandleButtonClick, which passes the control id straight to SimpleApplication.Route. The same id
 * string therefore selects a localized label, an icon file and the controller registered under
 * that id in SimpleApplication.RegisterInstances. Renaming a control means changing all of these
 * together.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using SYRERIX.Core;
using SYRERIX.Localization;

namespace SYRERIX
{
    // EXTEND:
    // http://msdn.microsoft.com/en-us/library/bb755944.aspx

    [ComVisible(true)]
    public class Ribbon : Microsoft.Office.Core.IRibbonExtensibility
    {
        /// <summary>
        /// Set by Ribbon_Load to the IRibbonUI that Office passes in when the ribbon loads.
        /// </summary>
        private Microsoft.Office.Core.IRibbonUI ribbon;

        public Ribbon()
        {
        }

        /// <summary>
        /// IRibbonExtensibility
        /// </summary>
        public string GetCustomUI(string ribbonID)
        {            
            // The ribbonID argument is ignored, so every ribbon asks for the same XML.
            // GetResourceText matches the name case-insensitively and returns null when no
            // resource matches.
            return GetResourceText("SYRERIX.Application.Ribbon.xml");
        }
        /// <summary>
        /// Turns a control id into its localized label. Button ids get a trailing newline. The ids
        /// szttab, g_about, signin, categories, users and rest get the plain text. For example,
        /// "favorites" becomes Localize.Get("FAVORITES") + "\n".
        /// </summary>
        public string GetStringByTabId(IRibbonControl control)
        {
            string label;

            switch (control.Id)
            {
                case "szttab":
                    label = Localize.Get("APP_NAME");
                    break;
                case "szt":
                    label = Localize.Get("APP_NAME") + "\n";
                    break;
                case "wechat":
                    label = Localize.Get("SIGNIN_WECHAT") + "\n";
                    break;
                case "classic_case":
                    label = Localize.Get("CLASSIC_CASE") + "\n";
                    break;
                case "classic_video":
                    label = Localize.Get("CLASSIC_VIDEO") + "\n";
                    break;
                case "classic_pic":
                    label = Localize.Get("CLASSIC_PIC") + "\n";
                    break;
                case "classic_music":
                    label = Localize.Get("CLASSIC_MUSIC") + "\n";
                    break;
                case "classic_song":
                    label = Localize.Get("CLASSIC_SONG") + "\n";
                    break;
                case "classic_course":
                    label = Localize.Get("CLASSIC_COURSE") + "\n";
                    break;
                case "classic_doc":
                    label = Localize.Get("CLASSIC_DOC") + "\n";
                    break;
                case "classic_techres":
                    label = Localize.Get("CLASSIC_TEACRES") + "\n";
                    break;
                case "comment":
                    label = Localize.Get("COMMENT") + "\n";
                    break;
                case "favorites":
                    label = Localize.Get("FAVORITES") + "\n";
                    break;
                case "profile":
                    label = Localize.Get("PROFILE") + "\n";
                    break;
                case "help":
                    label = Localize.Get("HELP") + "\n";
                    break;
                case "about":
                    label = Localize.Get("ABOUT") + "\n";
                    break;
                case "g_about":
                    label = Localize.Get("G_ABOUT");
                    break;
                case "signin":
                    label = Localize.Get("G_LOGIN");
                    break;
                case "categories":
                    label = Localize.Get("G_RESOURCES");
                    break;
                case "users":
                    label = Localize.Get("G_ME");
                    break;
                case "rest":
                    label = Localize.Get("G_HELP");
                    break;
                default:

                    // Any id without a case shows up as its own raw id string rather than causing
                    // an error.
                    label = control.Id;
                    break;
            }

            return label;
        }
        /// <summary>
        /// Maps a control id to a PNG from Icons by file name; for example, "favorites" loads
        /// "star" and "classic_course" loads "like". The szttab, g_about, signin, categories, users
        /// and rest ids get no image.
        /// </summary>
        public System.Drawing.Bitmap GetResourceBitmap(Microsoft.Office.Core.IRibbonControl control)
        {
            // The suffix is empty but is appended to every icon name, so setting it switches the
            // whole icon set at once, e.g. "star" plus a suffix.
            string suffix = "";
            System.Drawing.Bitmap image;
            switch (control.Id)
            {
                case "szt":
                    image = Icons.Get("logo" + suffix, "png");
                    break;
                case "wechat":
                    image = Icons.Get("wechat" + suffix, "png");
                    break;
                case "classic_case":
                    image = Icons.Get("diamond" + suffix, "png");
                    break;
                case "classic_video":
                    image = Icons.Get("video" + suffix, "png");
                    break;
                case "classic_pic":
                    image = Icons.Get("pic" + suffix, "png");
                    break;
                case "classic_music":
                    image = Icons.Get("music" + suffix, "png");
                    break;
                case "classic_song":
                    image = Icons.Get("song" + suffix, "png");
                    break;
                case "classic_course":
                    image = Icons.Get("like" + suffix, "png");
                    break;
                case "classic_doc":
                    image = Icons.Get("doc" + suffix, "png");
                    break;
                case "classic_techres":
                    image = Icons.Get("teacres" + suffix, "png");
                    break;
                case "comment":
                    image = Icons.Get("smile" + suffix, "png");
                    break;
                case "favorites":
                    image = Icons.Get("star" + suffix, "png");
                    break;
                case "profile":
                    image = Icons.Get("user" + suffix, "png");
                    break;
                case "help":
                    image = Icons.Get("question" + suffix, "png");
                    break;
                case "about":
                    image = Icons.Get("about" + suffix, "png");
                    break;
                default:
                    // Null means the ribbon shows no custom image for that control.
                    image = null;
                    break;
            }

            return image;
        }

        #region Ribbon回调
        /// <summary>
        /// 自定义功能区加载
        /// </summary>
        /// <param name="ribbonUI"></param>
        public void Ribbon_Load(Microsoft.Office.Core.IRibbonUI ribbonUI)
        {
            // Keeps the ribbon interface that Office passes in when the ribbon loads.
            this.ribbon = ribbonUI;
        }

        /// <summary>
        /// Button
        /// </summary>
        /// <param name="control"></param>
        public void HandleButtonClick(Microsoft.Office.Core.IRibbonControl control)
        {
            // All buttons share this one handler. Which screen opens depends only on the
            // controller registered under the clicked id. Route reports a failed lookup in a
            // message box.
            Globals.ThisAddIn.SimpleApp.Route(control.Id);
        }

        #endregion

        #region 帮助
        //返回Office Ribbon XML 字符串 
        private static string GetResourceText(string resourceName)
        {
            // Resources are searched in the assembly that contains this class, which is the
            // add-in's own assembly.
            Assembly asm = Assembly.GetExecutingAssembly();
            /*
             * 在xml文件中右击，添加嵌入式资源信息
             * xml文件的属性就变为embedded resource
             */
            string[] resourceNames = asm.GetManifestResourceNames();
            // Compares each full manifest name, namespace prefix included, without regard to case;
            // the first match is read and returned.
            for (int i = 0; i < resourceNames.Length; ++i)
            {
                if (string.Compare(resourceName, resourceNames[i],
                    StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // The using block disposes the reader, and the resource stream with it, once
                    // the whole XML text has been read.
                    using (StreamReader resourceReader = new
                        StreamReader(asm.GetManifestResourceStream(
                        resourceNames[i])))
                    {
                        if (resourceReader != null)
                        {
                            return resourceReader.ReadToEnd();
                        }
                    }
                }
            }
            // Reached only when no manifest resource name matches the requested one.
            return null;
        }

        #endregion
    }
}
