using System.Drawing;
using System.Reflection;
using System.Windows.Media.Imaging;

namespace SYRERIX.Core
{
    public class Icons
    {
        /// <summary>
        /// Loads the embedded resource "SYRERIX.Core.Images.Icons.&lt;key&gt;.&lt;type&gt;", e.g. key
        /// "videobg" gives "SYRERIX.Core.Images.Icons.videobg.png". An unknown name yields a null
        /// stream, and construction then throws. The stream is left open, because the bitmap reads
        /// it for as long as the bitmap lives.
        /// </summary>
        public static Bitmap Get(string key, string type = "png")
        {
            var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("SYRERIX.Core.Images.Icons." + key + "." + type);
            return new System.Drawing.Bitmap(stream);
        }

        public static BitmapImage GetBmpi(string key, string type = "png")
        {
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("SYRERIX.Core.Images.Icons." + key + "." + type))
            {
                var icon = new BitmapImage();
                icon.BeginInit();
                icon.StreamSource = stream;
                // OnLoad reads the whole image during EndInit, so the stream can be disposed when
                // the using block ends.
                icon.CacheOption = BitmapCacheOption.OnLoad;
                icon.EndInit();
                // Freezing lets the image be used from threads other than the one that created it.
                icon.Freeze();
                return icon;
            }
        }

        public static Icon GetApplicationIcon()
        {
            // The icon reads the whole stream when it is made, so the stream can be disposed.
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("SYRERIX.Core.Images.Icons.logo.ico"))
            {
                return new Icon(stream);
            }
        }
    }
}
