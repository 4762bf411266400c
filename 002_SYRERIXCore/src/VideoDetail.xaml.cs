/*
 * Page that takes the shared VideoDetailViewModel from IoC and uses it as its binding DataContext.
 */
using System.Windows.Controls;

namespace SYRERIX.Core
{
	/// <summary>
	/// Interaction logic for VideoDetail.xaml
	/// </summary>
	public partial class VideoDetail : Page
	{
		readonly VideoDetailViewModel mViewModel;
		public VideoDetail()
		{
			InitializeComponent();
			mViewModel = IoC.Get<VideoDetailViewModel>();
			DataContext  = mViewModel;
		}
	}
}
