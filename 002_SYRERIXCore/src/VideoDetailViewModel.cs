/*
 * Holds the state of one open video detail view and routes its actions back to the list that
 * opened it. The owner, an IVideoParent, must be assigned to ParentVideoModel before Back, Collect
 * or Insert runs. Back clears the owner's ShowDetail, while Collect and Insert unbox their
 * parameter to an int and await the owner's matching method. Note fills the PopCommentViewModel
 * from the container with this item's type, id and comment, then opens a PopComment dialog
 * modally. When the dialog closes with a comment, that comment is copied back here and passed to
 * the owner's SetComment. Apart from the commands, every field starts at its default, so a bound
 * view shows nulls, zero and false until the owner fills them.
 */
using System;
using System.Windows;
using System.Windows.Input;
using SYRERIX.User;

namespace SYRERIX.Core
{
    public class VideoDetailViewModel : BaseViewModel
    {
        private ICommand backCommand;
        private ICommand noteCommand;
        private ICommand collectCommand;
        private ICommand insertCommand;
        /// <summary>
        /// VideoViewModel.ShowVideo sets this to itself. Back, Collect and Insert dereference it
        /// directly and Note does so after a comment is saved, so any of these run before
        /// assignment throws NullReferenceException.
        /// </summary>
        private IVideoParent parentVideoModel;
        private ResourceType type;
        private string src;
        private string title;
        private string content;
        private int id;
        private bool isFavorited;
        private bool hasComment;
        private string commentText;

        public ICommand BackCommand
        {
            get => backCommand;
            set
            {
                if (Equals(backCommand, value))
                    return;
                backCommand = value;
                OnPropertyChanged();
            }
        }

        public ICommand NoteCommand
        {
            get => noteCommand;
            set
            {
                if (Equals(noteCommand, value))
                    return;
                noteCommand = value;
                OnPropertyChanged();
            }
        }

        public ICommand CollectCommand
        {
            get => collectCommand;
            set
            {
                if (Equals(collectCommand, value))
                    return;
                collectCommand = value;
                OnPropertyChanged();
            }
        }

        public ICommand InsertCommand
        {
            get => insertCommand;
            set
            {
                if (Equals(insertCommand, value))
                    return;
                insertCommand = value;
                OnPropertyChanged();
            }
        }

        public IVideoParent ParentVideoModel
        {
            get => parentVideoModel;
            set
            {
                if (Equals(parentVideoModel, value))
                    return;
                parentVideoModel = value;
                OnPropertyChanged();
            }
        }

        public VideoDetailViewModel()
        {
            BackCommand = new RelayCommand(() => { ParentVideoModel.ShowDetail = false; });
            // The parameter is unboxed to int, so it must be a boxed Int32; null throws
            // NullReferenceException, and a string or long throws InvalidCastException, before the
            // owner is called. In VideoViewModel, Collect then writes the resource's IsCollect
            // back into IsFavorited while the detail is shown.
            CollectCommand = new RelayParameterizedCommand(async (paramter) => { await ParentVideoModel.Collect((int)paramter); });
            InsertCommand = new RelayParameterizedCommand(async (paramter) => { await ParentVideoModel.InsertItem((int)paramter); });
            // The container's PopCommentViewModel is primed with this object's Type, Id and
            // CommentText before the dialog is built. HasComment starts false there even when this
            // item already has a comment.
            NoteCommand = new RelayParameterizedCommand((param) =>
            {
                int id = (int)param;
                var vm = IoC.Get<PopCommentViewModel>();
                vm.Type = Type;
                vm.Id = Id;
                vm.CommentText = CommentText;
                vm.HasComment = false;

                var popWin = new PopComment();
                popWin.Closed += Window_Closed;
                // ShowDialog blocks until the popup closes, and Closed fires during that close, so
                // Window_Closed has already copied any comment back by the time this lambda ends.
                popWin.ShowDialog();
            });
        }

        /// <summary>
        /// Unhooks itself first so the closed window no longer holds this handler. Only when the
        /// popup reports a comment does anything change: HasComment becomes true, the text is
        /// copied, and the owner stores it under this Id. Closing without a comment leaves the
        /// earlier comment untouched.
        /// </summary>
        void Window_Closed(object sender, EventArgs e)
        {
            var popWin = (PopComment)sender;
            popWin.Closed -= Window_Closed;
            if (popWin.HasComment())
            {
                HasComment = true;
                CommentText = popWin.CommentText;
                ParentVideoModel.SetComment(Id, CommentText);
            }
        }

        public ResourceType Type
        {
            get => type;
            set
            {
                if (type == value)
                    return;
                type = value;
                OnPropertyChanged();
            }
        }
        public string Src
        {
            get => src;
            set
            {
                if (string.Equals(src, value, StringComparison.Ordinal))
                    return;
                src = value;
                OnPropertyChanged();
            }
        }

        public string Title
        {
            get => title;
            set
            {
                if (string.Equals(title, value, StringComparison.Ordinal))
                    return;
                title = value;
                OnPropertyChanged();
            }
        }

        public string Content
        {
            get => content;
            set
            {
                if (string.Equals(content, value, StringComparison.Ordinal))
                    return;
                content = value;
                OnPropertyChanged();
            }
        }

        public int Id
        {
            get => id;
            set
            {
                if (id == value)
                    return;
                id = value;
                OnPropertyChanged();
            }
        }

        public bool IsFavorited
        {
            get => isFavorited;
            set
            {
                if (isFavorited == value)
                    return;
                isFavorited = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// VideoViewModel.ShowVideo sets this from whether RemarkContent is null or empty, and
        /// Window_Closed sets it true after a saved comment.
        /// </summary>
        public bool HasComment
        {
            get => hasComment;
            set
            {
                if (hasComment == value)
                    return;
                hasComment = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// VideoViewModel.ShowVideo seeds this from the resource's RemarkContent, and it is
        /// overwritten when the popup saves a comment.
        /// </summary>
        public string CommentText
        {
            get => commentText;
            set
            {
                if (string.Equals(commentText, value, StringComparison.Ordinal))
                    return;
                commentText = value;
                OnPropertyChanged();
            }
        }
    }
}
