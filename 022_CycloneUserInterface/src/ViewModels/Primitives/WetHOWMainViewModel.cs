/*
 * Edits a wet HOW main step: a stage category chosen by radio bools, and one stage chosen from a
 * list that depends on that category. The category field is the shared state, because every radio
 * getter compares against it and GetNames switches on it. Choosing a category runs
 * NotifyCategoryChanged, which rebuilds StagesToSelect and falls back to the list's first name
 * when the current one is missing. The constructor and Cancel load category, stage and stage name
 * from a configuration. HasChanges compares them with Configuration, and CreateConfiguration
 * writes stage and category into a new one.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Cyclone.UserInterface.Interfaces;
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class WetHOWMainViewModel : PrimitiveViewModel, IWetHOWMain
    {
        /// <summary>
        /// The stage passed to CreateConfiguration; the SelectedStage setter keeps it in step with
        /// _selectedHowStageStr by parsing the name into it.
        /// </summary>
        private WetHOWStage _selectedHowStage;
        private ObservableCollection<String> _stagesToSelect;
        /// <summary>
        /// Read by every radio getter and by the GetNames switch.
        /// </summary>
        private WetHOWStageCategory _selectedHowStageCategory;
        /// <summary>
        /// The name bound to the list selection; HasChanges compares it with the enum name of the
        /// configured stage.
        /// </summary>
        private String _selectedHowStageStr;

        public WetHOWMainViewModel(System.Threading.CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration,
            IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.WetHOWMain, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // When no configuration is passed, the factory's configuration for this primitive is
            // used; one of another type becomes null, leaving every field at its default and
            // StagesToSelect null.
            IWetHOWMainConfiguration config = opConfiguration == null
                   ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.WetHOWMain) as IWetHOWMainConfiguration
                   : opConfiguration as IWetHOWMainConfiguration;

            if (config != null)
            {
                // The category goes first because GetNames switches on it when the list is built
                // below.
                WetHowStageCategory = config.WetHowStageCategory;
                WetHowStage = config.WetHowStage;
                // The setter parses this name back into WetHowStage, so the stage ends up set
                // twice to the same value.
                SelectedStage = Enum.GetName(typeof(WetHOWStage), config.WetHowStage);
                // NotifyCategoryChanged is not called here, so a configured stage outside its
                // category's list stays selected; the radio getters read the field directly and
                // need no event yet.
                StagesToSelect = new ObservableCollection<string>(GetNames());
            }
        }

        /// <summary>
        /// The list is replaced whole on each rebuild rather than edited in place, so a binding
        /// sees one change per rebuild.
        /// </summary>
        public ObservableCollection<String> StagesToSelect
        {
            get { return _stagesToSelect; }
            set 
            { 
                _stagesToSelect = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Returns the stage names for the current category, in the order listed. Every branch
        /// returns at least one name, which lets NotifyCategoryChanged take the first entry without
        /// getting null. Example: Part3_2_WeightMax yields P3_2_WeigthMaxInit then
        /// P3_2_WeigthMaxCalc.
        /// </summary>
        private String[] GetNames()
        {
            switch (WetHowStageCategory)
            {
                case WetHOWStageCategory.Init:
                    return new string[]
                    {
                        WetHOWStage.InitWaitCamera.ToString()
                    };
                case WetHOWStageCategory.ChannelToCalibrate:
                    return new string[]
                    {
                        WetHOWStage.CalibrateTopBrush.ToString(),
                        WetHOWStage.CalibrateBottomBrush.ToString()
                    };
                case WetHOWStageCategory.SaveResults:
                    return new string[]
                    {
                        WetHOWStage.SaveResultToFile.ToString()
                    };
                case WetHOWStageCategory.Part1:
                    return new string[]
                    {
                        WetHOWStage.P1_BrushesTakeInk.ToString(),
                        WetHOWStage.P1_BrushesDown.ToString(),
                        WetHOWStage.P1_CalibrationScrewsDown.ToString(),
                        WetHOWStage.P1_CalibrationScrewsUp.ToString(),
                        WetHOWStage.P1_BrushesUp.ToString()
                    };
                case WetHOWStageCategory.Part2:
                    return new string[]
                    {
                        WetHOWStage.P2_CalibrationCarriageDown.ToString(),
                        WetHOWStage.P2_CalibrationCarriageLeft.ToString(),
                        WetHOWStage.P2_CameraCapture1.ToString(),
                        WetHOWStage.P2_CalibrationCarriageRight.ToString(),
                        WetHOWStage.P2_CalibrationCarriageRightMore.ToString(),
                        WetHOWStage.P2_CameraCapture2.ToString(),
                        WetHOWStage.P2_CalibrationCarriageLeftLess.ToString(),
                        WetHOWStage.P2_CameraCapture3.ToString(),
                        WetHOWStage.P2_CameraCapture4.ToString(),
                        WetHOWStage.P2_CalibrationCarriageUp.ToString()
                    };
                case WetHOWStageCategory.Part3_1_Gain:
                    return new string[]
                    {
                        WetHOWStage.P3_1_TakeInk.ToString(),
                        WetHOWStage.P3_1_CalibrationCarriageDown.ToString(),
                        WetHOWStage.P3_1_SaturationOnTextZone.ToString(),
                        WetHOWStage.P3_1_MesureAmplitude.ToString(),
                        WetHOWStage.P3_1_TestVpp.ToString(),
                        WetHOWStage.P3_1_DecreaseGain.ToString(),
                        WetHOWStage.P3_1_IncreaseGain.ToString(),
                        WetHOWStage.P3_1_IncreaseDutyCycle.ToString(),
                        WetHOWStage.P3_1_CalibrationCarriageUp.ToString(),
                        WetHOWStage.P3_1_BrushUpDown.ToString(),
                        WetHOWStage.P3_1_SaveAllValues.ToString()
                    };
                case WetHOWStageCategory.Part3_2_WeightMax:
                    return new string[]
                    {
                        WetHOWStage.P3_2_WeigthMaxInit.ToString(),
                        WetHOWStage.P3_2_WeigthMaxCalc.ToString()
                    };
                case WetHOWStageCategory.Part3_3_Vn3:
                    return new string[]
                    {
                        WetHOWStage.P3_3_Vn3BrushDown.ToString(),
                        WetHOWStage.P3_3_Vn3BrushUp.ToString(),
                        WetHOWStage.P3_3_Vn3ScrewUp.ToString()
                    };
                case WetHOWStageCategory.Part3_4_Vn4_Vn5:
                    return new string[]
                    {
                        WetHOWStage.P3_4_Vn4Init.ToString(),
                        WetHOWStage.P3_4_Vn4_1.ToString(),
                        WetHOWStage.P3_4_Vn4_2.ToString(),
                        WetHOWStage.P3_4_Vn4_3.ToString(),
                        WetHOWStage.P3_4_Vn4_4.ToString(),
                        WetHOWStage.P3_4_Vn4_5.ToString(),
                        WetHOWStage.P3_4_Vn4_6.ToString(),
                        WetHOWStage.P3_4_Vn4_7.ToString(),
                        WetHOWStage.P3_4_Vn4_8.ToString(),
                        WetHOWStage.P3_4_Vn4_9.ToString()
                    };
                case WetHOWStageCategory.Part4:
                    return new string[]
                    {
                        WetHOWStage.P4_CycleTestInit.ToString(),
                        WetHOWStage.P4_CycleTest.ToString()
                    };
                case WetHOWStageCategory.Finalize:
                    return new string[]
                    {
                        WetHOWStage.FinalizeWetHOW.ToString()
                    };

                // Reached by any category without its own case, including values not defined in
                // the enum, and gives the single name Undefined.
                default:
                    return new string[]
                    {
                        WetHOWStage.Undefined.ToString()
                    };
            }
        }
        /// <summary>
        /// Writing a name also sets WetHowStage through Enum.Parse, which is case-sensitive here
        /// and throws ArgumentException for a name not in WetHOWStage; null becomes an empty
        /// string, which Enum.Parse also rejects.
        /// </summary>
        public String SelectedStage
        {
            get { return _selectedHowStageStr; }
            set
            {
                _selectedHowStageStr = value;
                WetHowStage = (WetHOWStage)Enum.Parse(typeof(WetHOWStage), _selectedHowStageStr ?? string.Empty);
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// There is no equality check, so every write raises a notification, and the name it passes
        /// is the stage's enum name, such as InitWaitCamera.
        /// </summary>
        public WetHOWStage WetHowStage
        {
            get { return _selectedHowStage; }
            set
            {
                _selectedHowStage = value;
                NotifyPropertyChanged(WetHowStage.ToString());
            }
        }

        /// <summary>
        /// The notification carries the category's enum name, and each category name, such as
        /// Part2, is also the name of a radio bool below. The other radios and the stage list are
        /// not updated here; Cancel follows this setter with NotifyCategoryChanged for that.
        /// </summary>
        public WetHOWStageCategory WetHowStageCategory
        {
            get { return _selectedHowStageCategory; }
            set
            {
                _selectedHowStageCategory = value;
                NotifyPropertyChanged(WetHowStageCategory.ToString());
            }
        }

        /// <summary>
        /// Each bool below backs one radio button. Its setter selects its own category when set
        /// to true; a false write from an unchecked button is ignored.
        /// </summary>
        public bool Init
        {
            get { return _selectedHowStageCategory == WetHOWStageCategory.Init; }
            set
            {
                if (!value) return;
                // Writes the field rather than WetHowStageCategory, so the only events come from
                // NotifyCategoryChanged.
                _selectedHowStageCategory = WetHOWStageCategory.Init;
                NotifyCategoryChanged();
            }
        }

        public bool ChannelToCalibrate
        {
            get { return _selectedHowStageCategory == WetHOWStageCategory.ChannelToCalibrate; }
            set
            {
                if (!value) return;
                _selectedHowStageCategory = WetHOWStageCategory.ChannelToCalibrate;
                NotifyCategoryChanged();
            }
        }

        public bool SaveResults
        {
            get { return _selectedHowStageCategory == WetHOWStageCategory.SaveResults; }
            set
            {
                if (!value) return;
                _selectedHowStageCategory = WetHOWStageCategory.SaveResults;
                NotifyCategoryChanged();
            }
        }

        public bool Part1
        {
            get { return _selectedHowStageCategory == WetHOWStageCategory.Part1; }
            set
            {
                if (!value) return;
                _selectedHowStageCategory = WetHOWStageCategory.Part1;
                NotifyCategoryChanged();
            }
        }

        public bool Part2
        {
            get { return _selectedHowStageCategory == WetHOWStageCategory.Part2; }
            set
            {
                if (!value) return;
                _selectedHowStageCategory = WetHOWStageCategory.Part2;
                NotifyCategoryChanged();   
            }
        }

        public bool Part3_1_Gain
        {
            get { return _selectedHowStageCategory == WetHOWStageCategory.Part3_1_Gain; }
            set
            {
                if (!value) return;
                _selectedHowStageCategory = WetHOWStageCategory.Part3_1_Gain;
                NotifyCategoryChanged();
            }
        }

        public bool Part3_2_WeightMax
        {
            get { return _selectedHowStageCategory == WetHOWStageCategory.Part3_2_WeightMax; }
            set
            {
                if (!value) return;
                _selectedHowStageCategory = WetHOWStageCategory.Part3_2_WeightMax;
                NotifyCategoryChanged();
            }
        }

        public bool Part3_3_Vn3
        {
            get { return _selectedHowStageCategory == WetHOWStageCategory.Part3_3_Vn3; }
            set
            {
                if (!value) return;
                _selectedHowStageCategory = WetHOWStageCategory.Part3_3_Vn3;
                NotifyCategoryChanged();
            }
        }

        public bool Part3_4_Vn4_Vn5
        {
            get { return _selectedHowStageCategory == WetHOWStageCategory.Part3_4_Vn4_Vn5; }
            set
            {
                if (!value) return;
                _selectedHowStageCategory = WetHOWStageCategory.Part3_4_Vn4_Vn5;
                NotifyCategoryChanged();
            }
        }

        public bool Part4
        {
            get { return _selectedHowStageCategory == WetHOWStageCategory.Part4; }
            set
            {
                if (!value) return;
                _selectedHowStageCategory = WetHOWStageCategory.Part4;
                NotifyCategoryChanged();
            }
        }

        public bool Finalize
        {
            get { return _selectedHowStageCategory == WetHOWStageCategory.Finalize; }
            set
            {
                if (!value) return;
                _selectedHowStageCategory = WetHOWStageCategory.Finalize;
                NotifyCategoryChanged();
            }
        }

        /// <summary>
        /// Raises events for all eleven radio bools so the previously checked one clears, then
        /// rebuilds the stage list for the new category. If the selected name is not in the new
        /// list, the first name is selected, which also updates WetHowStage. Example: with Part1
        /// and P1_BrushesUp selected, choosing Part4 gives P4_CycleTestInit, P4_CycleTest and
        /// selects P4_CycleTestInit.
        /// </summary>
        private void NotifyCategoryChanged()
        {
            NotifyPropertyChanged(nameof(Init));
            NotifyPropertyChanged(nameof(ChannelToCalibrate));
            NotifyPropertyChanged(nameof(SaveResults));
            NotifyPropertyChanged(nameof(Part1));
            NotifyPropertyChanged(nameof(Part2));
            NotifyPropertyChanged(nameof(Part3_1_Gain));
            NotifyPropertyChanged(nameof(Part3_2_WeightMax));
            NotifyPropertyChanged(nameof(Part3_3_Vn3));
            NotifyPropertyChanged(nameof(Part3_4_Vn4_Vn5));
            NotifyPropertyChanged(nameof(Part4));
            NotifyPropertyChanged(nameof(Finalize));
            StagesToSelect = new ObservableCollection<string>(GetNames());
            // Contains is false for a null SelectedStage, so a missing selection also falls back
            // to the first name.
            if (!StagesToSelect.Contains(SelectedStage))
                SelectedStage = StagesToSelect.FirstOrDefault();
        }

        public override bool HasChanges
        {
            get
            {
                // Stays false when Configuration is not a wet HOW main configuration, leaving the
                // answer to base.HasChanges.
                var hasChanges = false;
                var config = Configuration as IWetHOWMainConfiguration;
                if (config != null)
                {
                    // Any of the three differing counts as a change. Example: switching a saved
                    // Part1 step to Part4 changes the category, and the fallback selection changes
                    // the stage and its name too.
                    hasChanges = _selectedHowStage != config.WetHowStage
                        || _selectedHowStageCategory != config.WetHowStageCategory
                        || _selectedHowStageStr != Enum.GetName(typeof(WetHOWStage), config.WetHowStage);
                }
                return base.HasChanges || hasChanges;
            }
        }

        public override void Cancel()
        {
            // The base state is restored first, then the category, then NotifyCategoryChanged
            // refreshes the radios and rebuilds the list.
            base.Cancel();
            var config = Configuration as IWetHOWMainConfiguration;
            if (config != null)
            {
                WetHowStageCategory = config.WetHowStageCategory;
                // This may move the selection to the list's first name; the next two lines
                // overwrite it with the configured stage.
                NotifyCategoryChanged();
                WetHowStage = config.WetHowStage;
                SelectedStage = Enum.GetName(typeof(WetHOWStage), config.WetHowStage);
                // The rebuild is for the same category, so the list holds the same names as after
                // NotifyCategoryChanged.
                StagesToSelect = new ObservableCollection<string>(GetNames());
            }
        }

        /// <summary>
        /// The new configuration is kept in Configuration, so later HasChanges and Cancel compare
        /// against it. Only stage and category are passed, since the name string follows the stage;
        /// the defaults give id 1 and nextId -1.
        /// </summary>
        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            Configuration = OperationConfigurationFactory.CreateWetHOWMainConfiguration(Alias, id, nextId, _selectedHowStage, _selectedHowStageCategory);
            return Configuration;
        }
    }
}
