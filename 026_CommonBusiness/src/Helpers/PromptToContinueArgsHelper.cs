/*
 * Builds the string arguments shown with a user prompt after a dongle check fails, pairing the
 * installed value with the value stored in the dongle. Prompts without a case get an empty array.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Business.Interfaces.Helpers;
using Common.Business.Interfaces.Managers;
using Common.Services;

namespace Common.Business.Helpers;

public class PromptToContinueArgsHelper : IPromptToContinueArgsHelper
{
    #region | Fields |

    private readonly IParameterManager              _parameterManager;
    private readonly IHaspDataStorageHelper         _haspDataStorageHelper;
    private readonly IMachineConfiguration          _machineConfiguration;
    #endregion
    #region | Constructors |

    public PromptToContinueArgsHelper(IParameterManager parameterManager, IHaspDataStorageHelper haspDataStorageHelper, IMachineConfiguration machineConfiguration)
    {
        _parameterManager       = parameterManager;
        _haspDataStorageHelper  = haspDataStorageHelper;
        _machineConfiguration   = machineConfiguration;
    }
    #endregion
    #region | Public Methods |

    public string[] GenerateArgs(UserPrompts prompt)
    {
        IList<string>           args            = new List<string>();

        switch(prompt)
        {
            case UserPrompts.HaspResultCycloneVersionInvalid:
                var cycloneVersion    = _haspDataStorageHelper.InstalledCycloneVersion;
                var cycloneVersionHsp = _haspDataStorageHelper.CycloneVersionInHasp;

                // A null version becomes an empty string so the array keeps two entries, installed
                // first and dongle second.
                args.Add(cycloneVersion    != null ? cycloneVersion.ToString() : string.Empty);
                args.Add(cycloneVersionHsp != null ? cycloneVersionHsp.ToString() : string.Empty);

                break;

            case UserPrompts.HaspResultSerialNumberInValid:
                var hspSerialNumber       = _haspDataStorageHelper.PrinterSerialNumberInHasp;
                // The installed serial is the MachinePSN string followed by UnitBaseNumber,
                // left-padded with zeros to SerialBytes digits; for example "AB", 42 and 5 give
                // "AB00042". PadLeft never truncates, so a longer number is kept whole.
                var instSerialNumber      = _parameterManager.GetStringValue(ParameterIDs.MachinePSN, false) +
                                            _parameterManager.GetIntegerValue(ParameterIDs.UnitBaseNumber, false).ToString().PadLeft(_haspDataStorageHelper.SerialBytes, '0');

                // Here the dongle value comes first and the installed one second, the opposite
                // order to the version case.
                args.Add(hspSerialNumber);
                args.Add(instSerialNumber);

                break;

        }

        return args.ToArray(); 
    }
    #endregion
}
