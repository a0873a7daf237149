/*
 * Board identifiers with explicit values; -1 marks a board that is not recognized.
 */
namespace Common.Hardware
{
    public enum TmbBoard
    {
        TmbUnrecognizable = -1,
        TmbBoardSolvato     = 0,
        TmbBoardSolvato4KG  = 2,   // 4KG systems only
        TmbBoardArbel     = 20,
    }
}
