/*
 * Callbacks accepted by IPressVac.RegisterToPressVacClients, for heater, main board and reconnect
 * updates.
 */
namespace Common.Hardware.Interfaces.Printer
{
    public interface IPrinterComponentClient
    {
        void PrinterUpdateHeaterManagerAtTemperature();

        void PrinterUpdateMainBoard();

        void ReconnectToMainBoardDone();
    }
}
