/*
 * Control exposing an Items dependency property of ResourceViewModel entries, registered on
 * VideoList, so its XAML can bind a video list to the collection the host assigns.
 */
namespace SYRERIX.Core
{
	using System.Collections.ObjectModel;
	using System.Windows;
	using System.Windows.Controls;

	/// <summary>
	/// Interaction logic for VideoList.xaml
	/// </summary>
	public partial class VideoList : UserControl
	{
		public VideoList()
		{
			InitializeComponent();
		}

		public ObservableCollection<ResourceViewModel> Items
		{
			get { return (ObservableCollection<ResourceViewModel>)GetValue(ItemsProperty); }
			set { SetValue(ItemsProperty, value); }
		}
		
		public static readonly DependencyProperty ItemsProperty = DependencyProperty.Register("Items", typeof(ObservableCollection<ResourceViewModel>), typeof(VideoList),new PropertyMetadata());

	}
}
