/*
 * Starts an embedded sequence asynchronously; the token lets callers cancel the start.
 */
using System.Threading.Tasks;

namespace Common.Business.Interfaces.Operations;

public interface IEmbeddedSequenceInitiate
{
    Task Initiate(CancellationToken cancellationToken);
}
