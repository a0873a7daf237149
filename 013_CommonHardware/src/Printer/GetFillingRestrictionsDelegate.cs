/*
 * A parameterless callback that returns a bool array; IPrinter.FillingRestrictionsDelegate holds
 * one.
 */
namespace Common.Hardware.Printer
{
    public delegate bool[] GetFillingRestrictionsDelegate();
}
