/*
 * MachineType gives each machine an explicit, non-contiguous number plus alias names, and
 * MachineTypeFw is a separate numbering for the firmware.
 */
namespace Common.Services
{
    /// <summary>
    /// Machine types
    /// </summary>
    public enum MachineType
    {
        None = -1,
        Arbel = 0,
        Solvato = 1,
        Solvato4KG = 2,
        Unrecognizable =  3,
        Ambient = 5,
        Arbel7 = 6,
        Axiom = 7,
        Bambi = 8,
        Bay = 9,
        CGR = 10,
        Cyclone = 11,
        Demo = 12,
        Eight_Slots = 13,
        Four_Slots = 15,
        Heated = 17,
        IonD2 = 18,
        J55 = 19,
        Matar = 20,
        Mercury = 21,
        Production = 25,
        Prototype = 26,
        Remini = 27,
        Sapphire = 30,
        Six_Slots = 32,
        Solvato7 = 33,
        UniJet = 37,
        Unknown = 38,
        e132 = 39,
        /// <summary>
        /// Aliases share their target's number: eArbel, Generic and OH2 all equal Arbel (0), so
        /// parsing any of them yields 0 and ToString on 0 may return any of these names.
        /// </summary>
        eArbel = Arbel,
        eAdamGen3 = Solvato,
        eAdamGen3_4KG = Solvato4KG,
        MachineTypeUnrecognizable = Unrecognizable,
        Generic = Arbel,
        OH2 = Arbel,
        Two = Solvato,
        OH3 = Solvato,
        Simulated = Solvato,
        Three = Solvato4KG,
        OHL = Solvato4KG,
        /// <summary>
        /// Error maps to Unrecognizable (3), not to None (-1).
        /// </summary>
        Error = Unrecognizable
    }

    /// <summary>
    /// Machine type as hex, for fw purpose
    /// </summary>
    public enum MachineTypeFw
    {
        /// <summary>
        /// These values differ from MachineType's (Arbel is 0 there but 0x01 here), so converting
        /// between the two needs a mapping, not a cast; 0 here is Unsupported.
        /// </summary>
        Unsupported = 0x00,
        Arbel = 0x01,
        Solvato = 0x02,
        Solvato4K = 0x03,
    }


}
