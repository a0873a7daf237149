/*
 * Carries one boolean outcome to event handlers, fixed when the object is constructed.
 */
using System;

namespace Common.Business
{
    public class BooleanEventArgs : EventArgs
    {
        public bool Result { get; private set; }
        public BooleanEventArgs(bool result)
        {
            Result = result;
        }
    }
}
