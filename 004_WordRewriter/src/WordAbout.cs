/*
 * Opens the core WordAbout window as a modal dialog, with no policy check.
 */
using SYRERIX.Core;

namespace WordRewriter
{
    public class WordAbout : WindowControllor<SYRERIX.Core.WordAbout>
    {
        
    }
}
