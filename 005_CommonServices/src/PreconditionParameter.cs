/*
 * Names the two precondition parameters; Material is 0, so an unset value reads as Material.
 */
namespace Common.Services
{
    public enum PreconditionParameter
    {
        Material,
        Waste
    }
}
