/*
 * One printhead: its channel number, settable status, linked channel heater and material
 * reservoir, change notifications, JSON token updates and disposal.
 */
using System;
using System.ComponentModel;
using Common.Hardware.Printer;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Interfaces;

namespace Common.Hardware.Interfaces.Printer
{
    public interface IPrinthead : IUpdatable<JToken>, INotifyPropertyChanged, IDisposable
    {
        int Channel { get; }

        PrintheadStatus Status { get; set; }

        IChannelHeater Heater { get; }

        IChannelMaterialReservoirStatus MaterialReservoirStatus { get; }
    }
}
