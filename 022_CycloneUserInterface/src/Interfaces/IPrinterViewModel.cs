/*
 * Disposable tool pane for printer status, an init command and FPGA programming: for each of the
 * headboard, mainboard and materialboard it offers a browse command, the chosen package path and a
 * program command, plus an update label.
 */
using Common.Hardware;
using Cyclone.UserInterface.Interfaces.Dock;
using System;
using System.Windows.Input;

namespace Cyclone.UserInterface.Interfaces
{
    public interface IPrinterViewModel : IToolViewModel, IDisposable
    {
        PrinterStatus Status { get; }

        ICommand SendInitCommand { get; }

        ICommand BrowseForHeadboardPackageFileCommand { get; }

        ICommand ProgramHeadboardFpgaCommand { get; }

        string HeadboardFpgaPackageFilePath { get; }

        ICommand BrowseForMainboardFpgaPackageFileCommand { get; }

        ICommand ProgramMainboardFpgaCommand { get; }

        ICommand BrowseForMaterialboardPackageFileCommand { get; }

        ICommand ProgramMaterialboardFpgaCommand { get; }

        string MainboardFpgaPackageFilePath { get; }
        public string UpdateLabel { get; }

        string MaterialboardFpgaPackageFilePath { get; }
    }
}
