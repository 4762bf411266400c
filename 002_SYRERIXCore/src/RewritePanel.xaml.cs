/*
 * Rewrite panel whose button asks its view model for a rewrite and, when one comes back, shows it
 * as a character diff against Original.
 */
namespace SYRERIX.Core
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Documents;
	using System.Windows.Media;

	/// <summary>
	/// Interaction logic for RewritePanel.xaml
	/// </summary>
	public partial class RewritePanel:BaseRewritePanel
	{
		public RewritePanel()
		{
			InitializeComponent();
		}

		private async void Button_Click(object sender, RoutedEventArgs e)
		{
			var result = await mViewModel.Rewrite();
			if(result!=null)
			{
				var diff = TextDiff.DiffCharacters(mViewModel.Original, result);
				TB_Rewritten.Text="";
				// Removed segments are skipped, inserted ones are coloured blue, and unchanged
				// ones appear plain.
				foreach (var d in diff)
				{
					if (!d.IsRemoved)
					{
						var run = new Run(d.Value);
						if (d.IsAdded)
						{
							run.Foreground=new SolidColorBrush(Colors.Blue);
						}
						TB_Rewritten.Inlines.Add(run);
					}
				} 
			}

		}
	}
}
