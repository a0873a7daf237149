/*
 * Base type for the manager argument objects; NoArgs is one shared instance, created in the static
 * constructor, for calls that carry no data.
 */
namespace Common.Business.ManagersArgs
{
    class ManagerArgsBase
    {
        public static ManagerArgsBase NoArgs { get; }

        static ManagerArgsBase()
        {
            NoArgs = new ManagerArgsBase();
        }
    }
}
