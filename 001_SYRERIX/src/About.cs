using SYRERIX.Core;

namespace SYRERIX
{
    /// <summary>
    /// About window.
    /// </summary>
    public class About : WindowControllor<SYRERIX.Core.About>
    {
        
    }
}
