/*
 * Immutable set of identification strings for one TMB: id, version, board and board version.
 * Unlike most resources here it does not derive from Resource, so it carries no Error code.
 */
using Common.Hardware.Interfaces.Resources;

namespace Common.Hardware.Resources
{
    public class TmbResource : ITmbResource
    {
        public TmbResource(string id, string version, string board, string boardVersion)
        {
            Id = id;
            Version = version;
            Board = board;
            BoardVersion = boardVersion;
        }

        public string Id { get; }

        public string Version { get; }

        public string Board { get; }

        public string BoardVersion { get; }
    }
}
