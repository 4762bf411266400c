/*
 * Backs a text rewriting panel. Rewrite first checks IsRewritable against the user's remaining
 * character allowance, then sends Original to Api.Instance.RewriteExtr. On success it subtracts
 * the text's length from both this view model's RewriteCharacterCount and the shared User
 * instance, and stores the returned text in ReWrittenText. InsertText hands either text to
 * IoC.Artist, and BuyCommand opens the Premium dialog. Init should run before Count is shown,
 * because RewriteCharacterCount is copied from User only there.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using SYRERIX.User;
using SYRERIX.User.Models;

namespace SYRERIX.Core
{
    public class RewriteViewModel : BaseResourcesViewModel
    {

        #region private

        private bool isLoading;

        private string original = @"Hello";

        private int rewriteCharacterCount;

        private string reWrittenText;

        private RelayParameterizedCommand insertText;

        private RelayParameterizedCommand buyCommand;

        #endregion

        public bool IsLoading
        {
            get
            {
                return this.isLoading;
            }
            set
            {
                if (this.isLoading == value)
                {
                    return;
                }

                this.isLoading = value;
                this.OnPropertyChanged("IsLoading");
            }
        }
        public string Original
        {
            get
            {
                return this.original;
            }

            set
            {
                if (string.Equals(this.original, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.original = value;
                // Capacity and IsRewritable are computed from Original, so they are announced with
                // it. InsertText is also raised so that bindings re-read that command property.
                this.OnPropertyChanged("Capacity");
                this.OnPropertyChanged("IsRewritable");
                this.OnPropertyChanged("InsertText");
                this.OnPropertyChanged("Original");
            }
        }

        public string Capacity
        {
            get
            {
                // A null Original counts as zero characters, so the template is filled with 0
                // instead of throwing.
                int count = 0;
                if (this.Original != null)
                {
                    count = this.Original.Length;
                }

                return string.Format(Localization.Localize.Get("CAPACITY"), count);
            }
        }

        public int RewriteCharacterCount
        {
            get
            {
                return this.rewriteCharacterCount;
            }
            set
            {
                if (this.rewriteCharacterCount == value)
                {
                    return;
                }

                this.rewriteCharacterCount = value;
                // Count formats this number, so it is refreshed whenever the number changes.
                this.OnPropertyChanged("Count");
                this.OnPropertyChanged("RewriteCharacterCount");
            }
        }

        public string Count
        {
            get
            {
                int count = this.RewriteCharacterCount;

                return string.Format(Localization.Localize.Get("REWRITE_COUNT"), count);
            }
        }

        /// <summary>
        /// This copies the allowance from the shared User instance. Later changes to User reach
        /// this copy only through Rewrite.
        /// </summary>
        public void Init()
        {
            this.RewriteCharacterCount = User.User.Instance.RewriteCharacterCount;
        }

        public string ReWrittenText
        {
            get
            {
                return this.reWrittenText;
            }

            set
            {
                if (string.Equals(this.reWrittenText, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.reWrittenText = value;
                this.OnPropertyChanged("IsReadyToImport");
                this.OnPropertyChanged("InsertText");
                this.OnPropertyChanged("ReWrittenText");
            }
        }

        public bool IsRewritable
        {
            get
            {
                int count = 0;
                if (this.Original != null)
                {
                    count = this.Original.Length;
                }
                // The check uses the shared User count, not this view model's copy. Original
                // "Hello" has 5 characters, so it passes with 10 left and fails with 3. An empty
                // or null Original never passes.
                int total = User.User.Instance.RewriteCharacterCount;

                return count > 0 && total >= count;
            }
        }

        public bool IsReadyToImport
        {
            get
            {
                return this.ReWrittenText != null && this.ReWrittenText.Length > 0;
            }
        }

        /// <summary>
        /// Returns null when the text is not rewritable and also when the API reports failure; only
        /// an OK result returns the new text.
        /// </summary>
        public async Task<string> Rewrite()
        {
            string rewritten = null;

            if (!this.IsRewritable)
            {
                return rewritten;
            }

            await this.RunCommand(() => this.IsLoading, async () =>
            {
                var result = await Api.Instance.RewriteExtr(this.Original);

                if (result.IsOK())
                {
                    // Both counters drop by Original's length, read after the request completes.
                    // With 10 left and "Hello", each becomes 5, which keeps the local copy and the
                    // User instance aligned.
                    this.RewriteCharacterCount -= this.Original.Length;
                    User.User.Instance.RewriteCharacterCount -= this.Original.Length;

                    rewritten = result.Data.content;
                    this.ReWrittenText = rewritten;
                }
                else
                {
                    // A failed request shows the API message in an error box and leaves
                    // ReWrittenText unchanged.
                    MessageBox.Show(result.Message, null, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            });

            return rewritten;
        }

        public ICommand InsertText
        {
            get
            {
                return this.insertText ?? (this.insertText = new RelayParameterizedCommand(this.PerformInsertText));
            }
        }

        private void PerformInsertText(object commandParameter)
        {
            // The parameter must be a boxed bool: true inserts ReWrittenText and false inserts
            // Original. Null or any other type throws on unboxing.
            bool isRewritten = (bool)commandParameter;
            // Nothing is inserted when IoC.Artist is null.
            IoC.Artist?.InsertText(isRewritten ? this.ReWrittenText : this.Original);
        }

        public ICommand BuyCommand
        {
            get
            {
                return this.buyCommand ?? (this.buyCommand = new RelayParameterizedCommand(this.Buy));
            }
        }

        private void Buy(object commandParameter)
        {
            var premium = new Premium();

            // Before the dialog opens, this clears any SubPage that an earlier payment left on the
            // PremiumViewModel instance IoC returns.
            IoC.Get<PremiumViewModel>().SubPage = null;

            premium.ShowDialog();
        }
    }


}
