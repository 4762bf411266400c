using System.Drawing;

namespace SYRERIX
{
    public static class SlideHelper
    {
        /// <summary>
        /// The slide size of the artist's active presentation.
        /// </summary>
        public static SizeF GetSlideSize(Artist artist)
        {
            var pageSetup = artist.ActivePresentation.PageSetup;
            return new SizeF(pageSetup.SlideWidth, pageSetup.SlideHeight);
        }
    }
}
