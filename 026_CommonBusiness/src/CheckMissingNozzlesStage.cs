/*
 * Two missing-nozzle check stages; the last name aliases the second, value 1.
 */
namespace Common.Business
{
    public enum CheckMissingNozzlesStage
    {
        MissingNozzlesId,
        MissingNozzlesAndMismatchMaterialsId,
        MissingNozzlesAndMissmatchMaterialsId = MissingNozzlesAndMismatchMaterialsId
    }
}
