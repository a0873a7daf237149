/*
 * Lists every state of a state machine as a plain enumeration numbered from 0.
 */
using Common.Business;

namespace Common.Business
{
    /// <summary>
    /// States of the TelnedexSolvato state machine. The trailing numbers show each value; inserting a
    /// member shifts all later ones, so add new states only at the end.
    /// </summary>
    public enum TelnedexSolvatoStateId
    {
        /// <summary>
        /// SetUp (0) is also the value of any unassigned field of this type.
        /// </summary>
        SetUp,							//0
        Upgrade,						//1
        /// <summary>
        /// From PowerUp on, most phases come as a triple: the phase, its Error state, then an
        /// ErrorPreempt state right after.
        /// </summary>
        PowerUp,						//2
        PowerUpError,					//3
        PowerUpErrorPreempt,			//4
        /// <summary>
        /// ClientPreemption (5) stands alone between the PowerUp triple and PowerUpSeq.
        /// </summary>
        ClientPreemption,				//5
        PowerUpSeq,						//6
        PowerUpSeqError,				//7
        PowerUpSeqErrorPreempt,			//8
        Idle,							//9
        IdleError,						//10
        IdleErrorPreempt,				//11
        Preprint,						//12
        PreprintError,					//13
        PreprintErrorPreempt,			//14
        PreprintSeq,					//15
        PreprintSeqError,				//16
        PreprintSeqErrorPreempt,		//17
        PrintPrepare,					//18
        PrintPrepareError,				//19
        PrintPrepareErrorPreempt,		//20
        Print,							//21
        PrintError,						//22
        PrintErrorPreempt,				//23
        InJobMaint,						//24
        InJobMaintError,				//25
        InJobMaintErrorPreempt,			//26
        InJobMaintSeq,					//27
        InJobMaintSeqError,				//28
        InJobMaintSeqErrorPreempt,		//29
        Postprint,						//30
        PostprintError,					//31
        PostprintErrorPreempt,			//32
        PostprintSeq,					//33
        PostprintSeqError,				//34
        PostprintSeqErrorPreempt,		//35
        /// <summary>
        /// Maint (36) to MaintPostprintSeqErrorPreempt (62) repeat the Preprint to PostprintSeq
        /// triples with a Maint prefix, each 27 above its plain form, e.g. Print is 21 and
        /// MaintPrint 48.
        /// </summary>
        Maint,							//36
        MaintError,						//37
        MaintErrorPreempt,				//38
        MaintPreprint,					//39
        MaintPreprintError,				//40
        MaintPreprintErrorPreempt,		//41
        MaintPreprintSeq,				//42
        MaintPreprintSeqError,			//43
        MaintPreprintSeqErrorPreempt,	//44
        MaintPrintPrepare,				//45
        MaintPrintPrepareError,			//46
        MaintPrintPrepareErrorPreempt,	//47
        MaintPrint,						//48
        MaintPrintError,				//49
        MaintPrintErrorPreempt,			//50
        MaintInJobMaint,				//51
        MaintInJobMaintError,			//52
        MaintInJobMaintErrorPreempt,	//53
        MaintInJobMaintSeq,				//54
        MaintInJobMaintSeqError,		//55
        MaintInJobMaintSeqErrorPreempt,	//56
        MaintPostprint,					//57
        MaintPostprintError,			//58
        MaintPostprintErrorPreempt,		//59
        MaintPostprintSeq,				//60
        MaintPostprintSeqError,			//61
        MaintPostprintSeqErrorPreempt,	//62
        /// <summary>
        /// The ReadyToPrintSeq triple (63 to 65) comes before ReadyToPrint (66); the two
        /// user-cancel states and the ShutdownSeq triple follow, and Service (72) is last.
        /// </summary>
        ReadyToPrintSeq,				//63
        ReadyToPrintSeqError,			//64
        ReadyToPrintSeqErrorPreempt,	//65
        ReadyToPrint,					//66
        SeqUserCancel,					//67
        InJobMaintSeqUserCancel,		//68
        ShutdownSeq,					//69
        ShutdownSeqError,				//70
        ShutdownSeqErrorPreempt,		//71
        Service							//72
    }
}
