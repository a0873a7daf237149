/*
 * Forwards dongle license file work to the license API wrapper: exporting a C2V file, loading a
 * V2C file, and recording on the shared status object whether the V2C load succeeded. Callers pair
 * LoadV2CFile with UpdateV2CLoadStatus to publish the result.
 */
using System;
using Common.Business.Interfaces.Helpers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Wrappers;
using Common.Services.Interfaces.Errors;

namespace Common.Business.Helpers;

internal class HaspDonglePackageHelper : IHaspDonglePackageHelper
{
    #region | Fields |

    private readonly IMaterialsLicenseApiWrapper         m_materialsLicenseApi;
    private readonly IErrorHandler                       m_errorHandler;
    private readonly IHaspStatus                         m_haspStatus;
    #endregion
    #region | Properties |

    /// <summary>
    /// Full filepath where V2C file is located
    /// </summary>
    public string m_v2cFilepath { get; set; }
    #endregion
    #region | Constructors |

    public HaspDonglePackageHelper(IMaterialsLicenseApiWrapper materialsLicenseApi, IErrorHandler errorHandler, IHaspStatus haspStatus)
    {
        // A null API wrapper or error handler fails construction at once.
        if(materialsLicenseApi == null) throw new ArgumentNullException(nameof(materialsLicenseApi));
        if(errorHandler == null)        throw new ArgumentNullException(nameof(errorHandler));

        m_materialsLicenseApi = materialsLicenseApi;
        m_errorHandler        = errorHandler;
        m_haspStatus          = haspStatus;
    }
    #endregion
    #region | Public Methods |

    public bool ExportC2VFile(string filepath) => m_materialsLicenseApi.GenerateC2VFile(filepath);

    /// <summary>
    /// A null path returns false without calling the wrapper; any other path, an empty one
    /// included, goes to the wrapper.
    /// </summary>
    public bool LoadV2CFile(string filepath) => (filepath == null ? false : m_materialsLicenseApi.LoadV2CFile(filepath));

    /// <summary>
    /// Writes to the injected status object, so every holder of that same instance sees the new
    /// flag.
    /// </summary>
    public void UpdateV2CLoadStatus(bool status) => m_haspStatus.HaspLoadV2CSuccessful = status;
    #endregion
}
