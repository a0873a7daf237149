/*
 * Prompt styles pairing blocking or non-blocking with the buttons shown: OK, Cancel, both or none.
 */
namespace Common.Business
{
    public enum PromptToContinueBlockingType
    {
        BlockingOkOnly,
        BlockingCancelOnly,
        BlockingOkAndCancel,
        NonBlockingNoOkNoCancel,
        NonBlockingOkOnly,
        NonBlockingCancelOnly
    }
}
