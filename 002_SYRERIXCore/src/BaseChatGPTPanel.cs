/*
 * Gets the panel's view model from the IoC container, initializes it, and disposes it at
 * finalization.
 */
using SYRERIX.Core;

namespace SYRERIX.Core;

public class BaseChatGPTPanel : BasePanel<ChatGPTViewModel>
{
    public override ChatGPTViewModel CreateVM()
    {
        var result = IoC.Get<ChatGPTViewModel>();
        result.Init();
        return result;
    }

    ~BaseChatGPTPanel()
    {
        mViewModel.Dispose();
    }
}
