using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Business.Helpers;

public class TravelFragmentAnalyzer
{
    private List<List<TravelFragment>>  _travelFragmentData;
    private uint                        _historySize;
    private uint                        _overlapDistance;
    private uint                        _fragmentLengthThreshold;
    private bool                        _isBuildingTravel;

    private Action                      _detectionResponse;

    /// <summary>
    /// Creates an analyzer for tracking the duration of tool movement or minimal overlapping fragments
    /// </summary>
    /// <param name="historySize">Number of fragments in the tolerance length</param>
    /// <param name="fragmentLengthThreshold">Length of a fragment to immediately alarm if threshold met</param>
    /// <param name="overlapDistance">Number of bits the signals need to be overlapping (bit tolerance)</param>
    /// <param name="detectionResponse">Method call to notify the detecting client code</param>
    public TravelFragmentAnalyzer(uint historySize, uint fragmentLengthThreshold, uint overlapDistance = 0, Action detectionResponse = null)
    {
        // One travel cannot overlap with a previous one, so at least two are needed.
        if(historySize < 2)	throw new ArgumentOutOfRangeException(nameof(historySize));	// Must be at least two for concept to apply at all

        _travelFragmentData         = new List<List<TravelFragment>>();                                 // list for storing analysis data
        _isBuildingTravel           = false;                                                            // Start acquiring data right away
        _historySize                = historySize;                                                      // How many travels need to be overlapping to detect
        _overlapDistance            = overlapDistance;                                                  // How many bits to allow for bridging gaps in the fragment
        _detectionResponse          = detectionResponse;                                               // Method delegate to call if threshold met
        _fragmentLengthThreshold    = fragmentLengthThreshold;                                         // Length of fragment to wake up the monitor
    }

    /// <summary>
    /// Start building fragments into a travel unit
    /// </summary>
    public void StartTravel()
    {
        _travelFragmentData.Add(new List<TravelFragment>());
        _isBuildingTravel = true;
    }

    /// <summary>
    /// Add a fragment to the travel unit
    /// </summary>
    /// <param name="newFragment">Fragment into travel unit</param>
    /// <returns>True if the needed size of fragment that qualifies the condition is met</returns>
    public bool AddFragment(TravelFragment newFragment)
    {
        // Fragments outside StartTravel/EndTravel are ignored.
        if(!_isBuildingTravel)                                      return false;

        // One fragment longer than the threshold triggers at once, without checking overlaps.
        if(newFragment.Length > _fragmentLengthThreshold || Analyze(newFragment))
        {
            TriggerDetection();
            return true;
        }

        // The fragment goes into the current travel, which is always the last list.
        _travelFragmentData.ElementAt(_travelFragmentData.Count - 1).Add(newFragment);  // Collect potentially overlapping fragment if not condition of active movement
        return false;
    }

    /// <summary>
    /// End the formation of the fragment into a travel unit
    /// </summary>
    public void EndTravel()
    {
        _isBuildingTravel = false;
        // Keeps at most historySize-1 finished travels plus the one about to start.
        if(_travelFragmentData.Count >= _historySize) _travelFragmentData.RemoveAt(0);       // Remove oldest travel for state management
    }

    /// <summary>
    /// Trigger the needed movement state
    /// </summary>
    private void TriggerDetection()
    {
        _isBuildingTravel = false;

        _detectionResponse?.Invoke();           // Send detection notification

        foreach(var trav in _travelFragmentData)
        {
            // All history is dropped after a detection, so counting starts again from the next
            // travel.
            trav.Clear();
        }
        _travelFragmentData.Clear();                                // New loop of detection
    }

    /// <summary>
    /// Analyzes for either big fragment or overlapping fragment beyond the threshold count
    /// </summary>
    /// <param name="newFragment">Fragment to examine for condition trigger</param>
    /// <returns>True if a condition is met</returns>
    private bool Analyze(TravelFragment newFragment)
    {
        if(_travelFragmentData.Count <= 1) return false;                                               // Not yet enough data collected

        // Only the travel just before the current one is compared; deeper history is reached
        // through its links.
        foreach(var fragment in _travelFragmentData.ElementAt(_travelFragmentData.Count - 2))            // Test against prior travel of tool, number overlapping travels
        {
            var	connected = false;
            if(newFragment.IsOverlapping(fragment, _overlapDistance))
            {
                    connected = true;
                    newFragment.Link(fragment);                                                         // Mark adjacent overlapping exceedances

                    // Chain depth of the old fragment plus the new one; e.g. historySize 3 fires
                    // when the old fragment already sits on a chain of 2.
                    if(fragment.UpdateDepth() + 1 >= _historySize)
                    {
                        return true;
                    }
            }
	        else
            {
                // connected is reset each pass, so this break never runs and every fragment is
                // checked.
                if(connected) break;                                                                    // No more possibly overlapping fragments
            }
        }

        return false;
    }
}
