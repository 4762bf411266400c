/*
 * Detail view model for one rewriter item, holding its title, original content and rewritten
 * content, each with change notification. Its commands either insert text through IoC.Artist or
 * pass collect requests to the owning IVideoParent. ReWrite fetches a rewritten version from the
 * API by ResId and stores it in ContentWritten. A parent fills the properties, sets
 * ParentViewModel and then calls ShowContent. GoBack returns control by clearing the parent's
 * ShowDetail.
 */
using SYRERIX.User;
using SYRERIX.User.Models;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace SYRERIX.Core
{
    public class RewriterDetailViewModel : BaseViewModel
    {
        string title;
        public string Title
        {
            get => title;
            set
            {
                if (string.Equals(title, value, StringComparison.Ordinal)) return;
                title = value;
                OnPropertyChanged(nameof(Title));
            }
        }
        string content;
        public string Content
        {
            get => content;
            set
            {
                if (string.Equals(content, value, StringComparison.Ordinal)) return;
                content = value;
                // Also notifies InsertTextToWord, so bindings on that command re-read it when
                // Content changes.
                OnPropertyChanged(nameof(InsertTextToWord));
                OnPropertyChanged(nameof(Content));
            }
        }

        string contentWritten;
        public string ContentWritten
        {
            get => contentWritten;
            set
            {
                if (string.Equals(contentWritten, value, StringComparison.Ordinal)) return;
                contentWritten = value;
                OnPropertyChanged(nameof(ContentWritten));
            }
        }

        int id;
        public int Id
        {
            get => id;
            set
            {
                if (id == value) return;
                id = value;
                OnPropertyChanged(nameof(Id));
            }
        }

        int resId;
        public int ResId
        {
            get => resId;
            set
            {
                if (resId == value) return;
                resId = value;
                OnPropertyChanged(nameof(ResId));
            }
        }

        bool isLoading;
        public bool IsLoading
        {
            get => isLoading;
            set
            {
                if (isLoading == value) return;
                isLoading = value;
                OnPropertyChanged(nameof(IsLoading));
            }
        }

        bool isExpanded;
        public bool IsExpanded
        {
            get => isExpanded;
            set
            {
                if (isExpanded == value) return;
                isExpanded = value;
                // ListColumn is derived from IsExpanded, so its binding is told to refresh as
                // well.
                OnPropertyChanged(nameof(ListColumn));
                OnPropertyChanged(nameof(IsExpanded));
            }
        }

        RelayParameterizedCommand insertTextToWord;
        public ICommand InsertTextToWord => insertTextToWord ?? (insertTextToWord = new RelayParameterizedCommand((commandParameter) => PerformInsertTextToWord(commandParameter)));
        void PerformInsertTextToWord(object commandParameter)
        {
            // Inserts the original Content. When IoC.Artist is null, the call is skipped.
            IoC.Artist?.InsertText(Content);
        }
        ICommand insertText;
        public ICommand InsertText
        {
            get => insertText;
            set
            {
                if (Equals(insertText, value)) return;
                insertText = value;
                OnPropertyChanged(nameof(InsertText));
            }
        }

        bool isCollect;
        public bool IsCollect
        {
            get => isCollect;
            set
            {
                if (isCollect == value) return;
                isCollect = value;
                OnPropertyChanged(nameof(IsCollect));
            }
        }

        ICommand collectCommand;
        public ICommand CollectCommand
        {
            get => collectCommand;
            set
            {
                if (Equals(collectCommand, value)) return;
                collectCommand = value;
                OnPropertyChanged(nameof(CollectCommand));
            }
        }

        IVideoParent parentViewModel;
        public IVideoParent ParentViewModel
        {
            get => parentViewModel;
            set
            {
                if (Equals(parentViewModel, value)) return;
                parentViewModel = value;
                OnPropertyChanged(nameof(ParentViewModel));
            }
        }

        /// <summary>
        /// Column index for the list: 1 when expanded, 0 otherwise.
        /// </summary>
        public int ListColumn => IsExpanded ? 1 : 0;
        public RewriterDetailViewModel()
        {
            InsertText = new RelayParameterizedCommand(InsertTextToPPT);
            // The parameter must be an int item id, and ParentViewModel must be set before this
            // runs, or the call throws.
            CollectCommand = new RelayParameterizedCommand((paramter) =>
            {
                ParentViewModel.Collect((int)paramter);
            });
        }

        private void InsertTextToPPT(object parameter)
        {
            // The parameter must be a bool: true inserts ContentWritten and false inserts Content.
            bool insertRewritten = (bool)parameter;
            IoC.Artist?.InsertText(insertRewritten ? ContentWritten : Content);
        }
        public void ShowContent(string content)
        {
            // Resets the loading and expanded state so a newly shown item opens collapsed, then
            // sets the text.
            IsLoading = false;
            IsExpanded = false;
            Content = content;
        }
        public async Task<string> ReWrite()
        {
            // Starts from Content, so if the API result is not OK the rewritten text equals the
            // original.
            var rewritten = Content;
            // The API call runs through RunCommand with IsLoading given as its flag expression.
            await RunCommand(() => IsLoading, async () =>
            {
                var result = await Api.Instance.ReWrite(ResId);
                if (result.IsOK())
                {
                    rewritten = result.Data.content;
                }
            });
            // Stored after RunCommand completes, whether the call succeeded or not, and also
            // returned to the caller.
            ContentWritten = rewritten;
            return rewritten;
        }
        internal void GoBack()
        {
            // Clearing ShowDetail on the parent hides this detail view; ParentViewModel must
            // already be set.
            ParentViewModel.ShowDetail = false;
        }
    }
}
