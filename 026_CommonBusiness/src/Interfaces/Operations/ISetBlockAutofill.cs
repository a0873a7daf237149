/*
 * Chooses whether block autofill is set for the odd channels and for the even channels.
 */
namespace Common.Business.Interfaces.Operations;

public interface ISetBlockAutofill
{
    #region //PropertyReferences

    bool OddChannels { get; }
    bool EvenChannels { get; }
    #endregion
}
