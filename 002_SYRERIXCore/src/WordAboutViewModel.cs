/*
 * Backs an About window: it keeps the window given to its constructor so CloseCommand can close
 * it, and exposes a caption height plus version and description texts that are set once at
 * construction. It also provides a lazily created command that passes a fixed help address to
 * Process.Start.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace SYRERIX.Core
{
    public class WordAboutViewModel : BaseViewModel
    {
        /// <summary>
        /// The window this view model controls; CloseCommand closes exactly this instance.
        /// </summary>
        private Window mWindow;

        #region Command

        private ICommand closeCommand;

        public ICommand CloseCommand
        {
            get { return closeCommand; }
            set
            {
                if (Equals(closeCommand, value))
                    return;
                closeCommand = value;
                OnPropertyChanged();
            }
        }

        #endregion

        /// <summary>
        /// The caption height starts at 40 and raises a notification only when a different value is
        /// assigned.
        /// </summary>
        private double captionHeight = 40;

        public double CaptionHeight
        {
            get { return captionHeight; }
            set
            {
                if (captionHeight == value)
                    return;
                captionHeight = value;
                OnPropertyChanged();
            }
        }

        #region Bindings
        
        private string mVersionText;
        public string VersionText
        {
            get => mVersionText;
            set
            {
                // An ordinal comparison skips the notification when the text is unchanged, and it
                // also treats two nulls as equal.
                if (string.Equals(mVersionText, value, StringComparison.Ordinal))
                    return;

                mVersionText = value;
                OnPropertyChanged();
            }
        }
        private string mDescription;
        public string Description
        {
            get => mDescription;
            set
            {
                if (string.Equals(mDescription, value, StringComparison.Ordinal))
                    return;

                mDescription = value;
                OnPropertyChanged();
            }
        }
        #endregion

        public WordAboutViewModel(Window window)
        {
            mWindow = window;

            #region Command

            // The lambda captures mWindow, so closing depends on the window passed to the
            // constructor.
            CloseCommand = new RelayCommand(() => { mWindow.Close(); });

            #endregion
            // The version and description are fixed strings assigned once here, and nothing else
            // in this class changes them.
            VersionText = "Version 1.0.0";
            Description = "示例科技®品牌旗下产品，产品基于WPS和Office的插件，老师可以直接在PPT或word中制作课程思政。教育是国之大计、党之大计，教育是民生之首，是强国之基，承担着立德树人的根本任务。总书记强调，要挖掘其他课程和教学方式中蕴含的思想政治教育资源，实现全员全程全方位育人。既要有惊涛拍岸的声势，也要有润物无声的效果，这是教育之道。立德树人、铸魂育人！";
        }

        private RelayParameterizedCommand openHelpLink;

        public ICommand OpenHelpLink
        {
            get
            {
                // The command is created on the first read and cached in openHelpLink, so later
                // reads return the same instance.
                return openHelpLink ?? (openHelpLink = new RelayParameterizedCommand(
                           PerformOpenHelpLink));
            }
        }

        /// <summary>
        /// The command parameter is ignored, and every call opens the same help address.
        /// </summary>
        private void PerformOpenHelpLink(object commandParameter)
        {
            Process.Start("https://docs.vendor.example/help");
        }
    }
}
