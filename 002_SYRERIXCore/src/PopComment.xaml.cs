/*
 * Comment popup window bound to a PopCommentViewModel taken from IoC. Its accessors cast
 * DataContext back to that view model to read the item id, the comment text and whether a comment
 * exists.
 */
using System.Windows;
using System.Windows.Controls;

namespace SYRERIX.Core
{
    /// <summary>
    /// Interaction logic for PopComment.xaml
    /// </summary>
    public partial class PopComment : Window
    {
        public PopComment()
        {
            InitializeComponent();
            var vm = IoC.Get<PopCommentViewModel>();
            DataContext = vm;
            vm.Window = this;
        }

        public int ItemId => ((PopCommentViewModel)DataContext).Id;
        public string CommentText => ((PopCommentViewModel)DataContext).CommentText;

        internal bool HasComment()
        {
            return ((PopCommentViewModel)DataContext).HasComment;
        }
    }
}
