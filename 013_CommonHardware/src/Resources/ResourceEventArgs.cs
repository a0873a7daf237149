/*
 * Event arguments that carry a single resource of any type. The setter is private, so the value is
 * fixed by the constructor.
 */
using System;

namespace Common.Hardware.Resources
{
    public class ResourceEventArgs<T> : EventArgs
    {
        #region Constructors

        public ResourceEventArgs(T resource)
        {
            Resource = resource;
        }

        #endregion Constructors

        #region Methods

        #region Properties

        public T Resource { get; private set; }

        #endregion Properties

        #endregion Methods
    }
}
