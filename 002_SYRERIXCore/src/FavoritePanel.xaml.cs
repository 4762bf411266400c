using SYRERIX.User;

namespace SYRERIX.Core
{
    public partial class FavoritePanel : BasePanel<FavoriteViewModel>
    {
        public FavoritePanel()
        {
            InitializeComponent();
        }
    }
}
