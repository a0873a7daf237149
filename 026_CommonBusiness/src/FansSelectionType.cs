/*
 * Chooses all fans or only active ones; All and ActiveOnly are aliases.
 */
namespace Common.Business
{
    public enum FansSelectionType
    {
        AllFans,
        ActiveFansOnly,
        All = AllFans,
        ActiveOnly = ActiveFansOnly
    }
}
