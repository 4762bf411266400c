/*
 * Base for task-panel views. It owns an IsLoading flag and a FetchData that runs through
 * RunCommand on that flag, so a second call made while the first is still running returns without
 * doing anything.
 */
namespace SYRERIX.Core
{
    using System.Threading.Tasks;

    public class BaseTaskPanelViewModel : BaseViewModel
    {
        #region 视图相关属性
        private bool _isLoading;

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                if (_isLoading == value) return;
                _isLoading = value;
                OnPropertyChanged(nameof(IsLoading));
            }
        }
        #endregion

        /// <summary>
        /// 从服务器加载数据
        /// </summary>
        public virtual async Task FetchData()
        {
            await RunCommand(() => IsLoading, async () =>
            {
                // 仅供测试
                await Task.Delay(3000);
            });
        }
    }
}
