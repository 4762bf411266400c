/*
 * Provides a detail view model whose only wired command is Back. When Back runs, it looks up the
 * VideoViewModel through the IoC container and clears that model's ShowDetail flag. The other
 * three commands and the text fields stay null unless something assigns them through their public
 * setters. Id starts at 1 and HasComment at true, so a bound view shows those states without any
 * setup. Every setter raises a change notification only when the new value differs from the stored
 * one.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace SYRERIX.Core
{
    public class DesignVideoDetailViewModel : BaseViewModel
    {
        private ICommand backCommand;
        private ICommand noteCommand;
        private ICommand collectCommand;
        private ICommand insertCommand;
        private string source;
        private string title;
        private string content;
        /// <summary>
        /// Starts at 1 rather than 0, so a binding sees a nonzero id before anything is assigned.
        /// </summary>
        private int id = 1;
        private bool isFavorited;
        /// <summary>
        /// Starts true, so the comment state reads as present until a setter clears it.
        /// </summary>
        private bool hasComment = true;

        public DesignVideoDetailViewModel()
        {
            // The VideoViewModel is fetched when the command runs, not when this object is built,
            // so the container only has to supply it by the time Back is used; clearing its
            // ShowDetail is the command's whole effect.
            BackCommand = new RelayCommand(() => { IoC.Get<VideoViewModel>().ShowDetail = false; });
        }
        public ICommand BackCommand
        {
            get => backCommand;
            set
            {
                // Assigning a command that Equals the stored one raises no notification, so
                // re-setting the same instance is silent.
                if (Equals(backCommand, value))
                    return;
                backCommand = value;
                OnPropertyChanged();
            }
        }

        public ICommand NoteCommand
        {
            get => noteCommand;
            set
            {
                if (Equals(noteCommand, value))
                    return;
                noteCommand = value;
                OnPropertyChanged();
            }
        }

        public ICommand CollectCommand
        {
            get => collectCommand;
            set
            {
                if (Equals(collectCommand, value))
                    return;
                collectCommand = value;
                OnPropertyChanged();
            }
        }

        public ICommand InsertCommand
        {
            get => insertCommand;
            set
            {
                if (Equals(insertCommand, value))
                    return;
                insertCommand = value;
                OnPropertyChanged();
            }
        }

        public string Source
        {
            get => source;
            set
            {
                // The comparison is ordinal, so strings that differ only in case still count as a
                // change. Two nulls compare equal, so setting null twice notifies only once.
                if (string.Equals(source, value, StringComparison.Ordinal))
                    return;
                source = value;
                OnPropertyChanged();
            }
        }

        public string Title
        {
            get => title;
            set
            {
                if (string.Equals(title, value, StringComparison.Ordinal))
                    return;
                title = value;
                OnPropertyChanged();
            }
        }

        public string Content
        {
            get => content;
            set
            {
                if (string.Equals(content, value, StringComparison.Ordinal))
                    return;
                content = value;
                OnPropertyChanged();
            }
        }

        public int Id
        {
            get => id;
            set
            {
                if (id == value)
                    return;
                id = value;
                OnPropertyChanged();
            }
        }

        public bool IsFavorited
        {
            get => isFavorited;
            set
            {
                if (isFavorited == value)
                    return;
                isFavorited = value;
                OnPropertyChanged();
            }
        }

        public bool HasComment
        {
            get => hasComment;
            set
            {
                if (hasComment == value)
                    return;
                hasComment = value;
                OnPropertyChanged();
            }
        }

    }
}
