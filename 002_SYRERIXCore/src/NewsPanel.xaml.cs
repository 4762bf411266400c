using SYRERIX.User;

namespace SYRERIX.Core
{
    public partial class NewsPanel : BasePanel<NewsPanelViewModel>
    {
        public NewsPanel()
        {
            InitializeComponent();
        }
    }
}
