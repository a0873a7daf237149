using System.Collections.Generic;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Usage record of one cartridge slot over a job.
    /// </summary>
    public interface ICartridgeBatch
    {
        /// <summary>
        /// Index into the Cartridges array, in the Materials plugin
        /// </summary>
        int Position { get; set; }

        /// <summary>
        /// List of name/batch and material used from this cartridge during the job.
        /// </summary>
        IList<ICartridgeBatchInfo> Info { get; set; }
    }
}
