/*
 * Material selection for MRW: whether to run HOW, an integer mode, and one material for each
 * channel.
 */
namespace Common.Business.Interfaces.Operations;

public interface IMrwSelectMaterials
{
    #region //PropertyReferences
    
    public bool RunHow { get; }
    
    public int Mode { get; }
    
    public int[] MaterialPerChannel { get; } //indexed by channel; array size = numberOfChannels
    
    #endregion //PropertyReferences
}
