/*
 * Hosts the media player window, binding it to the MediaPlayerViewModel resolved from IoC and
 * giving that view model a reference to the window. It can position the window from pixel
 * coordinates and forward a source to play. It also handles a routed command that either leaves
 * full screen or closes the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SYRERIX.Core
{
    /// <summary>
    /// Interaction logic for MediaPlayer.xaml
    /// </summary>
    public partial class MediaPlayer : Window
    {
        public MediaPlayer()
        {
            InitializeComponent();

            var viewModel = IoC.Get<MediaPlayerViewModel>();
            viewModel.SelfWindow = this;
            DataContext = viewModel;
        }

        public void MoveWindow(float x, float y, float width, float height)
        {
            int dpiX = (int)typeof(System.Windows.SystemParameters).GetProperty("DpiX", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null, null);
            int dpiY = (int)typeof(System.Windows.SystemParameters).GetProperty("Dpi", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null, null);

            // Pixel values are scaled by 96/dpi into device-independent units. For example, at 144
            // dpi, x = 300 gives Left = 300 × 96 / 144 = 200.
            Left = (double)(x * (96f / dpiX));
            Top = (double)(y * (96f / dpiY));
            Width = (double)(width * (96f / dpiX));
            Height = (double)(height * (96f / dpiY));
        }

        public void Play(string source)
        {
            IoC.Get<MediaPlayerViewModel>().Src = source;
        }

        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (WindowState == WindowState.Maximized)
            {
                player.IsFullScreen = false;
            } else
            {
                Close();
            }
        }
    }
}
