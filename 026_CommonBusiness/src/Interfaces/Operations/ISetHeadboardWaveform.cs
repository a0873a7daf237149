/*
 * Per-head waveform settings: a pulse count plus several timing fields. Each timing field is in
 * ten-nanosecond units, as its TenNs suffix shows.
 */
namespace Common.Business.Interfaces.Operations;

public interface ISetHeadboardWaveform
{
    #region //PropertyReferences

    int Head {get;set;}
    int NumPulses {get;set;}
    int Fall1TenNs {get;set;}
    int Dwell1TenNs {get;set;}
    int Delay1TenNs {get;set;}
    int Width2TenNs {get;set;}
    int Mn2TenNs {get;set;}
    int Hin2TenNs {get;set;}
    int StatesDelayTenNs {get;set;}
    #endregion //PropertyReferences
}
