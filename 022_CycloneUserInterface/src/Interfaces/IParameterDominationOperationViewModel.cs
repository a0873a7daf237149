/*
 * An operation view model that produces an IOperationConfiguration when given both its own index
 * and the next index.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Cyclone.UserInterface.Interfaces.Operations;
using System;
using System.ComponentModel;

namespace Cyclone.UserInterface.Interfaces
{
    public interface IParameterDominationOperationViewModel : IOperationViewModel, INotifyPropertyChanged, IDisposable
    {
        IOperationConfiguration CreateConfiguration(int index, int nextIndex);
    }
}
