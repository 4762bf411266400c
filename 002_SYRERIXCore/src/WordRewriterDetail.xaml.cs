/*
 * Detail page on the shared RewriterDetailViewModel. On first press it expands and shows the
 * original text beside a blue-marked character diff of the rewrite; back collapses the page first,
 * then leaves.
 */
namespace SYRERIX.Core
{
	using System;
	using System.Threading.Tasks;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Documents;
	using System.Windows.Media;

	/// <summary>
	/// Interaction logic for WordRewriterDetail.xaml
	/// </summary>
	public partial class WordRewriterDetail : Page
	{
		private RewriterDetailViewModel mViewModel;
		public WordRewriterDetail()
		{
			InitializeComponent();
			mViewModel= IoC.Get<RewriterDetailViewModel>();
			DataContext = mViewModel;
		}

		private async void Button_Click(object sender, RoutedEventArgs e)
		{
			// Ignored while already expanded, so one rewrite runs per expansion.
			if (mViewModel.IsExpanded)
				return;
			mViewModel.IsExpanded = true;
			// Fires MoveTaskPanel with 9999, then waits 200 ms before filling the text boxes;
			// collapsing fires it with 0.
			IoC.Messenger.Fire(MessageChannel.MoveTaskPanel,9999);
			await Task.Delay(200);
			TB_Original.Text = mViewModel.Content;
			var rewritten=await mViewModel.ReWrite();
			var diff=TextDiff.DiffCharacters(mViewModel.Content,rewritten);
			TB_Rewrite.Inlines.Clear();
			// Removed segments are dropped and added ones are shown in blue.
			foreach (var d in diff)
			{
				if (!d.IsRemoved)
				{
					var run = new Run(d.Value);
					if (d.IsAdded)
					{
						run.Foreground=new SolidColorBrush(Colors.Blue);
					}
					TB_Rewrite.Inlines.Add(run);
				}
			}
		}

		private void BackButtonClick(object sender, RoutedEventArgs e)
		{
			if (mViewModel.IsExpanded)
			{
				mViewModel.IsExpanded = false;
				IoC.Messenger.Fire(MessageChannel.MoveTaskPanel, 0);
				TB_Rewrite.Text = "";
				TB_Original.Text = "";
				return;
			}
			mViewModel.GoBack();
		}

	}
}
