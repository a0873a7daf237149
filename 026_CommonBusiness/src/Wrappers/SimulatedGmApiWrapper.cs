/*
 * Builds a simulated set of cartridge material records from a CSV file, so callers can use the
 * cartridge wrapper interface without hardware. The constructor reads the file once into an array
 * sized by the machine's cartridge list, and the per-cartridge methods index that array by
 * cartridge number. If the file can't be read, each slot gets a blank record and the wrapper stays
 * uninitialized. Otherwise each parsed row fills its slot and the wrapper is marked initialized.
 * Consumption, emptying, clearing and authentication then change these shared records in place.
 */
using System;
using System.IO;
using Common.Business.Interfaces.Wrappers;
using Common.Services;
using Jaldetia.Common.Utilities.Logging;
using System.Globalization;

namespace Common.Business.Wrappers
{
    public class SimulatedGmApiWrapper : ISimulatedGmApiWrapper
    {
        private readonly int _cartridgeCount;
        private readonly string _simulatedGmMaterialsCsvFilePath;
        private CartridgeGmInfo[] _cartridgesGmInfo;

        public int ConsumptionUnitMg => 50;

        public SimulatedGmApiWrapper(string simulatedGmMaterialsCsvFilePath, IMachineConfiguration machineConfiguration)
        {
            if (machineConfiguration == null)
            {
                throw new ArgumentNullException(nameof(machineConfiguration));
            }

            _simulatedGmMaterialsCsvFilePath = simulatedGmMaterialsCsvFilePath;
            // The cartridge count is fixed here, and CSV rows whose index is at or above it are
            // skipped during loading.
            _cartridgeCount = machineConfiguration.CartridgeList.Length;
            // Loading runs inside the constructor and only the file read is guarded, so a
            // malformed CSV row throws out of construction.
            StartUpdatingGmCartridges();
        }

        public ICartridgeGmInfo[] GmCartridges => _cartridgesGmInfo;

        public int GetCartridgeCount => _cartridgeCount;

        public bool UpdateMaterialConsumption(int cartridge, int milligramsConsumed)
        {
            // Zero or negative consumption returns true without touching the record. A positive
            // amount goes to the record's own UpdateConsumption, and its result is returned.
            return milligramsConsumed <= 0 || _cartridgesGmInfo[cartridge].UpdateConsumption(milligramsConsumed);
        }

        public bool SetEmpty(int cartridge)
        {
            _cartridgesGmInfo[cartridge].WeightCounter = 0;
            return true;
        }

        public ICartridgeGmInfo CartridgeLevelData(int cartridge)
        {
            return _cartridgesGmInfo[cartridge];
        }

        public bool AuthenticateCartridge(int cartridge)
        {
            // The status is set to Approved in every case. The return value is true only when both
            // batch and serial numbers are non-empty, so the blank records made after a failed
            // read report false.
            _cartridgesGmInfo[cartridge].AuthenticationStatus = GmAuthenticationStatus.Approved;
            return _cartridgesGmInfo[cartridge].BatchNumber != string.Empty && _cartridgesGmInfo[cartridge].SerialNumber != string.Empty;
        }

        public void ClearCartridge(int cartridge)
        {
            // Slots with no CSV row are still null after loading. Here they get a fresh record
            // instead of a status change.
            if (_cartridgesGmInfo[cartridge] == null)
            {
                _cartridgesGmInfo[cartridge] = new CartridgeGmInfo();
            }
            else
            {
                _cartridgesGmInfo[cartridge].AuthenticationStatus = GmAuthenticationStatus.NotApproved;
            }
        }

        private void StartUpdatingGmCartridges()
        {
            string[] lines = null;
            bool fileRead = true;
            try
            {
                lines = File.ReadAllLines(_simulatedGmMaterialsCsvFilePath);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown calling StartUpdatingGmCartridges");
                Logger.Log(ex);
                fileRead = false;
            }

            // The array is allocated after the read attempt, so both branches fill the same new
            // array.
            _cartridgesGmInfo = new CartridgeGmInfo[_cartridgeCount];
            if (!fileRead)
            {
                for (int i = 0; i < _cartridgeCount; i++)
                {
                    CartridgeGmInfo cartridgeGmInfo = new CartridgeGmInfo
                    {
                        MaterialId = -1,
                        BatchNumber = string.Empty,
                        SerialNumber = string.Empty,
                        ExpirationDate = DateTime.MinValue,
                        InitialWeight = 0,
                        ExtraWeight = 0,
                        LeftoverWeight = 0,
                        SelfWeight = 0,
                        WeightCounter = 0
                    };
                    _cartridgesGmInfo[i] = cartridgeGmInfo;
                }

                Uninitialize();
            }
            else
            {
                // Starts at 1 to skip the header row. Columns read: 0 index, 3 serial, 4 initial
                // weight, 5 batch, 6 material id, 7 leftover, 8 self weight, 9 extra weight, 10
                // expiry in dd-MM-yyyy form.
                for (int j = 1; j < lines.Length; j++)
                {
                    string[] fields = lines[j].Split(',');
                    int cartridgeIndex = Convert.ToInt32(fields[0]);
                    int secondValue = Convert.ToInt32(fields[1]);
                    if (cartridgeIndex < _cartridgeCount)
                    {
                        CartridgeGmInfo loadedCartridgeGmInfo = new CartridgeGmInfo
                        {
                            MaterialId = Convert.ToInt32(fields[6]),
                            BatchNumber = fields[5],
                            SerialNumber = fields[3],
                            ExpirationDate = DateTime.ParseExact(fields[10], "dd-MM-yyyy", CultureInfo.InvariantCulture),
                            InitialWeight = Convert.ToInt32(fields[4]),
                            ExtraWeight = Convert.ToInt32(fields[9]),
                            LeftoverWeight = Convert.ToInt32(fields[7]),
                            SelfWeight = Convert.ToInt32(fields[8])
                        };
                        // The counter starts at initial plus extra weight; for example, 1000 and
                        // 50 give 1050. SetEmpty later forces it to 0.
                        loadedCartridgeGmInfo.WeightCounter = loadedCartridgeGmInfo.InitialWeight + loadedCartridgeGmInfo.ExtraWeight;
                        _cartridgesGmInfo[cartridgeIndex] = loadedCartridgeGmInfo;
                    }
                }

                Initialize();
            }
        }

        public void Initialize()
        {
            // Clears the flag and then sets it, so the end state after this call is always
            // initialized.
            Uninitialize();
            IsInitialized = true;
        }

        public void Uninitialize()
        {
            IsInitialized = false;
        }

        public bool IsInitialized { get; private set; }

        public bool IsSimulated => true;

        public void Dispose()
        {
        }
    }
}
