/*
 * Backs a small comment editor window. The opener is expected to set Window, Id and Type, and the
 * view binds CommentText and the two commands. SaveCommand sends the text, Id and Type through
 * Api.Instance.WriteMemo. On an OK result it sets HasComment and closes the window; otherwise the
 * window stays open with the text intact. CloseCommand only closes the window. Every setter
 * returns early on an unchanged value, so PropertyChanged is raised only for real changes.
 */
using System;
using System.Windows;
using System.Windows.Input;
using SYRERIX.User;

namespace SYRERIX.Core
{
    public class PopCommentViewModel : BaseViewModel
    {
        private Window mWindow;

        private int captionHeight = 40;

        private ICommand closeCommand;

        private ICommand saveCommand;

        private string commentText;

        private int id;

        private ResourceType type;

        private bool hasComment;

        private bool isLoading;

        public int CaptionHeight
        {
            get
            {
                return this.captionHeight;
            }
            set
            {
                if (this.captionHeight == value)
                {
                    return;
                }

                this.captionHeight = value;
                this.OnPropertyChanged("CaptionHeight");
            }
        }

        public ICommand CloseCommand
        {
            get
            {
                return this.closeCommand;
            }
            set
            {
                if (object.Equals(this.closeCommand, value))
                {
                    return;
                }

                this.closeCommand = value;
                this.OnPropertyChanged("CloseCommand");
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                return this.saveCommand;
            }
            set
            {
                if (object.Equals(this.saveCommand, value))
                {
                    return;
                }

                this.saveCommand = value;
                this.OnPropertyChanged("SaveCommand");
            }
        }
        public Window Window
        {
            get
            {
                return this.mWindow;
            }
            set
            {
                if (object.Equals(this.mWindow, value))
                {
                    return;
                }

                this.mWindow = value;
                this.OnPropertyChanged("Window");
            }
        }

        public string CommentText
        {
            get
            {
                return this.commentText;
            }
            set
            {
                // Ordinal comparison means text that differs only in case still counts as a change
                // and is stored and announced; assigning null over null is ignored.
                if (string.Equals(this.commentText, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.commentText = value;
                this.OnPropertyChanged("CommentText");
            }
        }

        public int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                if (this.id == value)
                {
                    return;
                }

                this.id = value;
                this.OnPropertyChanged("Id");
            }
        }

        public ResourceType Type
        {
            get
            {
                return this.type;
            }
            set
            {
                if (this.type == value)
                {
                    return;
                }

                this.type = value;
                this.OnPropertyChanged("Type");
            }
        }

        public bool HasComment
        {
            get
            {
                return this.hasComment;
            }
            set
            {
                if (this.hasComment == value)
                {
                    return;
                }

                this.hasComment = value;
                this.OnPropertyChanged("HasComment");
            }
        }

        public bool IsLoading
        {
            get
            {
                return this.isLoading;
            }
            set
            {
                if (this.isLoading == value)
                {
                    return;
                }

                this.isLoading = value;
                this.OnPropertyChanged("IsLoading");
            }
        }

        /// <summary>
        /// The commands are built once here. The close action reads Window when it runs, so a
        /// window assigned after construction is still the one closed, and a null Window makes the
        /// close a no-op.
        /// </summary>
        public PopCommentViewModel()
        {
            this.CloseCommand = new RelayCommand(() =>
            {
                this.Window?.Close();
            });

            this.SaveCommand = new RelayCommand(this.Save);
        }

        /// <summary>
        /// This is async void because RelayCommand takes a plain action. Nothing can await the
        /// save, and an exception thrown inside escapes to the synchronization context rather than
        /// to the caller.
        /// </summary>
        private async void Save()
        {
            // The save runs inside RunCommand, which receives an expression selecting IsLoading
            // together with the async work.
            await this.RunCommand(() => this.IsLoading, async () =>
            {
                // The values sent are whatever the caller put into CommentText, Id and Type; a
                // null CommentText is passed on as is.
                var result = await Api.Instance.WriteMemo(this.CommentText, this.Id, this.Type);

                // Only an OK result marks the resource as commented and closes the dialog. A
                // failed write leaves HasComment and the window unchanged so the user can try
                // again, and no message is shown here.
                if (result.IsOK())
                {
                    this.HasComment = true;
                    // The window is closed through the field directly, so Window must be assigned
                    // before a save can finish successfully.
                    this.mWindow.Close();
                }
            });
        }
    }
}
