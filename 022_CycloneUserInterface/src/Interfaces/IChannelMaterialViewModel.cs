/*
 * Describes one cartridge channel's material: an editable name and enabled flag, and a read-only
 * cure factor.
 */
using System;
using System.ComponentModel;

namespace Cyclone.UserInterface.Interfaces;

public interface IChannelMaterialViewModel : INotifyPropertyChanged, IDisposable
{
    int Cartridge { get; }

    string Name { get; set; }

    float CureFactor { get; }
    bool Enabled { get; set; }
}
