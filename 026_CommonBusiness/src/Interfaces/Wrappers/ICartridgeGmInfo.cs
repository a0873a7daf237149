/*
 * A change-notifying cartridge record from the GM layer. It holds the authentication status,
 * material id, batch and serial numbers, expiration date, several weight values, a weight counter
 * and an empty flag. Every member is settable.
 */
using System;
using System.ComponentModel;
using Common.Services;

namespace Common.Business.Interfaces.Wrappers;

public interface ICartridgeGmInfo : INotifyPropertyChanged
{
    public GmAuthenticationStatus AuthenticationStatus { get; set; }

    public int MaterialId { get; set; }

    public string BatchNumber { get; set; }

    public string SerialNumber { get; set; }

    public DateTime ExpirationDate { get; set; }

    public int InitialWeight { get; set; }

    public int ExtraWeight { get; set; }

    public int LeftoverWeight { get; set; }

    public int SelfWeight { get; set; }

    public int WeightCounter { get; set; }

    public bool IsEmpty { get; set; }
}
