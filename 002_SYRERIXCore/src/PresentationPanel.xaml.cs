/*
 * Presentation task pane on BasePanel; SetType hands the chosen ResourceType straight to its view
 * model.
 */
using SYRERIX.User;

namespace SYRERIX.Core
{
    public partial class PresentationPanel : BasePanel<PresentationViewModel>
    {
        public PresentationPanel()
        {
            InitializeComponent();
        }

        public void SetType(ResourceType type)
        {
            mViewModel.Type = type;
        }
    }
}
