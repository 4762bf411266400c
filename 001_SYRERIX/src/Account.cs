/*
 * Profile entry: a task pane showing Core.Account, open to the Member role and titled with the
 * localized PROFILE text.
 */
using SYRERIX.Core;
using CorePanel = SYRERIX.Core.Account;
using Core = SYRERIX.Core;
using SYRERIX.Localization;
using System.Windows.Controls;
using System.Windows.Forms;
using SYRERIX.User.Role;

namespace SYRERIX
{
    public class Account : TaskPanelControllor<CorePanel, Member>
    {
        public override string Title { get; set; } = Localize.Get("PROFILE");
    }
}
