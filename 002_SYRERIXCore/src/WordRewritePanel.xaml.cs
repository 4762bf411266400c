/*
 * Word rewrite panel that uses the shared WordReWriterViewModel from IoC and hides its detail on
 * Reset. It marks list items' bring-into-view requests as handled, so the list is not scrolled to
 * them.
 */
using System.Windows;
using System.Windows.Controls;

namespace SYRERIX.Core
{
	/// <summary>
	/// Interaction logic for WordRewritePanel.xaml
	/// </summary>
	public partial class WordRewritePanel : BaseWordRewritePanel
	{
		public WordRewritePanel()
		{
			InitializeComponent();
		}

		public override WordReWriterViewModel CreateVM()
		{
			return IoC.Get<WordReWriterViewModel>();
		}

		public void Reset()
		{
			mViewModel.ShowDetail = false;
		}

		private void ListBoxItem_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
		{
			e.Handled = true;
		}
	}
}
