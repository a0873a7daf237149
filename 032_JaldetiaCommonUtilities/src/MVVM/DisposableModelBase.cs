using System;

namespace Jaldetia.Common.Utilities.MVVM
{
    /// <summary>A <see cref="ModelBase"/> with the dispose pattern.</summary>
    public abstract class DisposableModelBase : ModelBase, IDisposable
    {
        private bool _disposed;

        public void Dispose()
        {
            if (this._disposed)
            {
                return;
            }

            this.Dispose(true);
            this._disposed = true;
            GC.SuppressFinalize(this);
        }

        /// <summary>Releases the resources of the derived class when <paramref name="disposing"/> is true.</summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>Throws <see cref="ObjectDisposedException"/> once this object has been disposed.</summary>
        protected void ThrowOnDisposed()
        {
            if (this._disposed)
            {
                throw new ObjectDisposedException(this.GetType().Name);
            }
        }
    }
}
