/*
 * Resource list for comment-type resources, whose detail command opens an item in the article
 * view. ShowDetailCommand looks the id up in the inherited Resources, copies that item's content
 * into NewsArticleViewModel and then switches NewsPanelViewModel to the article page.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using SYRERIX.User;
using SYRERIX.User.Models;

namespace SYRERIX.Core
{
    class NewsViewModel : BaseResourcesViewModel
    {        
        private ResourceType _type = ResourceType.CommentResource;
        public override ResourceType Type
        {
            get => _type;
            set
            {
                bool changed = this._type != value;
                if (!changed)
                {
                    return;
                }
                this._type = value;
                this.OnPropertyChanged("Type");
            }
        }

        private ICommand _showDetailCommand = null;
        public ICommand ShowDetailCommand
        {
            get => _showDetailCommand;
            set
            {
                bool changed = !object.Equals(this._showDetailCommand, value);
                if (!changed)
                {
                    return;
                }
                this._showDetailCommand = value;
                this.OnPropertyChanged("ShowDetailCommand");
            }
        }

        public NewsViewModel()
        {
            ShowDetailCommand = new RelayParameterizedCommand((param) =>
            {
                // The parameter must be a boxed int; an id that is not in Resources leaves the
                // panel unchanged.
                int id = (int)param;
                ResourceViewModel model = Resources.FirstOrDefault(item => item.Id == id);
                if (model != null)
                {
                    // Content is set before the page switch so the article page already has its
                    // text when it appears.
                    IoC.Get<NewsArticleViewModel>().Content = model.Content;
                    IoC.Get<NewsPanelViewModel>().Location = NewsPanelPage.Article;
                }
            });
        }
    }
}
