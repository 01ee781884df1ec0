/*
 * Base class for bindable objects that tracks whether any property was edited. Every property
 * setter goes through SetProperty, which raises PropertyChanged and, unless told otherwise, sets
 * IsModified. Modified is raised whenever IsModified is set to true, which lets parents and
 * commands react to edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Mirolor.Client.Ui
{
    internal class ObservableView : INotifyPropertyChanged
    {
        private bool isModified;
        public bool IsModified
        {
            get => isModified;
            set => SetProperty(ref isModified, value, nameof(IsModified));
        }

        public event PropertyChangedEventHandler Modified;
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T field, T newValue, [CallerMemberName] string propertyName = null, bool notifyModified = true)
        {
            // IsModified passes even when unchanged, so setting it to true again raises Modified
            // again. For example, changing Name from "a" to "b" raises PropertyChanged("Name"),
            // then sets IsModified, which raises PropertyChanged("IsModified") and Modified.
            // Setting IsModified to false raises only PropertyChanged.
            if (!EqualityComparer<T>.Default.Equals(field, newValue) || nameof(IsModified) == propertyName)
            {
                field = newValue;

                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

                if (nameof(IsModified) != propertyName)
                {
                    if (notifyModified)
                    {
                        IsModified = true;
                    }
                }
                else if (IsModified)
                {
                    Modified?.Invoke(this, new PropertyChangedEventArgs(propertyName));
                }
                // Returns true when the value was stored, and false when it was equal and nothing
                // was raised.
                return true;
            }
            return false;
        }
    }
}
