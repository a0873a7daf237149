/*
 * Counts how a travel's drops are spread over fires, into four buckets that ToString reports as
 * single, double, triple and four-or-more fires. One PrintheadFireAnalysisData per head reads the
 * same travel bytes from after the 24-byte header. The constructor runs the analysis at once, so
 * the statistics are ready as soon as the object exists.
 */
using System;
using Common.Business.Interfaces.Models;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Models
{
    /// <summary>
    /// This encapsulate the analysis of the number and distribution of drop among fires.
    /// </summary>
    public class TravelFireAnalysis : ITravelDataAnalysis
    {
        private const int TravelMDLengthBytes = 24;           // The data offset on a travel table with start header skipping TravelMetadata data.
        private const int NumberOfFiresIndex = 4;             // The index of the fire data in the travel metadata
        private const int TopSuccessivePixel = 4;             // the index of the counters for top successive pixels.

        private int _numberOfFires;
        private readonly PrintheadFireAnalysisData[] _printheadFireAnalysisData;
        /// <summary>
        /// Four-element bucket array shared by every head's analysis; it is public and writable.
        /// </summary>
        public double[] DropDistributionStatistics;
       
        public TravelFireAnalysis(int id, byte[] data, int numHeads, int numNozzles)
        {
            TravelId = id;
            NumHeads = numHeads;
            Data = data;

            _printheadFireAnalysisData = new PrintheadFireAnalysisData[NumHeads];
            for (int i = 0; i < NumHeads; i++)
                _printheadFireAnalysisData[i] = new PrintheadFireAnalysisData(NumHeads - i, data, TravelMDLengthBytes, TopSuccessivePixel, numHeads, numNozzles);

            DropDistributionStatistics = new double[TopSuccessivePixel];
            // Must follow creation of the head helpers and the statistics array, because
            // ProcessAnalysis uses both.
            ProcessAnalysis();
        }

        public byte[] Data { get; }

        public int TravelId { get; }

        public int NumHeads { get; }

        private void ResetCounters()
        {
            for (int i = 0; i < DropDistributionStatistics.Length; i++)
                DropDistributionStatistics[i] = 0;
        }

        /// <summary>
        /// Clears the buckets and reads the fire count as a 32-bit integer at byte offset 16. It
        /// then calls every head once per fire, fire by fire, and ends with one per-head call for
        /// the last counters. All calls add into the same array.
        /// </summary>
        private void ProcessAnalysis()
        {
            ResetCounters();
            _numberOfFires = BitConverter.ToInt32(Data, 16);
            for (int i = 0; i < _numberOfFires; i++)
            {
                for (int j = 0; j < NumHeads; j++)
                    _printheadFireAnalysisData[j].GetPrintheadCurrentFireAnalysisData(DropDistributionStatistics);
            }
            for (int j = 0; j < NumHeads; j++)
                _printheadFireAnalysisData[j].GetPrintheadLastCounterAnalysisData(DropDistributionStatistics);
            
            Logger.Log(LogLevel.Debug, $"Processed statistics {ToString()}");
        }

        public override string ToString()
        {
            return $"TravelId: {TravelId} Amount of single fires: {DropDistributionStatistics[0]} " +
                $"Amount of double fires: {DropDistributionStatistics[1]} " +
                $"Amount of triple fires: {DropDistributionStatistics[2]} " +
                $"Amount of 4+ fires: {DropDistributionStatistics[3]}";
        }
    }
}
