/*
 * Turns a stream of 16-bit encoder words into runs of set bits, reported as inclusive start and
 * end positions counted across all words since the last FinishTravel. AddData returns the runs
 * that close inside its word, while a run still open carries over in the two fields to the next
 * call. FinishTravel closes any open run and restarts the count at zero.
 */
namespace Common.Business.Helpers;

using System.Collections.Generic;

public class EncoderEventParser
{
    /// <summary>
    /// Marks that no run is open, since a real start position is never negative.
    /// </summary>
    private const int NotInFragment = -1;
    private uint _currentPosition;
    private int _lastFragmentStart;

    public EncoderEventParser()
    {
        this._currentPosition = 0;
        this._lastFragmentStart = NotInFragment;
    }

    public List<TravelFragment> AddData(ushort data)
    {
        var allFragments = new List<TravelFragment>();

        // Bits are read least significant first, and the position advances once per bit, so each
        // call moves it by exactly 16. For 6 (binary 110) from position 0, bit 1 opens a run at 1
        // and clear bit 3 closes it as (1, 2).
        for (var bit = 0; bit < 16; bit++)
        {
            switch (data & 1)
            {
                case 0:
                    if (this._lastFragmentStart == NotInFragment)
                        break;

                    allFragments.Add(
                        new TravelFragment(
                            startIndex: (uint)this._lastFragmentStart,
                            endIndex: this._currentPosition - 1));
                    this._lastFragmentStart = NotInFragment;
                    break;

                case 1:
                    if (!(this._lastFragmentStart == NotInFragment))
                        break;

                    this._lastFragmentStart = (int)this._currentPosition;
                    break;
            }

            data >>= 1;
            this._currentPosition++;
        }

        return allFragments;
    }

    public List<TravelFragment> FinishTravel()
    {
        var allFragments = new List<TravelFragment>();
        if (!(this._lastFragmentStart == NotInFragment))
        {
            // An open run is closed at its last bit, the position before the current one, as in
            // AddData.
            allFragments.Add(new TravelFragment(startIndex: (uint)this._lastFragmentStart, endIndex: this._currentPosition - 1));
        }

        this._lastFragmentStart = NotInFragment;
        // Resetting here makes the next travel's positions start again at zero.
        this._currentPosition = 0;
        return allFragments;
    }
}
