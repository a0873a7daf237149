/*
 * A message contract answering GetResinTanksStatus; the ResinsTanks list is sent under the body
 * member name resinTanks.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Common.Data.Helpers.General;

namespace Common.Data.Messages
{
    /// <summary>
    /// Answer of GetResinTanksStatus.
    /// </summary>
    [MessageContract]
    public class GetResinTankStatusResult
    {
        [MessageBodyMember(Name = "resinTanks")]
        public List<ResinTank> ResinsTanks { get; set; }
    }
}
