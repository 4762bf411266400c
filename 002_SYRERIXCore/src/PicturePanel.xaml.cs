/*
 * Pictures task pane; BasePanel makes and binds its PicturesViewModel before InitializeComponent
 * runs.
 */
using SYRERIX.User;

namespace SYRERIX.Core
{
    public partial class PicturePanel : BasePanel<PicturesViewModel>
    {
        public PicturePanel()
        {
            InitializeComponent();
        }
    }
}
