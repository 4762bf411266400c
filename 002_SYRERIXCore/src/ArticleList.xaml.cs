/*
 * Reusable control that exposes an Items dependency property holding a collection of
 * ResourceViewModel entries, so its XAML can bind a list to whichever collection the host assigns.
 */
namespace SYRERIX.Core
{
	using System.Collections.ObjectModel;
	using System.Windows;
	using System.Windows.Controls;

	public partial class ArticleList : UserControl
	{
		public ArticleList()
		{
			InitializeComponent();
		}

		public ObservableCollection<ResourceViewModel> Items
		{
			get { return (ObservableCollection<ResourceViewModel>)GetValue(ItemsProperty); }
			set { SetValue(ItemsProperty, value); }
		}

		public static readonly DependencyProperty ItemsProperty = DependencyProperty.Register("Items", typeof(ObservableCollection<ResourceViewModel>), typeof(ArticleList), new PropertyMetadata());

	}
}
