/*
 * Cartridge usage for one position, holding a list of name-and-batch entries with the microliters
 * used.
 */
using Common.Business.Interfaces.Models;
using System.Collections.Generic;

namespace Common.Business.Models
{
    public class CartridgeBatch : ICartridgeBatch
    {
        /// <summary>
        /// This constructor leaves Info null; only the position constructor creates an empty list.
        /// </summary>
        public CartridgeBatch()
        {
        }
        public CartridgeBatch(int position)
        {
            Position = position;
            Info = new List<ICartridgeBatchInfo>();
        }

        public int Position { get; set; }

        public IList<ICartridgeBatchInfo> Info { get; set; }
    }
}
