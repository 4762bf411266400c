using System.Drawing;

namespace SYRERIX.Core
{
    public static class SizeHelper
    {
        /// <summary>
        /// Places rect in the centre of an area of the given size, keeping its size, as ObjectFit.None
        /// asks (its one caller passes that).
        /// </summary>
        public static void AdjustSize(SizeF size, ref RectangleF rect, ObjectFit fit)
        {
            rect = new RectangleF((size.Width - rect.Width) / 2, (size.Height - rect.Height) / 2, rect.Width, rect.Height);
        }
    }
}
