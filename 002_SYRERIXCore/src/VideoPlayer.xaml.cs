using System;
using System.Windows;
using System.Windows.Controls;

namespace SYRERIX.Core
{
    /// <summary>
    /// Plays a video source; IsFullScreen maximizes the window that holds it.
    /// </summary>
    public partial class VideoPlayer : UserControl
    {
        public static readonly DependencyProperty SrcProperty =
            DependencyProperty.Register("Src", typeof(string), typeof(VideoPlayer), new PropertyMetadata(null, OnSrcChanged));

        private bool mPlaying;

        public VideoPlayer()
        {
            InitializeComponent();
        }

        public string Src
        {
            get => (string)GetValue(SrcProperty);
            set => SetValue(SrcProperty, value);
        }

        public bool IsFullScreen
        {
            get => Window.GetWindow(this)?.WindowState == WindowState.Maximized;
            set
            {
                var window = Window.GetWindow(this);
                if (window != null)
                {
                    window.WindowState = value ? WindowState.Maximized : WindowState.Normal;
                }
            }
        }

        private static void OnSrcChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var player = (VideoPlayer)d;
            player.Stop();
            player.media.Source = string.IsNullOrEmpty((string)e.NewValue) ? null : new Uri((string)e.NewValue);
        }

        private void Stop()
        {
            media.Stop();
            mPlaying = false;
            PlayButton.Content = "▶";
        }

        private void PlayButton_Click(object sender, RoutedEventArgs e)
        {
            if (mPlaying)
            {
                media.Pause();
                mPlaying = false;
                PlayButton.Content = "▶";
                return;
            }
            media.Play();
            mPlaying = true;
            PlayButton.Content = "❚❚";
        }

        private void FullScreenButton_Click(object sender, RoutedEventArgs e)
        {
            IsFullScreen = !IsFullScreen;
        }

        private void Media_MediaEnded(object sender, RoutedEventArgs e)
        {
            Stop();
        }
    }
}
