/*
 * Holds a settable list of triples, each pairing a sequence string with two integers.
 */
using System;
using System.Collections.Generic;

namespace Common.Business.Interfaces.Operations;

public interface IEmbeddedSequenceBranch
{
    #region //PropertyReferences

    IList<Tuple<string, int, int>> Sequences { get; set; }

    #endregion //PropertyReferences
}
