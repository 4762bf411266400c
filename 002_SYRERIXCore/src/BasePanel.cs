using System.Threading.Tasks;
using System.Windows.Controls;

namespace SYRERIX.Core
{
    /// <summary>
    /// A task-pane panel bound to its view model: the view model is made by CreateVM and is the
    /// DataContext before the subclass's InitializeComponent runs.
    /// </summary>
    public class BasePanel<T> : UserControl, ITaskPanel where T : class
    {
        protected T mViewModel;

        public BasePanel()
        {
            mViewModel = CreateVM();
            DataContext = mViewModel;
            Loaded += (sender, e) => OnLoad();
        }

        public virtual T CreateVM()
        {
            return IoC.Get<T>();
        }

        protected virtual void OnLoad()
        {
        }

        /// <summary>
        /// Loads the view model's data; the task-pane controller calls it each time the pane shows.
        /// </summary>
        public virtual async Task FetchData()
        {
            if (mViewModel is IFetchable fetchable)
            {
                await fetchable.Fetch();
            }
            else if (mViewModel is BaseTaskPanelViewModel panelViewModel)
            {
                await panelViewModel.FetchData();
            }
        }
    }

    public class BaseAudioPanel : BasePanel<AudioViewModel>
    {
    }

    public class BaseRewritePanel : BasePanel<RewriteViewModel>
    {
        /// <summary>
        /// Reads the signed-in user's rewrite quota each time the pane shows.
        /// </summary>
        public override Task FetchData()
        {
            mViewModel.Init();
            return Task.CompletedTask;
        }
    }
}
