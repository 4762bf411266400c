/*
 * Backs an About window by keeping the window it was built with so a relay command can close it.
 * It also exposes caption height, version text and description as bindable values, and lazily
 * builds a command that passes a fixed help address to Process.Start. Each setter compares with
 * the stored value first and raises a change notification only when the value really changes.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace SYRERIX.Core
{
    public class AboutViewModel : BaseViewModel
    {
	    /// <summary>
	    /// CloseCommand's lambda reads this field when it runs, so a null window passed to the
	    /// constructor only fails once the command is executed.
	    /// </summary>
	    private Window mWindow;

        private ICommand closeCommand;
        public ICommand CloseCommand
        {
            get => closeCommand;
            set
            {
                // Skipping an equal value keeps bindings from receiving a change event when
                // nothing changed; every setter in this class follows the same guard.
                if (Equals(closeCommand, value))
                    return;
                closeCommand = value;
                OnPropertyChanged();
            }
        }

        private double captionHeight = 40.0;
        public double CaptionHeight
        {
            get => captionHeight;
            set
            {
                // This is an exact double comparison, so 40.0 set over 40.0 is skipped, but
                // 40.0000001 counts as a change.
                if (captionHeight == value)
                    return;
                captionHeight = value;
                OnPropertyChanged();
            }
        }

        private string versionText;
        public string VersionText
        {
            get => versionText;
            set
            {
                if (string.Equals(versionText, value, StringComparison.Ordinal))
                    return;
                versionText = value;
                OnPropertyChanged();
            }
        }

        private string description;
        public string Description
        {
            get => description;
            set
            {
                if (string.Equals(description, value, StringComparison.Ordinal))
                    return;
                description = value;
                OnPropertyChanged();
            }
        }

        public AboutViewModel(Window window)
        {
            mWindow = window;
            CloseCommand = new RelayCommand(() => { mWindow.Close(); });

            // The embedded newline makes a bound text element show the name and the version on two
            // lines.
            VersionText = "思政易2021\nVersion 1.0.0";
            Description = "思政易是明远教育®品牌旗下产品，产品基于WPS和Office的插件，老师可以直接在PPT或word中制作课程思政。教育是国之大计、党之大计，教育是民生之首，是强国之基，承担着立德树人的根本任务。总书记强调，要挖掘其他课程和教学方式中蕴含的思想政治教育资源，实现全员全程全方位育人。既要有惊涛拍岸的声势，也要有润物无声的效果，这是教育之道。立德树人、铸魂育人！";
        }


        private RelayParameterizedCommand openHelpLink;
        public ICommand OpenHelpLink
        {
            get
            {
                // The command is created on the first read and the same instance is returned
                // afterwards; the parameter it passes to PerformOpenHelpLink is ignored there.
                return openHelpLink
    	               ?? (openHelpLink = new RelayParameterizedCommand(
    		               PerformOpenHelpLink));
            }
        }

        private void PerformOpenHelpLink(object commandParameter)
        {
            Process.Start("https://help.example/help");
        }

    }
}
