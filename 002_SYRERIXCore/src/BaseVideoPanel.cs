/*
 * Video panel base whose load step initializes the inherited VideoViewModel.
 */
namespace SYRERIX.Core
{
	using System.Windows;
	using System.Windows.Controls;
	using SYRERIX.User;
	using System.Linq.Expressions;
	public class BaseVideoPanel :BasePanel<VideoViewModel>
	{
		protected override void OnLoad()
		{
			mViewModel.Initialize();
		}
	}
}
