/*
 * Exposes a name-to-value map of parameter values as a read-only dictionary.
 */
using Common.Hardware.Interfaces.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Common.Hardware.Resources
{
  public class ParameterValueResource : Resource, IParameterValueResource
  {
    public ParameterValueResource(IDictionary<string, object> values)
    {
      if (values == null)
        throw new ArgumentNullException(nameof(values));

      // ReadOnlyDictionary wraps the given dictionary without copying it, so later changes the
      // caller makes to values still show through Values.
      Values = new ReadOnlyDictionary<string, object>(values);
    }

    public IReadOnlyDictionary<string, object> Values { get; private set; }
  }
}
