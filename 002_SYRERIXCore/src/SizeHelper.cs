using System;
using System.Drawing;

namespace SYRERIX.Core
{
    public static class SizeHelper
    {
        /// <summary>
        /// Places rect in an area of the given size, centred: None keeps its size, Contain scales it
        /// to fit inside, Cover scales it to cover the area, Fill takes the whole area.
        /// </summary>
        public static void AdjustSize(SizeF size, ref RectangleF rect, ObjectFit fit)
        {
            float width = rect.Width, height = rect.Height;
            if (fit == ObjectFit.Fill)
            {
                width = size.Width;
                height = size.Height;
            }
            else if ((fit == ObjectFit.Contain || fit == ObjectFit.Cover) && width > 0 && height > 0)
            {
                float scaleX = size.Width / width, scaleY = size.Height / height;
                float scale = fit == ObjectFit.Contain ? Math.Min(scaleX, scaleY) : Math.Max(scaleX, scaleY);
                width *= scale;
                height *= scale;
            }
            rect = new RectangleF((size.Width - width) / 2, (size.Height - height) / 2, width, height);
        }
    }
}
