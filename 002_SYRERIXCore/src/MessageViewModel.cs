/*
 * Holds one chat entry: its role, text, an Id and a Done flag. Each setter ignores a value equal
 * to the current one, using ordinal comparison for strings, and otherwise stores it and raises a
 * change notification under the property's own name.
 */
using System;

namespace SYRERIX.Core
{
    public class MessageViewModel : BaseViewModel
    {
        string role;
        public string Role
        {
            get => this.role;
            set
            {
                if (string.Equals(this.role, value, StringComparison.Ordinal))
                    return;
                this.role = value;
                OnPropertyChanged("Role");
            }
        }

        /// <summary>
        /// Rewritten for every streamed delta and cursor blink, so each change notifies bindings.
        /// </summary>
        string content;
        public string Content
        {
            get => this.content;
            set
            {
                if (string.Equals(this.content, value, StringComparison.Ordinal))
                    return;
                this.content = value;
                OnPropertyChanged("Content");
            }
        }

        /// <summary>
        /// Used as a lookup key, so it should be unique within a message list.
        /// </summary>
        int id;
        public int Id
        {
            get => this.id;
            set
            {
                if (this.id == value)
                    return;
                this.id = value;
                OnPropertyChanged("Id");
            }
        }

        /// <summary>
        /// False while an assistant reply is still streaming.
        /// </summary>
        bool done;
        public bool Done
        {
            get => this.done;
            set
            {
                if (this.done == value)
                    return;
                this.done = value;
                OnPropertyChanged("Done");
            }
        }
    }
}
