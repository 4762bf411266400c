/*
 * Exposes the user's rewrite character count and two commands for a page. RouteCommand maps a
 * string parameter to a page and sets it on the WordProfleViewModel obtained from IoC. BuyCommand
 * clears PremiumViewModel's SubPage and then opens the Premium window modally.
 */
using System.Windows.Input;
using SYRERIX.Localization;
using Ninject;

namespace SYRERIX.Core
{
  public class WordProfileMainPageViewModel : BaseViewModel
  {
    private ICommand _routeCommand;

    public ICommand RouteCommand
    {
      get { return _routeCommand; }
      set
      {
        // Assigning the same command again raises no change notification.
        if (Equals(_routeCommand, value))
        {
          return;
        }

        _routeCommand = value;
        OnPropertyChanged("RouteCommand");
      }
    }

    public int CharacterCount
    {
      get { return SYRERIX.User.User.Instance.RewriteCharacterCount; }
    }

    public WordProfileMainPageViewModel()
    {
      RouteCommand = new RelayParameterizedCommand(parameter =>
      {
        WordProfleViewModel viewModel = IoC.Get<WordProfleViewModel>();

        // "profile" and "change_password" pick their pages, and any other string, null included,
        // falls back to Home.
        WordProfilePage page = (string)parameter == "profile"
          ? WordProfilePage.Profile
          : (string)parameter == "change_password"
            ? WordProfilePage.ChangePassword
            : WordProfilePage.Home;

        viewModel.Location = page;
      });
    }

    private RelayParameterizedCommand buyCommand;
    /// <summary>
    /// The command is created on first read and reused after that.
    /// </summary>
    public ICommand BuyCommand => buyCommand ?? (buyCommand = new RelayParameterizedCommand(Buy));

    private void Buy(object commandParameter)
    {
      var premiumWindow = new Premium();

      // SubPage is reset before ShowDialog, which blocks until the window closes.
      IoC.Get<PremiumViewModel>().SubPage = null;

      premiumWindow.ShowDialog();
    }
  }
}
