/*
 * Holds one cartridge's genuine-material values in properties that notify on every assignment. It
 * tracks the remaining material through a weight counter that consumption reduces. Every setter
 * goes through Set, so listeners see each change as it happens, including the counter changes made
 * by UpdateConsumption.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Common.Business.Interfaces.Wrappers;
using Common.Services;

namespace Common.Business.Wrappers
{
    /// <summary>
    /// Genuine-material data of one cartridge; every change raises PropertyChanged.
    /// </summary>
    public class CartridgeGmInfo : ICartridgeGmInfo
    {
        private GmAuthenticationStatus _authenticationStatus;
        private int _materialId;
        private string _batchNumber;
        private string _serialNumber;
        private DateTime _expirationDate;
        private int _initialWeight;
        private int _extraWeight;
        private int _leftoverWeight;
        private int _selfWeight;
        private int _weightCounter;
        private bool _isEmpty;

        public event PropertyChangedEventHandler PropertyChanged;

        public GmAuthenticationStatus AuthenticationStatus { get => _authenticationStatus; set => Set(ref _authenticationStatus, value); }

        public int MaterialId { get => _materialId; set => Set(ref _materialId, value); }

        public string BatchNumber { get => _batchNumber; set => Set(ref _batchNumber, value); }

        public string SerialNumber { get => _serialNumber; set => Set(ref _serialNumber, value); }

        public DateTime ExpirationDate { get => _expirationDate; set => Set(ref _expirationDate, value); }

        public int InitialWeight { get => _initialWeight; set => Set(ref _initialWeight, value); }

        public int ExtraWeight { get => _extraWeight; set => Set(ref _extraWeight, value); }

        public int LeftoverWeight { get => _leftoverWeight; set => Set(ref _leftoverWeight, value); }

        public int SelfWeight { get => _selfWeight; set => Set(ref _selfWeight, value); }

        public int WeightCounter { get => _weightCounter; set => Set(ref _weightCounter, value); }

        public bool IsEmpty { get => _isEmpty; set => Set(ref _isEmpty, value); }

        /// <summary>
        /// Takes the consumed milligrams off the weight counter; false (counter at 0) when it held less.
        /// </summary>
        public bool UpdateConsumption(int milligramsConsumed)
        {
            // Example: with the counter at 500, consuming 200 leaves 300 and returns true, while
            // consuming 600 sets 0 and returns false. Consuming exactly 500 leaves 0 and still
            // returns true.
            var fits = milligramsConsumed <= WeightCounter;
            // Written through the property setter, so each call raises PropertyChanged for
            // WeightCounter, even when the value stays the same.
            WeightCounter = fits ? WeightCounter - milligramsConsumed : 0;
            return fits;
        }

        /// <summary>
        /// There is no equality check, so assigning the same value still raises the event.
        /// CallerMemberName supplies the calling property's name, so each setter reports itself.
        /// </summary>
        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
