namespace Common.Business
{
    /// <summary>
    /// Rows Represent WetHOW Stages
    /// </summary>
    public enum WetHOWStage : int
    {
        /// <summary>
        /// Stage values are fixed numbers in running order; the prefix names the part of the
        /// calibration each stage belongs to.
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
        /// <summary>
        /// Sets the input voltage for N1 and N2 in turn; the weight sums saved after them are used
        /// to calculate the gain.
        /// </summary>
        P3_1_SetVinput_N1 = 21,
        P3_1_SetVinput_N2 = 22,
        P3_1_SaveWeightSum_N1 = 23,
        P3_1_SaveWeightSum_N2 = 24,
        P3_1_CalculateGain = 25,
        P3_1_CheckGainInRange = 26,
        P3_1_ResetPurgeGainCounter = 27,
        P3_1_IncrementPurgeGainCounter = 28,
        /// <summary>
        /// The current Vpp is backed up before the gain checks so it can be restored later.
        /// </summary>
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
        P3_4_ResetPurgeCounter_N4_N5 = 42,
        P3_4_IncrementPurgeCounter_N4_N5 = 43,
        P3_4_CalibrationIterationReset = 44,
        P3_4_IncrementCalibrationIteration = 45,

        P4_DisconnectScale = 46,
        P4_MissingNozzlesVoltageCorrection = 47,

        Finalize = 48
    };

    /// <summary>
    /// Groups the WetHOWStage values by the part they belong to.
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
