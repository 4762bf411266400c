/*
 * Word library pane; BasePanel makes and binds its WordLibraryViewModel.
 */
using SYRERIX.User;

namespace SYRERIX.Core
{
    public partial class WordLibraryPanel : BasePanel<WordLibraryViewModel>
    {
        public WordLibraryPanel()
        {
            InitializeComponent();
        }
    }
}
