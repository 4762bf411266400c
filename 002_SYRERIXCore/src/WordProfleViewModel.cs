/*
 * Profile view model holding the current page location, which starts at Home, plus the user's real
 * name, avatar and a logout command. FetchData copies name and avatar from User.Instance only
 * while RealName is still null, so logout clears both to make the next fetch reload them.
 */
namespace SYRERIX.Core
{
	using System;
	using System.Windows.Input;

	public class WordProfleViewModel:BaseTaskPanelViewModel
	{
		private WordProfilePage _location = WordProfilePage.Home;
		public WordProfilePage Location
		{
			get { return _location; }
			set
			{
				if (_location == value)
					return;

				_location = value;
				OnPropertyChanged();
			}
		}

		private string _realName;
		public string RealName
		{
			get { return _realName; }
			set
			{
				if (string.Equals(_realName, value, StringComparison.Ordinal))
					return;
				_realName = value;
				OnPropertyChanged();
			}
		}

		private string _avatar;
		public string Avatar
		{
			get { return _avatar; }
			set
			{
				if (string.Equals(_avatar, value, StringComparison.Ordinal))
					return;
				_avatar = value;
				OnPropertyChanged();
			}
		}


		private ICommand logoutCommand;
		public ICommand LogoutCommand
		{
			get { return logoutCommand; }
			set
			{
				if (Equals(logoutCommand, value))
					return;
				logoutCommand = value;
				OnPropertyChanged();
			}
		}

		public WordProfleViewModel()
		{
			LogoutCommand = new RelayCommand(
				async () =>
					{
						await SYRERIX.User.User.Instance.Logout();
						// The reset goes through the IoC instance rather than this object, and
						// happens before the Logout message fires, so listeners see the cleared
						// profile.
						IoC.Get<WordProfleViewModel>().Avatar = null;
						IoC.Get<WordProfleViewModel>().RealName = null;
						IoC.Messenger.Fire("Logout");}
				);
		}

		public override async System.Threading.Tasks.Task FetchData()
		{
			await System.Threading.Tasks.Task.Delay(0);

			if (RealName==null)
			{
				var user = SYRERIX.User.User.Instance;
				RealName = user.RealName;
				Avatar = user.Avatar;
			}
		}
	}
}
