/*
 * Keeps a rule's parts in a list created on the first add, and deletes parts by matching their
 * qualified name.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class BitSampleRule
    {
        /// <summary>
        /// Gets or sets the parts of the rule
        /// </summary>
        public IList<BitSampleItem> Parts { get;set; }

        public void AddItem(BitSampleItem part)
        {
            if (Parts==null) Parts = new List<BitSampleItem>();
            Parts.Add(part);
        }

        public void DeleteItem(BitSampleItem part)
        {
            // Removes only the first part with an equal QualifiedName, and does nothing if Parts
            // is null.
            BitSampleItem fitem = Parts?.FirstOrDefault(i => i.QualifiedName == part.QualifiedName);
            if (fitem != null)
            {
                Parts?.Remove(fitem);
            }
        }

    }
}
