/*
 * Supplies the Office ribbon. GetCustomUI returns the embedded ribbon XML, and Office then calls
 * the public callbacks with each control to get its label and icon and to report clicks. Labels
 * come from Localize keyed by control id. Icons come from Icons, with a .wps name suffix when
 * IsWPSMode is set. Clicks are passed as route paths to Globals.ThisAddIn.App.Route.
 */
using System;
using System.Drawing;
using System.IO;
using SYRERIX.Core;
using SYRERIX.Localization;
using Microsoft.Office.Core;
using Font = System.Drawing.Font;
using Image = System.Drawing.Image;

namespace WordRewriter
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class Ribbon : IRibbonExtensibility
    {
        /// <summary>
        /// This is a static flag; the constructor sets only the instance property IsWPSMode, not
        /// this field.
        /// </summary>
        public static bool IsWpsMode;

        public bool IsWPSMode { get;  set; }

        private IRibbonUI ribbon;
        /// <summary>
        /// The mode is fixed at construction and decides which icon file names GetResourceBitmap
        /// asks for.
        /// </summary>
        public Ribbon(bool isWpsMode)
        {
            IsWPSMode = isWpsMode;
        }

        #region Init Resource

        /// <summary>
        /// Maps a control id to its label, and unlisted ids keep "Unnamed". Button ids get a
        /// trailing newline, while the tab and group ids (rewritertab, g_about, modulesg, ghelp) do
        /// not.
        /// </summary>
        public string GetStringByTabId(IRibbonControl control)
        {
            string text = "Unnamed";           
            switch (control.Id)
            {
                case "rewritertab":
                    text = Localize.Get("WORD_REWRITER");
                    break;
                case "g_about":
                    text = Localize.Get("G_ABOUT");
                    break;
                case "rewrite_name":
                    text = Localize.Get("APP2_NAME") + "\n";
                    break;
                case "login":
                    text = Localize.Get("SIGNIN_WECHAT") + "\n";
                    break;
                case "libraries":
                    text = Localize.Get("LIBRARIES") + "\n";
                    break;
                case "modules":
                    text = Localize.Get("MODULES") + "\n";
                    break;
                case "modulesg":
                    text = Localize.Get("G_RESOURCES");
                    break;
                case "favorites":
                    text = Localize.Get("FAVORITES") + "\n";
                    break;
                case "profile":
                    text = Localize.Get("PROFILE") + "\n";
                    break;
                case "res_platform":
                    text = Localize.Get("RES_PLATFORM") + "\n";
                    break;
                case "ghelp":
                    text = Localize.Get("G_ME");
                    break;
                // The rewrite button and the context menu entry share one label.
                case "rewrite":
                case "ctxmenu":
                    text = Localize.Get("WORD_REWRITER") + "\n";
                    break;
                case "help":
                    text = Localize.Get("HELP") + "\n";
                    break;
                case "rest":
                    text = Localize.Get("G_HELP") + "\n";
                    break;
                case "about":
                    // This is the only label not taken from Localize.
                    text = "关于东大至善\n";
                    break;
                default:
                    break;
            }
            return text;
        }

        public Bitmap GetResourceBitmap(IRibbonControl control)
        {
            // For example, id "login" asks for "blue_login.wps" in WPS mode and "blue_login"
            // otherwise, both as png. Ids without an entry return null.
            string suffix = IsWPSMode ? ".wps" : "";
            switch (control.Id)
            {
                case "rewrite_name":
                    return Icons.Get("logo2"+suffix, "png");
                case "login":
                    return Icons.Get("blue_login" + suffix, "png");
                case "libraries":
                    return Icons.Get("blue_library" + suffix, "png");
                case "modules":
                    return Icons.Get("blue_module" + suffix, "png");
                case "favorites":
                    return Icons.Get("blue_favorite" + suffix, "png");
                case "profile":
                    return Icons.Get("blue_profile" + suffix, "png");
                case "res_platform":
                    return Icons.Get("blue_resources" + suffix, "png");
                case "rewrite":
                    return Icons.Get("blue_rewrite" + suffix, "png");
                case "help":
                    return Icons.Get("blue_help" + suffix, "png");
                case "about":
                    return Icons.Get("blue_about" + suffix, "png");
                default:
                    return null;
            }
        }

        #endregion


        public void HandleButtonClick(IRibbonControl control)
        {
            // The control id is passed unchanged as the route path, so a ribbon button reaches the
            // controller registered under the same id.
            Globals.ThisAddIn.App.Route(control.Id);
        }

        public void GetButtonID(IRibbonControl control)
        {
            // Ignores which control fired and always opens the rewrite route.
            Globals.ThisAddIn.App.Route("rewrite");
        }


        public string GetCustomUI(string ribbonID)
        {
            // The ribbonID is ignored, so the same XML is returned for every ribbon request.
            return GetResourceText("WordRewriter.App.Ribbon.xml");
        }

        public void Ribbon_Load(IRibbonUI ribbonUI)
        {
            this.ribbon = ribbonUI;
        }


        private static string GetResourceText(string resourceName)
        {
            var asm = System.Reflection.Assembly.GetExecutingAssembly();
            string[] resourceNames = asm.GetManifestResourceNames();
            // Scans all manifest resource names with a case-insensitive comparison, so the casing
            // of the requested name does not matter. The first match is read in full, and null is
            // returned when none matches.
            for (int i = 0; i < resourceNames.Length; ++i)
            {
                if (string.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    using (StreamReader resourceReader = new StreamReader(asm.GetManifestResourceStream(resourceNames[i])))
                    {
                        if (resourceReader != null)
                        {
                            return resourceReader.ReadToEnd();
                        }
                    }
                }
            }
            return null;
        }

    }
}
