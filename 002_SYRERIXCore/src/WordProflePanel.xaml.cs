using SYRERIX.User;

namespace SYRERIX.Core
{
    public partial class WordProflePanel : BasePanel<WordProfleViewModel>
    {
        public WordProflePanel()
        {
            InitializeComponent();
        }
    }
}
