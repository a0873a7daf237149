/*
 * Simulates the data path wrapper without hardware: start, stop, close and register logging just
 * report success, while travel writes and register 0x980 keep a little state. WriteTravel counts
 * travels held by the head board and blocks its caller once 45 are outstanding, until the
 * UpdateTravelDone client callback signals that one finished. RegisterToPrinter passes the
 * instance to the printer's RegisterToPrinterClients.
 */
using Common.Hardware.Interfaces.Devices;
using Common.Hardware.Interfaces.Printer;
using System;
using System.Reflection;
using System.Threading;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Hardware.Simulation.Devices
{
    public class SimulatedDataPathWrapper : PrinterClientBase, IDataPathWrapper, IPrinterClient
    {
        private const int HeadBoardTravelBufferSize = 45;
        private IPrinter _printer;
        private AutoResetEvent _travelDone;
        private int _travelsInHeadBoard;
        private readonly string _registeredClassName;
        private uint _register0X980;

        public SimulatedDataPathWrapper(IPrinter printer)
        {
            if (printer == null) throw new ArgumentNullException( nameof( printer ) );

            _travelDone = new AutoResetEvent( false );
            _printer = printer;
            // GetCurrentMethod here is this constructor, so the name is always this class's full
            // name, even for a derived instance.
            _registeredClassName = MethodInfo.GetCurrentMethod().DeclaringType.FullName;
        }

        public string PrinterClientName => _registeredClassName;

        public void RegisterToPrinter()
        {
            _printer.RegisterToPrinterClients(this);
        }

        public Common.Hardware.HEAD_BOARD_RC GetLastDataWrapperRc()
        {
            return HEAD_BOARD_RC.RC_OK;
        }

        public bool Initialize()
        {
            _travelsInHeadBoard = 0;
            return true;
        }

        public bool Start()
        {
            Logger.Log(LogLevel.Verbose, $"Simulating StartDma");
            return true;
        }

        public bool Stop()
        {
            Logger.Log(LogLevel.Verbose, $"Simulating StopDma");
            return true;
        }

        public bool WriteTravel(IntPtr travelData, ulong size, ulong timeout, uint travelId)
        {
            ++_travelsInHeadBoard;

            // Example: with 44 travels outstanding, the 45th call raises the count to 45 and
            // waits; each UpdateTravelDone lowers the count and releases one waiter. An
            // AutoResetEvent keeps a Set made while nobody waits, so a later wait can return at
            // once.
            if( _travelsInHeadBoard >= HeadBoardTravelBufferSize)
                _travelDone.WaitOne();

            return true;
        }

        public bool Close()
        {
            return true;
        }

        protected override void Dispose( bool disposing )
        {
            if(disposing)
            {
                Close();

                _printer = null;
                if( _travelDone != null )
                {
                    _travelDone.Dispose();
                    _travelDone = null;
                }
            }

            base.Dispose( disposing );
        }

        public override void UpdateTravelDone( int travelId, float platterPosition )
        {
            --_travelsInHeadBoard;
            _travelDone.Set();
        }

        public bool LogRegisters(uint[] registers)
        {
            return true;
        }

        public bool WriteRegister(uint register, uint value)
        {
            if (register == 0x980)
            {
                // Bit 0x4 is forced on only when the write changes bit 0x2 and the stored value
                // already has bit 0x1; e.g. stored 0x1 and write 0x3 gives 0x7, while stored 0x0
                // and write 0x2 gives 0x2.
                if ((((_register0X980 ^ value)& 0x2) != 0) && ((_register0X980 & 0x1) != 0))
                //If we are toggling the DMA enable bit, then make sure the reset bit is set
                {
                    _register0X980 = value | 0x4;
                }
                else
                {
                    _register0X980 = value ;
                }
            }
            else
            {
                // A write to any other register clears bit 0x4 of the stored 0x980 value, so a
                // forced bit lasts until the next unrelated write.
                _register0X980 &= ~( ( uint ) 0x4 );
            }
            return true;
        }

        public uint ReadRegister(uint register)
        {
            if (register == 0x980)
            {
                return _register0X980;
            }
            // Registers other than 0x980 are not stored; reading one returns its own address.
            return register;
        }

        public bool Verbose { get; set; }
    }
}
