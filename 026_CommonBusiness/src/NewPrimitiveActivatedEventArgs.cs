/*
 * Carries an alias string for event handlers; only the constructor sets it.
 */
using System;

namespace Common.Business
{
    public class NewPrimitiveActivatedEventArgs : EventArgs
    {
        public NewPrimitiveActivatedEventArgs(string alias)
        {
            Alias = alias;
        }
        public string Alias { get; private set; }
    }
}
