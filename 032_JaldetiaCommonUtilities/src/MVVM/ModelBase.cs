using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Jaldetia.Common.Utilities.MVVM
{
    /// <summary>Base of models and view models: raises <see cref="PropertyChanged"/>.</summary>
    public abstract class ModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for <paramref name="propertyName"/>, the calling member when omitted;
        /// an empty name means that every property may have changed.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Raises PropertyChanged for <paramref name="propertyName"/>, then for <paramref name="expression"/>.</summary>
        protected void NotifyPropertyChanged(string propertyName, string expression)
        {
            this.NotifyPropertyChanged(propertyName);
            this.NotifyPropertyChanged(expression);
        }

        /// <summary>Raises PropertyChanged for the property that <paramref name="property"/> reads.</summary>
        protected void NotifyPropertyChanged<T>(Expression<Func<T>> property)
        {
            this.NotifyPropertyChanged(((MemberExpression)property.Body).Member.Name);
        }
    }
}
