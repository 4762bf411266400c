/*
 * Backs a detail view for one resource. It holds the resource's title, text and rewritten text,
 * renders the text in a WebBrowser, asks the Api for a rewrite by ResId, and sends either version
 * to IoC.Artist for insertion. ShowContent navigates the browser field directly, so that field
 * must be assigned first. Collect and back actions are forwarded to ParentViewModel, which must be
 * set before they are used.
 */
namespace SYRERIX.Core
{
	using System;
	using System.Threading.Tasks;
	using System.Windows.Input;
	using System.Windows.Controls;
	using SYRERIX.User;
	using SYRERIX.User.Models;

	public class ModuleDetailViewModel : BaseViewModel
	{
		private string _title;
		public string Title
		{
			get { return _title; }
			set
			{
				if (string.Equals(_title, value, StringComparison.Ordinal))
					return;
				_title = value;
				OnPropertyChanged();
			}
		}

		private string _content;
		public string Content
		{
			get { return _content; }
			set
			{
				if (string.Equals(_content, value, StringComparison.Ordinal))
					return;
				_content = value;
				// Changing the content also raises change notices for the two Word insertion
				// commands, so bindings re-read them; the cached command objects are not rebuilt.
				OnPropertyChanged(nameof(InsertTextToWord));
				OnPropertyChanged(nameof(InsertHtmlToWord));
				OnPropertyChanged();
			}
		}

		private string _contentWritten;
		public string ContentWritten
		{
			get { return _contentWritten; }
			set
			{
				if (string.Equals(_contentWritten, value, StringComparison.Ordinal))
					return;
				_contentWritten = value;
				OnPropertyChanged();
			}
		}


		private int _id;
		public int Id
		{
			get { return _id; }
			set
			{
				if (_id == value)
					return;
				_id = value;
				OnPropertyChanged();
			}
		}

		private int _resId;
		public int ResId
		{
			get { return _resId; }
			set
			{
				if (_resId == value)
					return;
				_resId = value;
				OnPropertyChanged();
			}
		}

		private bool _isLoading;
		public bool IsLoading
		{
			get { return _isLoading; }
			set
			{
				if (_isLoading == value)
					return;
				_isLoading = value;
				OnPropertyChanged();
			}
		}

		private bool _isExpanded;
		public bool IsExpanded
		{
			get { return _isExpanded; }
			set
			{
				if (_isExpanded == value)
					return;
				_isExpanded = value;
				// ListColumn is derived from IsExpanded, so its change is announced too: expanded
				// gives 1, collapsed gives 0.
				OnPropertyChanged(nameof(ListColumn));
				OnPropertyChanged();
			}
		}

		private ICommand insertText;
		public ICommand InsertText
		{
			get { return insertText; }
			set
			{
				if (Equals(insertText, value))
					return;
				insertText = value;
				OnPropertyChanged();
			}
		}

		private bool _isCollect;
		public bool IsCollect
		{
			get { return _isCollect; }
			set
			{
				if (_isCollect == value)
					return;
				_isCollect = value;
				OnPropertyChanged();
			}
		}

		private ICommand collectCommand;
		public ICommand CollectCommand
		{
			get { return collectCommand; }
			set
			{
				if (Equals(collectCommand, value))
					return;
				collectCommand = value;
				OnPropertyChanged();
			}
		}

		private IVideoParent _iVideoParent;
		public IVideoParent ParentViewModel
		{
			get { return _iVideoParent; }
			set
			{
				if (Equals(_iVideoParent, value))
					return;
				_iVideoParent = value;
				OnPropertyChanged();
			}
		}

		public int ListColumn
		{
			get { return IsExpanded ? 1 : 0; }
		}

		public ModuleDetailViewModel()
		{
			InsertText = new RelayParameterizedCommand(InsertTextToPPT);
			// The parameter is cast straight to int and passed to ParentViewModel.Collect, so the
			// binding must supply an int and ParentViewModel must already be set.
			CollectCommand = new RelayParameterizedCommand(paramter =>
			{
				ParentViewModel.Collect((int)paramter);
			});
		}

		private void InsertTextToPPT(object parameter)
		{
			// The parameter must be a bool: true inserts ContentWritten, false inserts Content;
			// nothing happens when IoC.Artist is null.
			var isWritten = (bool)parameter;
			IoC.Artist?.InsertText(isWritten?ContentWritten:Content);
		}


		public WebBrowser browser;

		public void ShowContent(string content)
		{
			// The fragment is wrapped in a minimal HTML page that declares UTF-8 before
			// navigating. The view is then reset to not loading and collapsed, and storing Content
			// refreshes the Word insertion commands.
			const string skeleton = @"<html xmlns='http://www.w3.org/1999/xhtml'><head><meta charset='utf-8'/></head>{0}</html>";
				browser.NavigateToString(string.Format(skeleton, content));
			IsLoading = false;
			IsExpanded = false;
			Content = content;
		}

		public async System.Threading.Tasks.Task<string> ReWrite()
		{
			// Starts from the current Content, so when the Api result is not OK the original text
			// is returned and stored as ContentWritten.
			var rewritten = Content;
			await RunCommand(() => IsLoading, async () =>
			{
				Result<SimpleContentObject> result = await Api.Instance.ReWrite(ResId);
				if (result.IsOK())
				{
					rewritten = result.Data.content;
				}
				});
			ContentWritten = rewritten;
			return rewritten;
		}

		internal void GoBack()
		{
			ParentViewModel.ShowDetail = false;
		}



		private RelayParameterizedCommand insertTextToWord;
		private RelayParameterizedCommand insertHtmlToWord;

		public ICommand InsertTextToWord
		{
			get { return insertTextToWord ?? (insertTextToWord = new RelayParameterizedCommand(PerformInsertTextToWord)); }
		}

		/// <summary>
		/// Unlike InsertText, this always inserts the original Content, never ContentWritten.
		/// </summary>
		private void PerformInsertTextToWord(object commandParameter)
		{
			IoC.Artist?.InsertText(Content);
		}

		public ICommand InsertHtmlToWord
		{
			get { return insertHtmlToWord ?? (insertHtmlToWord = new RelayParameterizedCommand(PerformInsertHtmlToWord)); }
		}

		private void PerformInsertHtmlToWord(object commandParameter)
		{
			IoC.Artist?.InsertHtml(Content);
		}
	}
}
