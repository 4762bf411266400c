/*
 * Wraps one media element and a play/pause button. Visibility changes, Src changes and the buttons
 * all end in Play, Stop or Pause, which keep mPlaying and the glyph in step with the media. A new
 * Src stops the old video first and starts the new one only while the control is visible.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SYRERIX.Core
{
    /// <summary>
    /// Plays its video source while it is shown and stops when hidden, so hiding a detail or
    /// closing the player stops the sound; IsFullScreen maximizes the window that holds it.
    /// </summary>
    public partial class VideoPlayer : UserControl
    {
        public static readonly DependencyProperty SrcProperty =
            DependencyProperty.Register("Src", typeof(string), typeof(VideoPlayer), new PropertyMetadata(null, OnSrcChanged));

        /// <summary>
        /// True while playing; the button click reads it to choose between pausing and playing.
        /// </summary>
        private bool mPlaying;

        public VideoPlayer()
        {
            InitializeComponent();
            IsVisibleChanged += (sender, e) =>
            {
                if (IsVisible) Play();
                else Stop();
            };
        }

        public string Src
        {
            get => (string)GetValue(SrcProperty);
            set => SetValue(SrcProperty, value);
        }

        public bool IsFullScreen
        {
            // False when the control sits in no window, since GetWindow then gives null.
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
            // An empty Src clears the source, so the Play that follows does nothing. Any other
            // text must be an absolute address, or new Uri throws.
            player.media.Source = string.IsNullOrEmpty((string)e.NewValue) ? null : new Uri((string)e.NewValue);
            if (player.IsVisible) player.Play();
        }

        private void Play()
        {
            if (media.Source == null) return;
            media.Play();
            mPlaying = true;
            PlayButton.Content = "❚❚";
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
                // Pause keeps the position, so the next click resumes. Stop, used on hide, on end
                // and on a new source, rewinds to the start.
                media.Pause();
                mPlaying = false;
                PlayButton.Content = "▶";
                return;
            }
            Play();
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
