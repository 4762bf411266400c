/*
 * Profile panel task pane, gated by the Member role, with a fixed literal title and a default
 * width of 500 instead of the base 345.
 */
using SYRERIX.Core;
using SYRERIX.Localization;
using SYRERIX.User.Role;
using Microsoft.Office.Tools;
using System.Windows.Forms;
using System.Windows.Forms.Integration;


namespace WordRewriter
{
    public class WordProfile : TaskPanelControllor<WordProflePanel, Member>
    {
        public override string Title => "个人中心";

        public override int DefaultWidth { get; set; } = 500;
    }
}
