/*
 * Checks Windows built-in role membership by delegating to WindowsPrincipal.IsInRole behind an
 * interface.
 */
using System.Security.Principal;

namespace JobManager.Service.WatchDog
{
    public class UserRoleService : IUserRoleService
    {
        public bool IsUserInRole(WindowsPrincipal principal, WindowsBuiltInRole role)
        {
            return principal.IsInRole(role);
        }
    }
}
