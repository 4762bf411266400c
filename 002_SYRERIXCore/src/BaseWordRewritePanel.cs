/*
 * Rewrite panel base that initializes its WordReWriterViewModel on load.
 */
namespace SYRERIX.Core
{
	public class BaseWordRewritePanel:BasePanel<WordReWriterViewModel>
	{
		protected override void OnLoad()
		{
			mViewModel.Initialize();
		}
	}
}
