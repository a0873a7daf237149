/*
 * Declares primitive mode entry and exit with CanEnter and CanLeave checks, a read-only Status,
 * and a property change event that carries values.
 */
using Common.Hardware;
using Common.Services;
using System;

namespace Common.Business.Interfaces.Managers
{
    public interface IPrimitiveModeManager : IManager
    {
        event EventHandler<PropertyChangedWithValueEventArgs> WithValuePropertyChanged;

        PrimitiveModeManagerStatus Status { get; }

        bool CanEnterPrimitiveMode();

        bool CanLeavePrimitiveMode();

        void EnterPrimitiveMode();

        void LeavePrimitiveMode();
    }
}
