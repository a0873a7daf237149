using System;

namespace Common.Business.Interfaces.Wrappers
{
    /// <summary>
    /// ISlice2TravelsWrapper is the Singleton which provide the access to the external singleton object Slice2Travels
    /// </summary>
    public interface ISlice2TravelsWrapper
    {
        #region Public Methods

        /// <summary>
        /// Initializes the Slice2Travels object, call once upon object instantiation
        /// This method will initialize the Slice2Travels object with job parameters, Then
        /// call slice2TravelsInitializeJob with job parameters for the rest of the job.
        /// The materials list should be the same on both calls, all other parameters can be different.
        /// You may call the job initialize before calling Initialize to reset all parmeters every job.
        /// </summary>
        bool Initialize(float nativeNozzlePitch,
            int numHeads,
            int numNozzles,
            int numMaterials,
            int[] materialToHeadMap,
            float r0X,
            float r0Y,
            float rHatX,
            float rHatY,
            float[] ccx,
            float[] ccy,
            float[] angleN,
            float minRMm,
            float maxRMm,
            float uvLedLengthMm,
            float phInnerLimitMm,
            float phOutterLimitMm,
            float uvInnerLimitMm,
            float uvOutterLimitMm,
            ref float printHeadAngle);

        /// <summary>
        /// Initializes a new job. You can call the job init 
        /// without calling the base initialize before the job to reset all parameters to default.
        /// </summary>
        bool InitializeJob(int bitmapDpi,
            int effectiveDpi,
            int direction,
            int maxFireRate,
            float boundingRMin,
            float boundingRMax,
            int numSwaths,
            int numTravelsPerSwath,
            int maxScatterValue,
            float uvNom,
            int[] interlaceVector,
            ref int maxTravelsSize);

        /// <summary>
        /// Processes a slice
        /// </summary>
        bool ProcessSlice(IntPtr data,
            int rowOffset,
            int colOffset,
            int numRows,
            int numCols,
            bool fourBpp,
            int travelStartId,
            IntPtr travelsOutput,
            ref int numTravels,
            IntPtr travelsSize,
            IntPtr travelPositions,
            IntPtr uvPositions,
            IntPtr uvIntensities,
            IntPtr dropCounts);

        /// <summary>
        /// Updates the Head To Material Map
        /// </summary>
        bool UpdateHeadToMaterialMap(int numMaterials, int[] materialToHeadMap);

        #endregion

        #region Public Methods - Error Handling

        /// <summary>
        /// Gets the Slice2TravelsWrapperInitialize error
        /// </summary>
        SLICE_TO_TRAVEL_RC Slice2TravelsWrapperInitializeError();

        /// <summary>
        /// Gets the Slice2TravelsWrapperInitializeJob error
        /// </summary>
        SLICE_TO_TRAVEL_RC Slice2TravelsWrapperInitializeJobError();

        /// <summary>
        /// Gets the Slice2TravelsWrapperProcessSlice error
        /// </summary>
        SLICE_TO_TRAVEL_RC Slice2TravelsWrapperProcessSliceError();

        /// <summary>
        /// Gets the Slice2TravelsWrapperUpdateHeadToMaterialMap error
        /// </summary>
        SLICE_TO_TRAVEL_RC Slice2TravelsWrapperUpdateHeadToMaterialMapError();

        #endregion
    }
}
