/*
 * Collects the outcome of evaluating a material selection. It holds per-channel rejection causes
 * and expected material IDs, cartridge rejection details, preset material IDs and a set of
 * availability and intent flags. The constructor sizes the per-channel arrays from channelCount,
 * fixes the two preset arrays at six entries and clears every flag it names.
 */
using Common.Services.Interfaces;
using Common.Services;

namespace Common.Business.Models
{
    public class MrwSelectionEvaluation : IMrwSelectionEvaluation
    {

        public MrwSelectionEvaluation(uint channelCount)
        {
            Rejections = new RejectionCause[channelCount];
            CartridgeRejections = new CartridgeRejectionInfo();
            ExpectedMaterialsIds = new int[channelCount];
            TrueDentToughMaterialsIds = new int[6];
            TrueDentMaterialsIds = new int[6];
            LoadedMrwPreset = 0;
            IsTrueDentToughExists = false;
            IsMrwWithoutFlushAvailable = false;
            IntendedMrwWithoutFlush = false;
            HowNeeded = false;
            IsPartialMrwAvailable = false;
            IntendedPartialMrw = false;
        }
        public bool HowNeeded { get; set; }

        /// <summary>
        /// Private setters mean callers fill in this array rather than replace it; each slot starts
        /// at the element type's default.
        /// </summary>
        public RejectionCause[] Rejections { get; private set; }

        public CartridgeRejectionInfo CartridgeRejections { get; private set; }

        /// <summary>
        /// The constructor does not set this, so it starts false; TimeEstimateSec and
        /// IntendedPresetsNeeded likewise start at 0 and false.
        /// </summary>
        public bool SufficientWasteCapacity { get; set; }

        public int TimeEstimateSec { get; set; }

        public bool IntendedPresetsNeeded { get; set; }

        public int[] TrueDentToughMaterialsIds { get; set; }

        public int[] TrueDentMaterialsIds { get; set; }

        public int[] ExpectedMaterialsIds { get; set; }

        public int LoadedMrwPreset { get; set; }

        public bool IsTrueDentToughExists { get; set; }

        public bool IsMrwWithoutFlushAvailable { get; set; }

        public bool IntendedMrwWithoutFlush { get; set; }

        public bool IsPartialMrwAvailable { get; set; }

        public bool IntendedPartialMrw { get; set; }
    }
}
