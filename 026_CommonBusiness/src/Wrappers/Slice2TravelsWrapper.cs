/*
 * Passes print-geometry parameters and bitmap data to the native SliceToTravelApi library through
 * P/Invoke, and turns its return codes into booleans. Each public call logs its inputs at debug
 * level, calls the matching native entry point, and checks the code in CallSucceeded. A failing
 * code is logged and stored in a field for that operation, which the matching error getter returns
 * later. A thrown exception is logged and yields false without touching that field. The wrapper
 * enforces no call order, so sequencing the init, job setup and slice processing calls is left to
 * the caller.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Common.Business.Interfaces.Wrappers;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Wrappers
{
    [ExcludeFromCodeCoverage]
    public class Slice2TravelsWrapper : ISlice2TravelsWrapper
    { 
        /// <summary>
        /// Holds the last failing return code for each operation. Each field starts at the enum's
        /// default value and is written only on a failing code. A later success or an exception
        /// does not reset it, so it can describe an earlier call.
        /// </summary>
        private SLICE_TO_TRAVEL_RC _sliceToTravelRcInitializeState;
        private SLICE_TO_TRAVEL_RC _sliceToTravelRcInitializeJobState;
        private SLICE_TO_TRAVEL_RC _sliceToTravelRcProcessSliceState;
        private SLICE_TO_TRAVEL_RC _sliceToTravelRcUpdateHeadToMaterialMapState;

        public bool Initialize(float nativeNozzlePitch, int numHeads, int numNozzles, int numMaterials, int[] materialToHeadMap,
            float r0X, float r0Y, float rHatX, float rHatY, float[] ccx, float[] ccy, float[] angleN, float minRMm, float maxRMm,
            float uvLedLengthMm, float phInnerLimitMm, float phOutterLimitMm, float uvInnerLimitMm, float uvOutterLimitMm, ref float printHeadAngle)
        {
            // Logging runs inside the try. string.Join throws ArgumentNullException for a null
            // array, which is caught below and returns false before the native call is made.
            try
            {
                Logger.Log(LogLevel.Debug, "Calling SliceToTravelInit()");
                Logger.Log(
                 LogLevel.Debug,
                 $"numHeads={numHeads}, numNozzles={numNozzles}, numMaterials={numMaterials}, r0x={r0X}, r0Y={r0Y}, rHatX={rHatX}, " +
                 $"rHatY={rHatY}, minR={minRMm}, maxR={maxRMm}, uvLedLength={uvLedLengthMm}, phInnerLimit={phInnerLimitMm}, " +
                 $"phOutterLimit={phOutterLimitMm}, uvInnerLimit={uvInnerLimitMm}, uvOutterLimit={uvOutterLimitMm}");

                Logger.Log(LogLevel.Debug,
                    $"ccx='{string.Join(",", ccx)}', ccy='{string.Join(",", ccy)}', angleN={string.Join(",", angleN)}, materialToHeadMap={string.Join(",", materialToHeadMap)}");
                // printHeadAngle is passed by reference, so the native side can write a value back
                // into the caller's variable. The arrays are marshalled as pointers to their first
                // elements for the duration of the call.
                var retVal = NativeMethods.SliceToTravelInit(nativeNozzlePitch, numHeads, numNozzles, numMaterials, materialToHeadMap, r0X, r0Y, rHatX, rHatY, ccx, ccy, angleN, minRMm, maxRMm,
                    uvLedLengthMm, phInnerLimitMm, phOutterLimitMm, uvInnerLimitMm, uvOutterLimitMm, ref printHeadAngle);
              
                if (CallSucceeded(retVal))
                {
                    return true;
                }
                else
                {
                    Logger.Log(LogLevel.Error, "Failed to initialize Slice2Travels");
                    _sliceToTravelRcInitializeState = retVal;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown calling SliceToTravelInit()");
                Logger.Log(ex);
            }

            return false;
        }

        public bool InitializeJob(int bitmapDpi, int effectiveDpi, int direction, int maxFireRate, float boundingRMin, float boundingRMax,
            int numSwaths, int numTravelsPerSwath, int maxScatterValue, float uvNom, int[] interlaceVector, ref int maxTravelsSize)
        {
            try
            {
                // interlaceVector goes to the native call but is not included in this log line.
                Logger.Log(LogLevel.Debug,
                    $"Calling SliceToTravelInitJob(bitmapDpi={bitmapDpi}, effectiveDpi={effectiveDpi}," +
                    $"direction,={direction}," +
                    $"maxFireRate={maxFireRate}," +
                    $"boundingRMin={boundingRMin}," +
                    $"boundingRMAx={boundingRMax}," +
                    $"numSwaths={numSwaths}," +
                    $"numTravelsPerSwath={numTravelsPerSwath}," +
                    $"maxScatterValue={maxScatterValue}," +
                    $"uvNom={uvNom})");

                // maxTravelsSize comes back through the ref argument. The caller's variable holds
                // whatever the native side wrote, even when the call then reports failure.
                var retVal = NativeMethods.SliceToTravelInitJob(bitmapDpi,
                    effectiveDpi, direction, maxFireRate,
                    boundingRMin, boundingRMax, numSwaths,
                    numTravelsPerSwath, maxScatterValue, uvNom,
                    interlaceVector, ref maxTravelsSize);
             
                if (CallSucceeded(retVal))
                {
                    return true;
                }
                else
                {
                    Logger.Log(LogLevel.Error, "Slice2Travels InitializeJob failed");
                    _sliceToTravelRcInitializeJobState = retVal;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown calling SliceToTravelInitJob()");
                Logger.Log(ex);
            }

            return false;
        }

        public bool ProcessSlice(
            IntPtr data, int rowOffset, int colOffset, int numRows, int numCols, bool fourBpp, int travelStartId, IntPtr travelsOutput, ref int numTravels, IntPtr travelsSize,
            IntPtr travelPositions, IntPtr uvPositions, IntPtr uvIntensities, IntPtr dropCounts)
        {
            try
            {
                Logger.Log(LogLevel.Debug,
                    $"Calling SliceToTravelProcessSlice(rowOffet={rowOffset}, colOffset={colOffset}," +
                    $"numRows={numRows}," +
                    $"numCols={numCols}," +
                    $"fourBpp={fourBpp}," +
                    $"travelStartId={travelStartId})");

                // The IntPtr arguments pass through untouched, because the wrapper neither
                // allocates nor frees them. The caller owns these buffers and must keep them valid
                // for the native reads and writes during the call. numTravels is passed by
                // reference and can be updated by the native side.
                var retVal = NativeMethods.SliceToTravelProcessSlice(data, rowOffset, colOffset, numRows, numCols, fourBpp, travelStartId, travelsOutput, ref numTravels, travelsSize, travelPositions, uvPositions, uvIntensities, dropCounts);
                
                if (CallSucceeded(retVal))
                {
                    return true;
                }
                else
                {
                    Logger.Log(LogLevel.Error, "Slice2Travels ProcessSlice failed");
                    _sliceToTravelRcProcessSliceState = retVal;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown calling SliceToTravelProcessSlice()");
                Logger.Log(ex);
            }

            return false;
        }

        public bool UpdateHeadToMaterialMap(int numMaterials, int[] materialToHeadMap)
        {
            try
            {
                // The tripled braces give literal braces around the joined list; for example, 2
                // materials with map [0,1] log as SliceToTravelUpdateHeadToMaterialMap(2, {0,1}).
                Logger.Log(LogLevel.Debug, $"Calling SliceToTravelUpdateHeadToMaterialMap({numMaterials}, {{{string.Join(",", materialToHeadMap)}}})");
                var retVal = NativeMethods.SliceToTravelUpdateHeadToMaterialMap(numMaterials, materialToHeadMap);
                if (CallSucceeded(retVal))
                {
                    return true;
                }
                else
                {
                    Logger.Log(LogLevel.Error, "Slice2Travels UpdateHeadToMaterialMap failed");
                    _sliceToTravelRcUpdateHeadToMaterialMapState = retVal;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown calling UpdateHeadToMaterialMap()");
                Logger.Log(ex);
            }

            return false;
        }

        /// <summary>
        /// Only SLICE_TO_TRAVEL_OP_SUCCESS counts as success. Any other code is logged with the
        /// calling method's name, which CallerMemberName fills in automatically; for example, a
        /// failure inside ProcessSlice logs "ProcessSlice".
        /// </summary>
        private static bool CallSucceeded(SLICE_TO_TRAVEL_RC retunCode, [CallerMemberName] string memberName = "")
        {
            switch (retunCode)
            {
                case SLICE_TO_TRAVEL_RC.SLICE_TO_TRAVEL_OP_SUCCESS:
                    {
                        return true;
                    }

                default:
                    {
                        Logger.Log(LogLevel.Error, $"SliceToTravelApi DLL call {memberName} failed. Return code: {retunCode}");
                        return false;
                    }
            }
        }

        /// <summary>
        /// Returns the code from the last failing Initialize call, or the enum's default value if
        /// none has failed.
        /// </summary>
        public SLICE_TO_TRAVEL_RC Slice2TravelsWrapperInitializeError() 
        {
            return _sliceToTravelRcInitializeState;
        }

        public SLICE_TO_TRAVEL_RC Slice2TravelsWrapperInitializeJobError() 
        {
            return _sliceToTravelRcInitializeJobState;
        }

        public SLICE_TO_TRAVEL_RC Slice2TravelsWrapperProcessSliceError() 
        {
            return _sliceToTravelRcProcessSliceState;
        }

        public SLICE_TO_TRAVEL_RC Slice2TravelsWrapperUpdateHeadToMaterialMapError() 
        {
            return _sliceToTravelRcUpdateHeadToMaterialMapState;
        }

        /// <summary>
        /// The nested private static class keeps the extern declarations visible only to this
        /// wrapper.
        /// </summary>
        private static class NativeMethods
        {
            #region <========== NEW DLL API ==========>

            /// <summary>
            /// StdCall has to match the native export's calling convention. A missing library or
            /// entry point surfaces at first call as DllNotFoundException or
            /// EntryPointNotFoundException, which the wrapper methods catch and log.
            /// </summary>
            [DllImport(@"SliceToTravelApi", CallingConvention = CallingConvention.StdCall, EntryPoint = "SliceToTravelInit")]
            public static extern SLICE_TO_TRAVEL_RC SliceToTravelInit(float nativeNozzlePitch, int numHeads, int numNozzles, int numMaterials, int[] materialToHeadMap,
                float r0X, float r0Y, float rHatX, float rHatY, float[] ccx, float[] ccy, float[] angleN, float minR, float maxR,
                float uvLedLength, float phInnerLimit, float phOuterLimit, float uvInnerLimit, float uvOuterLimit, ref float printHeadAngle);

            [DllImport(@"SliceToTravelApi", CallingConvention = CallingConvention.StdCall, EntryPoint = "SliceToTravelInitJob")]
            public static extern SLICE_TO_TRAVEL_RC SliceToTravelInitJob(
                int bitmapDpi, int effectiveDpi, int direction, int maxFireRate, float boundingRMin, float boundingRMax,
                int numSwaths, int numTravelsPerSwath, int maxScatterValue, float uvNom, int[] interlaceVector, ref int maxTravelSize);

            /// <summary>
            /// By default fourBpp is marshalled as a 4-byte Win32 BOOL. The output IntPtr buffers
            /// are handed over as raw addresses with no marshalling of their contents.
            /// </summary>
            [DllImport(@"SliceToTravelApi", CallingConvention = CallingConvention.StdCall, EntryPoint = "SliceToTravelProcessSlice")]
            public static extern SLICE_TO_TRAVEL_RC SliceToTravelProcessSlice(
                IntPtr data, int rowOffset, int colOffset, int numRows, int numCols, bool fourBpp, int travelStartId,
                IntPtr travelsOutput, ref int numTravels, IntPtr outputTravelSize, IntPtr travelPositions, IntPtr uvPositions, IntPtr uvIntensities, IntPtr dropCounts);

            /// <summary>
            /// This import names the library with its .dll extension while the others leave it off.
            /// On Windows both forms load the same file.
            /// </summary>
            [DllImport(@"SliceToTravelApi.dll", CallingConvention = CallingConvention.StdCall,
                EntryPoint = "SliceToTravelUpdateHeadToMaterialMap")]
            public static extern SLICE_TO_TRAVEL_RC SliceToTravelUpdateHeadToMaterialMap(int numMaterials, int[] materialToHeadMap);

            #endregion
        }
    }
}
