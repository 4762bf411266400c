/*
 * Switches the news pane between its list and one article, each bound to its own view model from
 * IoC. ShowLocation runs at construction and on each Location change. When the article shows and
 * has content, it wraps that HTML in a page that declares UTF-8 and loads it into the browser.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;

namespace SYRERIX.Core
{
    /// <summary>
    /// Shows the comment list or one article, as NewsPanelViewModel.Location says.
    /// </summary>
    public partial class NewsPanel : BasePanel<NewsPanelViewModel>
    {
        private readonly NewsViewModel mNews = IoC.Get<NewsViewModel>();
        private readonly NewsArticleViewModel mArticle = IoC.Get<NewsArticleViewModel>();

        public NewsPanel()
        {
            InitializeComponent();
            NewsList.DataContext = mNews;
            Article.DataContext = mArticle;
            mViewModel.PropertyChanged += ViewModel_PropertyChanged;
            ShowLocation();
        }

        /// <summary>
        /// Reloads only the list; nothing here fetches the article.
        /// </summary>
        public override async Task FetchData()
        {
            await mNews.Fetch();
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(NewsPanelViewModel.Location)) ShowLocation();
        }

        private void ShowLocation()
        {
            var article = mViewModel.Location == NewsPanelPage.Article;
            NewsList.Visibility = article ? Visibility.Collapsed : Visibility.Visible;
            Article.Visibility = article ? Visibility.Visible : Visibility.Collapsed;
            if (article && !string.IsNullOrEmpty(mArticle.Content))
            {
                // Content goes in unescaped, as markup, and the meta tag asks the browser to read
                // it as UTF-8.
                ArticleBrowser.NavigateToString("<html><head><meta charset='utf-8'/></head><body>" + mArticle.Content + "</body></html>");
            }
        }
    }
}
