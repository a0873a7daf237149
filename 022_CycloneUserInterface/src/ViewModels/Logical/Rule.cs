/*
 * Keeps a list of StatusItem entries that is created on the first add; deleting removes the entry
 * whose QualifiedName equals the given item's.
 */
using Cyclone.UserInterface.ViewModels.Logical;
using System.Collections.Generic;
using System.Linq;

namespace Cyclone.UserInterface.ViewModels.Logical
{
    public class Rule
    {
        public IList<StatusItem> Parts { get; set; }

        public void AddItem(StatusItem part)
        {
            if (Parts == null)
                Parts = new List<StatusItem>();
            Parts.Add(part);
        }

        public void DeleteItem(StatusItem part)
        {
            // Matching by QualifiedName lets a different instance with the same name remove the
            // stored entry, and only the first match goes.
            var target = Parts?.FirstOrDefault(i => i.QualifiedName == part.QualifiedName);
            if (target != null)
            {
                Parts?.Remove(target);
            }
        }
    }
}
