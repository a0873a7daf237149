/*
 * Builds a histogram of run lengths of consecutive fires per nozzle for one printhead. The data is
 * read from a packed buffer holding one bit per nozzle, for every head, per fire. Call
 * GetPrintheadCurrentFireAnalysisData once per fire in order, since each call advances the read
 * offset by one fire's stride. After the last fire, call GetPrintheadLastCounterAnalysisData to
 * count the runs still open. Runs are capped at topSuccessivePixel, so the statistics array needs
 * at least that many buckets.
 */
using System;
using Common.Business.Interfaces.Models;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Models;

public class PrintheadFireAnalysisData : IPrintheadFireAnalysisData
{
    private const int BitsInByte = 8;
    private readonly int _printHeadID;
    private readonly byte[] _data;
    private readonly int _nozzlesNumber;
    private readonly int[] _nozzlesSuccessiveCounter;
    private readonly int _topSuccessivePixel;
    private int _offset;
    private int _currentFire;
    private readonly int _offestJump;

    public PrintheadFireAnalysisData(int printHeadID, byte[] data, int travelMDLengthBytes, int topSuccessivePixel, int numHeads, int numNozzles)
    {
        if (topSuccessivePixel <= 0) throw new ArgumentOutOfRangeException(nameof(topSuccessivePixel));
        _currentFire = 0;
        _printHeadID = printHeadID;
        _data = data;
        _topSuccessivePixel = topSuccessivePixel;
        _nozzlesNumber = numNozzles;
        _nozzlesSuccessiveCounter = new int[_nozzlesNumber];

        // Skips the travel metadata, then the byte blocks of the heads stored ahead of this one.
        // With 3 heads, ID 1 and 1024 nozzles, each block is 128 bytes, so the offset is the
        // metadata length plus 256.
        _offset = travelMDLengthBytes + (numHeads - printHeadID) * (numNozzles / BitsInByte);
        // One fire holds every head's block, so the stride is 3 × 1024 / 8 = 384 bytes in that
        // example.
        _offestJump = numHeads * _nozzlesNumber / BitsInByte;

    }

    public void GetPrintheadCurrentFireAnalysisData(double[] dropDistributionStatistics)
    {
        // Integer division, so nozzles beyond the last whole byte are not scanned.
        int nozzlesBase = _nozzlesNumber / BitsInByte;
        for (int byteCounter = 0; byteCounter < nozzlesBase; byteCounter++)
        {
            var b = _data[_offset + byteCounter];

            for (int bitCounter = 0; bitCounter < BitsInByte; bitCounter++)
            {

                // Bits are read least-significant first, so bit 2 of byte 5 is nozzle 42.
                int currentNozzlesIndex = byteCounter * BitsInByte + bitCounter;

                if ((b & (1 << bitCounter)) == 0)
                {
                    // A clear bit ends any running streak. A streak of length n is counted in
                    // bucket n − 1, so a run of 3 fires increments bucket 2.
                    if (_nozzlesSuccessiveCounter[currentNozzlesIndex] != 0)
                    {
                        dropDistributionStatistics[_nozzlesSuccessiveCounter[currentNozzlesIndex] - 1]++;

                        //log single pulses first time only, if we repeat it may slow down the pulse program
                        if (_nozzlesSuccessiveCounter[currentNozzlesIndex] == 1)
                        {
                            Logger.Log(LogLevel.Warn,
                                $"Single fires detected at nozzlesIndex {currentNozzlesIndex}, printHeadID {_printHeadID}, fire {_currentFire}");
                        }
                        
                        _nozzlesSuccessiveCounter[currentNozzlesIndex] = 0;
                    }
                }
                else
                {
                    // Streaks stop growing at the cap, so every longer run is counted in the last
                    // bucket.
                    if (_nozzlesSuccessiveCounter[currentNozzlesIndex] < _topSuccessivePixel)
                    {
                        _nozzlesSuccessiveCounter[currentNozzlesIndex]++;
                    }
                }

            }
        }
        _currentFire++;
        _offset += _offestJump;
    }

    public void GetPrintheadLastCounterAnalysisData(double[] dropDistributionStatistics)
    {
        for (int counter = 0; counter < _nozzlesSuccessiveCounter.Length; counter++)
        {
            // Nozzles still firing on the final fire have open streaks, which are counted here the
            // same way as streaks ended by a clear bit.
            if (_nozzlesSuccessiveCounter[counter] > 0)
            {
                //log single pulses first time only, if we repeat it may slow down the pulse program
                if (_nozzlesSuccessiveCounter[counter] == 1)
                {
                    Logger.Log(LogLevel.Warn,
                        $"Single fires detected at nozzlesIndex {counter}, printHeadID {_printHeadID}, fire {_currentFire}");
                }
                dropDistributionStatistics[_nozzlesSuccessiveCounter[counter] - 1]++;
            }
        }
    }
}
