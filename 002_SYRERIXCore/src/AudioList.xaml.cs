/*
 * User control for a list of audio resources. The host binds Items to a collection of resource
 * view models and binds UnloadCommand to what should run when the player unloads.
 * AudioPlayer_Unloaded runs that command with a null parameter.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;

namespace SYRERIX.Core
{
    /// <summary>
    /// Interaction logic for AudioList.xaml
    /// </summary>
    public partial class AudioList : UserControl
    {
        /// <summary>
        /// Defaults to null, so an unbound command is skipped by the null-conditional call in the
        /// unload handler.
        /// </summary>
        public static readonly DependencyProperty UnloadCommandProperty =
            DependencyProperty.Register("UnloadCommand", typeof(ICommand),
            typeof(AudioList), new PropertyMetadata(null));

        public static readonly DependencyProperty ItemsProperty =
            DependencyProperty.Register("Items", typeof(ObservableCollection<ResourceViewModel>),
            typeof(AudioList), new PropertyMetadata(null));

        public AudioList()
        {
            InitializeComponent();
        }

        // MediaPlayer Control
        public ICommand UnloadCommand
        {
            get => (ICommand)GetValue(UnloadCommandProperty);
            set => SetValue(UnloadCommandProperty, value);
        }

        private void AudioPlayer_Unloaded(object sender, RoutedEventArgs e)
        {
            // Does nothing when no command is bound, and CanExecute is not consulted before
            // Execute.
            UnloadCommand?.Execute(null);
        }

        // Resource Control
        public ObservableCollection<ResourceViewModel> Items
        {
            get => (ObservableCollection<ResourceViewModel>)GetValue(ItemsProperty);
            set => SetValue(ItemsProperty, value);
        }
    }
}
