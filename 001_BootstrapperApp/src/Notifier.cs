using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace BootstrapperApp
{
    /// <summary>
    /// Base of the bindable state: sets a backing field and reports the named property as changed.
    /// </summary>
    public abstract class Notifier : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void SetNotifyingProperty<T>(Expression<Func<T>> property, ref T field, T value)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(((MemberExpression)property.Body).Member.Name));
        }
    }
}
