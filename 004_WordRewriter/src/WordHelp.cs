/*
 * Opens the core WordHelp window as a modal dialog, with no policy check.
 */
using SYRERIX.Core;

namespace WordRewriter
{
    public class WordHelp :WindowControllor<SYRERIX.Core.WordHelp>
    {
        
    }
}
