/*
 * Defines the WetHOW stages with explicit values, plus WetHOWStageCategory, a coarser grouping
 * into init, channel, save, part and finalize categories. Stages 0 to 48 follow the Part1 to Part4
 * marker comments that the category names mirror, 49 to 96 are further stages, and Undefined (97)
 * is last.
 */
namespace Common.Business
{
    /// <summary>
    /// Rows Represent WetHOW Stages
    /// </summary>
    public enum WetHOWStage : int
    {
        /// <summary>
        /// None is 0 and the default of an unset field; every value is explicit, so moving lines
        /// changes nothing, but a new stage needs an unused number.
        /// </summary>
        None = 0,
        Init = 1,

        CurrentChannelReset = 2,
        CurrentChannelSetNext = 3,

        SaveResults = 4,

        //Part1
        P1_IncrementPatternTestCounter = 5,
        P1_UpdateMissingNozzlesStatuses = 6,
        P1_PatternTestTweak = 7,
        P1_ConnectScale = 8,
        P1_MeasureBathWeight = 9,

        //Part2
        P2_CalculateTargetWeight = 10,
        P2_ResetFireAllCounter = 11,
        P2_ZeroScale = 12,
        P2_ReadWeightMeasurement = 13,
        P2_CompareWeights = 14,
        P2_IncrementFireAllCounter = 15,
        P2_CheckCurrentCalibration = 16,
        P2_SetWeightTooLow = 17,
        P2_IncrementNoiseCounter = 18,
        P2_ResetNoiseCounter = 19,

        //Part3.1 Gain
        P3_1_CalculateGainVoltages_N1_N2 = 20,
        P3_1_SetVinput_N1 = 21,
        P3_1_SetVinput_N2 = 22,
        P3_1_SaveWeightSum_N1 = 23,
        P3_1_SaveWeightSum_N2 = 24,
        P3_1_CalculateGain = 25,
        P3_1_CheckGainInRange = 26,
        P3_1_ResetPurgeGainCounter = 27,
        P3_1_IncrementPurgeGainCounter = 28,
        P3_1_BackupCurrentVpp = 29,
        P3_1_RestoreVppFromBackup = 30,

        //Part3.2 WeightMax
        P3_2_CalculateWeightMax = 31,
        P3_2_CheckWeightMaxGreaterThanTargetWeight = 32,

        //Part3.3 Vn3
        P3_3_SetVinput_N3 = 33,
        P3_3_SaveWeightSum_N3 = 34,
        P3_3_CalculateDeltaW_N3 = 35,

        //Part3.4 Vn4+Vn5
        P3_4_CalculateDeltaW_N4_N5_PrevIter = 36,
        P3_4_SetVinput_N4_N5 = 37,
        P3_4_SaveWeightSum_N4_N5 = 38,
        P3_4_CalculateDeltaW_N4_N5 = 39,
        P3_4_CompareAndCheckSignDeltaW = 40,
        P3_4_CheckFinalVoltage = 41,
        /// <summary>
        /// Counters come as reset and increment pairs with adjacent values, like 42 and 43 here or
        /// 27 and 28 for gain.
        /// </summary>
        P3_4_ResetPurgeCounter_N4_N5 = 42,
        P3_4_IncrementPurgeCounter_N4_N5 = 43,
        P3_4_CalibrationIterationReset = 44,
        P3_4_IncrementCalibrationIteration = 45,

        P4_DisconnectScale = 46,
        P4_MissingNozzlesVoltageCorrection = 47,

        /// <summary>
        /// Finalize (48) closes the first block; later stages reuse the P1 to P4 prefixes, so a
        /// prefix does not give a numeric range, e.g. P1_BrushesTakeInk is 53 while P1_ConnectScale
        /// is 8.
        /// </summary>
        Finalize = 48,
        InitWaitCamera = 49,
        CalibrateTopBrush = 50,
        CalibrateBottomBrush = 51,
        SaveResultToFile = 52,
        P1_BrushesTakeInk = 53,
        P1_BrushesDown = 54,
        P1_CalibrationScrewsDown = 55,
        P1_CalibrationScrewsUp = 56,
        P1_BrushesUp = 57,
        P2_CalibrationCarriageDown = 58,
        P2_CalibrationCarriageLeft = 59,
        P2_CameraCapture1 = 60,
        P2_CalibrationCarriageRight = 61,
        P2_CalibrationCarriageRightMore = 62,
        P2_CameraCapture2 = 63,
        P2_CalibrationCarriageLeftLess = 64,
        P2_CameraCapture3 = 65,
        P2_CameraCapture4 = 66,
        P2_CalibrationCarriageUp = 67,
        P3_1_TakeInk = 68,
        P3_1_CalibrationCarriageDown = 69,
        P3_1_SaturationOnTextZone = 70,
        P3_1_MesureAmplitude = 71,
        P3_1_TestVpp = 72,
        P3_1_DecreaseGain = 73,
        P3_1_IncreaseGain = 74,
        P3_1_IncreaseDutyCycle = 75,
        P3_1_CalibrationCarriageUp = 76,
        P3_1_BrushUpDown = 77,
        P3_1_SaveAllValues = 78,
        P3_2_WeigthMaxInit = 79,
        P3_2_WeigthMaxCalc = 80,
        P3_3_Vn3BrushDown = 81,
        P3_3_Vn3BrushUp = 82,
        P3_3_Vn3ScrewUp = 83,
        P3_4_Vn4Init = 84,
        /// <summary>
        /// Vn4_1 to Vn4_9 take consecutive values 85 to 93.
        /// </summary>
        P3_4_Vn4_1 = 85,
        P3_4_Vn4_2 = 86,
        P3_4_Vn4_3 = 87,
        P3_4_Vn4_4 = 88,
        P3_4_Vn4_5 = 89,
        P3_4_Vn4_6 = 90,
        P3_4_Vn4_7 = 91,
        P3_4_Vn4_8 = 92,
        P3_4_Vn4_9 = 93,
        P4_CycleTestInit = 94,
        P4_CycleTest = 95,
        FinalizeWetHOW = 96,
        /// <summary>
        /// Undefined is 97, the highest value, not 0, so a default-initialized stage reads as None
        /// rather than Undefined.
        /// </summary>
        Undefined = 97
    };

    /// <summary>
    /// Coarse categories numbered 0 to 10 by declaration order; unlike WetHOWStage they have no
    /// explicit values, so inserting one shifts later categories.
    /// </summary>
    public enum WetHOWStageCategory
    {
        Init,
        ChannelToCalibrate,
        SaveResults,
        Part1,
        Part2,
        Part3_1_Gain,
        Part3_2_WeightMax,
        Part3_3_Vn3,
        Part3_4_Vn4_Vn5,
        Part4,
        Finalize
    }
}
