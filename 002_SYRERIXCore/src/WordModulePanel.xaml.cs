using SYRERIX.User;

namespace SYRERIX.Core
{
    public partial class WordModulePanel : BasePanel<WordModuleViewModel>
    {
        public WordModulePanel()
        {
            InitializeComponent();
        }
    }
}
