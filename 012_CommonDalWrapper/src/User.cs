/*
 * User entity with id and name; the constructor starts its preference and view collections empty,
 * so new users can receive them without null checks.
 */
using System.Collections.Generic;

namespace Common.DalWrapper
{
    public partial class User
    {
        public User()
        {
            this.tblPreferences = new HashSet<Preference>();
            this.tblViews = new HashSet<View>();
        }

        public int Id { get; set; }
        public string Name { get; set; }

        public virtual ICollection<Preference> tblPreferences { get; set; }
        public virtual ICollection<View> tblViews { get; set; }
    }
}
