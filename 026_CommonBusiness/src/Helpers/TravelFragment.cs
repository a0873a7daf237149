using System.Collections.Generic;


namespace Common.Business.Helpers;

/// <summary>
/// An index range [start, end] inclusive in a sequence, linked to overlapping fragments of earlier
/// travels to measure chain depth.
/// </summary>
public class TravelFragment
{
    private uint _startIndex;                                    // Starting index in the sequence
    private uint _endIndex;                                      // Ending index in the sequence
    private uint _maxDepth;                                      // Depth of fragment connection tree
    private List<TravelFragment> _oldOverlappingFragments;       // Collection of overlapping fragments linked to this fragment
    private TravelFragment       _deepBranch;                    // Branch in list of overlapping fragments to produce maximum connection depth

    public TravelFragment(uint startIndex, uint endIndex)
    {
        _startIndex = startIndex;
        _endIndex = endIndex;
        _maxDepth = 0;           // Unknown value until analyzed
        _oldOverlappingFragments = new List<TravelFragment>();
        _deepBranch = null;      // No connection yet in graph
    }

    /// <summary>
    /// Inclusive range, e.g. 5-9 has length 5; end below start wraps around as uint.
    /// </summary>
    public uint Length => _endIndex - _startIndex + 1;

    /// <summary>
    /// Is this fragment overlapping the other fragment in the analysis sequence
    /// </summary>
    /// <param name="otherFragment">Series to test for overlap</param>
    /// <param name="distance">Overlap tolerance length bridge potential longer gaps</param>
    /// <returns></returns>
    public bool IsOverlapping(TravelFragment otherFragment, uint distance = 0)
    {
        // Ranges overlap when each starts at most distance after the other ends, e.g. 3-5 and 7-9
        // overlap with distance 2 but not 1.
        return (otherFragment._endIndex + distance >= _startIndex) && !(_endIndex + distance < otherFragment._startIndex);
    }

    /// <summary>
    /// Connect (link) to an overlapping fragment
    /// </summary>
    /// <param name="overlappingFragment">Prior time series it is overlapping</param>
    public void Link(TravelFragment overlappingFragment)
    {
        _oldOverlappingFragments.Add(overlappingFragment);
        // Points the diagnostic path at the newest link until UpdateDepth picks the deepest.
        _deepBranch = overlappingFragment;                             // Prepare to extend the deepest branch
    }

    /// <summary>
    /// Update the connection depth for overlapping fragments, the connection path and set the starting depth of zero
    /// </summary>
    /// <returns>Overlapping connection depth</returns>
    public uint UpdateDepth()
    {
        return UpdateDepth(1);                                          // Start the depth of connections with the first overlapping
    }

    /// <summary>
    /// Private depth calculator for internal use
    /// </summary>
    /// <param name="accumulatedDepth">Accumulated connections as method recursive called</param>
    /// <returns></returns>
    private uint UpdateDepth(uint accumulatedDepth)
    {
        // _maxDepth keeps the largest depth this fragment has ever been reached at, across all
        // traversals.
        if(_maxDepth < accumulatedDepth)	_maxDepth = accumulatedDepth;                // Store each traversal if currently bigger than max

        var	currentDepth = accumulatedDepth;

        // For each connected overlapping fragment update the depth from the fragment point of view, +1 its the overlapping (other) fragments turn
        foreach(var fragment in _oldOverlappingFragments)
        {
            // Full recursion over the link graph; shared ancestors are visited once per path, so
            // the cost grows with the number of paths.
            var	subBranchDepth = fragment.UpdateDepth(accumulatedDepth + 1);
            if(subBranchDepth > currentDepth)
            {
                currentDepth    = subBranchDepth;                                   // Greater depth is a new high point for connection depth
                _deepBranch     = fragment;                                         // Save the maximum depth fragment from the loop 
            }
        }
        // Returns the deepest chain length reached below this fragment, counting this one as 1.
        return currentDepth;
    }

    /// <summary>
    /// Provide a connection path diagnostic for tracking overlapping signal connection depth
    /// </summary>
    /// <returns>Printable cconnectin path</returns>
    public string Describe()
    {
        return _startIndex + "-" +_endIndex + (_deepBranch != null ? 
                                              " after " + _deepBranch.Describe() : string.Empty);
    }

}
