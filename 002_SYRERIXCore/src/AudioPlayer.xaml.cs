/*
 * A play/stop toggle over one media element. A click while playing stops. Otherwise PlayCommand
 * runs with this player first, the source is loaded from Src if none is set yet, and playback
 * starts. Reaching the end resets the player just as a stop does.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SYRERIX.Core
{
    /// <summary>
    /// Plays one audio source; starting it runs PlayCommand with the player, so the owner can stop
    /// the one that played before.
    /// </summary>
    public partial class AudioPlayer : UserControl
    {
        public static readonly DependencyProperty SrcProperty =
            DependencyProperty.Register("Src", typeof(string), typeof(AudioPlayer), new PropertyMetadata(null));

        public static readonly DependencyProperty PlayCommandProperty =
            DependencyProperty.Register("PlayCommand", typeof(ICommand), typeof(AudioPlayer), new PropertyMetadata(null));

        /// <summary>
        /// The toggle state: PlayButton_Click sets it and TryStop clears it.
        /// </summary>
        private bool mPlaying;

        public AudioPlayer()
        {
            InitializeComponent();
        }

        public string Src
        {
            get => (string)GetValue(SrcProperty);
            set => SetValue(SrcProperty, value);
        }

        public ICommand PlayCommand
        {
            get => (ICommand)GetValue(PlayCommandProperty);
            set => SetValue(PlayCommandProperty, value);
        }

        /// <summary>
        /// Stop rewinds the media, so a stopped player starts from the beginning next time, and the
        /// glyph goes back to play.
        /// </summary>
        public void TryStop()
        {
            media.Stop();
            mPlaying = false;
            PlayButton.Content = "▶";
        }

        private void PlayButton_Click(object sender, RoutedEventArgs e)
        {
            if (mPlaying)
            {
                TryStop();
                return;
            }
            PlayCommand?.Execute(this);
            // Src is read only while no source is loaded, so later plays reuse the first Uri, and
            // new Uri needs an absolute address.
            if (media.Source == null && !string.IsNullOrEmpty(Src))
            {
                media.Source = new Uri(Src);
            }
            media.Play();
            mPlaying = true;
            PlayButton.Content = "■";
        }

        private void Media_MediaEnded(object sender, RoutedEventArgs e)
        {
            TryStop();
        }
    }
}
