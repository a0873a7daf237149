/*
 * Holds six double volumes, one column per channel.
 */
using Common.DataAccess.Entities;

namespace Common.DataAccess.Entities
{
    public class WasteChannelVolume : Entity
    {
        /// <summary>
        /// Each channel starts at 0.0, the same as the default for double, so a new row records
        /// zero volume on all six channels.
        /// </summary>
        public WasteChannelVolume()
        {
            this.Channel0 = 0.0;
            this.Channel1 = 0.0;
            this.Channel2 = 0.0;
            this.Channel3 = 0.0;
            this.Channel4 = 0.0;
            this.Channel5 = 0.0;
        }

        public double Channel0 { get; set; }
        public double Channel1 { get; set; }
        public double Channel2 { get; set; }
        public double Channel3 { get; set; }
        public double Channel4 { get; set; }
        public double Channel5 { get; set; }
    }
}
