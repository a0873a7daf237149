/*
 * A settable intensity value for the main UV source.
 */
namespace Common.Business.Interfaces.Operations;
public interface ISetMainUvIntensity {
    #region //PropertyReferences
    int Intensity { get; set; }
    #endregion //PropertyReferences
}
