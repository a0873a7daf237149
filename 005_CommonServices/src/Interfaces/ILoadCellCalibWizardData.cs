/*
 * Observable load cell calibration state for a wizard: status, selection flag, empty and full A2D
 * readings, full weight in grams, error mask, slope and offset.
 */
using System;
using System.ComponentModel;

namespace Common.Services.Interfaces
{
    public interface ILoadCellCalibWizardData : INotifyPropertyChanged
    {
        LoadCellCalibStatus LoadCellCalibStatus { get; set; }
        Boolean IsItemSelectedInWizard { get; set; }
        Int32 WeightA2DEmptyLoadCell { get; set; }
        Int32 WeightA2DFullContainerLoadCell { get; set; }
        Single FullContainerWeightInGrams { get; set; }
        UInt32 LoadCellCalibErrorsMask { get; set; }
        Single Slope { get; set; }
        Int32 Offset { get; set; }
    }
}
