/*
 * Video panel that passes a ResourceType to its inherited view model and calls Clear on it from
 * StopAllMedia.
 */
using SYRERIX.User;

namespace SYRERIX.Core
{
	/// <summary>
	/// Interaction logic for VideoPanel.xaml
	/// </summary>
	public partial class VideoPanel:BaseVideoPanel
	{
		public VideoPanel()
		{
			InitializeComponent();
		}

		public void SetType(ResourceType type)
		{
			mViewModel.Type = type;
		}

		public void StopAllMedia()
		{
			mViewModel.Clear();
		}
	}
}
