/*
 * Holds the content of the article being shown, which NewsViewModel fills in, and a back command
 * that switches the news panel to its list page.
 */
using System;
using System.Windows.Input;

namespace SYRERIX.Core
{
    public class NewsArticleViewModel : BaseViewModel
    {
        #region Binding

        private string _content = null;
        public string Content
        {
            get => _content;
            set
            {
                bool changed = !string.Equals(_content, value, StringComparison.Ordinal);
                if (!changed)
                {
                    return;
                }
                _content = value;
                this.OnPropertyChanged("Content");
            }
        }

        #endregion

        #region Commands

        private RelayParameterizedCommand backCommand;
        public ICommand BackCommand
        {
            get
            {
                return backCommand ?? (backCommand = new RelayParameterizedCommand(Back));
            }
        }

        /// <summary>
        /// Ignores its parameter and only changes the panel's Location; Content is left as it was.
        /// </summary>
        private void Back(object commandParameter)
        {
            IoC.Get<NewsPanelViewModel>().Location = NewsPanelPage.News;
        }

        #endregion
    }
}
