/*
 * Code-behind for the audio panel. A host can switch its view model to songs, and stop every sound
 * when the panel is left.
 */
using System.Windows;
using System.Windows.Controls;
using SYRERIX.User;

namespace SYRERIX.Core
{
    /// <summary>
    /// Interaction logic for AudioPanel.xaml
    /// </summary>
    public partial class AudioPanel
    {
        public AudioPanel()
        {
            InitializeComponent();
        }

        public void SetSongType()
        {
            mViewModel.Type = ResourceType.Song;
        }

        public void Leave()
        {
            mViewModel.StopAllSounds();
        }
    }
}
