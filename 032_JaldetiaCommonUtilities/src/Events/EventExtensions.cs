/*
 * Provides RaiseEvent extensions that invoke a delegate only when it is non-null, so an event with
 * no subscribers is simply skipped.
 */
using System;

namespace Jaldetia.Common.Utilities.Events
{
    /// <summary>Raises events safely: a null (unsubscribed) event is skipped.</summary>
    public static class EventExtensions
    {
        /// <summary>
        /// A null delegate does nothing instead of throwing NullReferenceException.
        /// </summary>
        public static void RaiseEvent(this Action handler)
        {
            handler?.Invoke();
        }

        /// <summary>
        /// Passes EventArgs.Empty when no arguments are supplied.
        /// </summary>
        public static void RaiseEvent(this EventHandler handler, object sender)
        {
            handler?.Invoke(sender, EventArgs.Empty);
        }

        public static void RaiseEvent(this EventHandler handler, object sender, EventArgs e)
        {
            handler?.Invoke(sender, e);
        }

        public static void RaiseEvent<T>(this EventHandler<T> handler, object sender, T e)
        {
            handler?.Invoke(sender, e);
        }
    }

    /// <summary>Raises events of type <see cref="Action{T}"/> safely.</summary>
    public static class ActionEventExtensions
    {
        /// <summary>
        /// Same null check for single-argument Action delegates.
        /// </summary>
        public static void RaiseEvent<T>(this Action<T> handler, T argument)
        {
            handler?.Invoke(argument);
        }
    }
}
