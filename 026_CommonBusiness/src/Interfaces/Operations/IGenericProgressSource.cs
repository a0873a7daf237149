/*
 * An internal contract for types that publish generic progress updates through one event.
 */
using Common.Services;

namespace Common.Business.Interfaces.Operations;

internal interface IGenericProgressSource
{
    #region //EventReferences

    event EventHandler<GenericProgressEventArgs> GenericProgressEvent;

    #endregion //EventReferences
}
