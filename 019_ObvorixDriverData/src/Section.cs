/*
 * A selectable node that groups children and gathers its items recursively from them.
 */
namespace Obvorix.Driver.Data
{
    using System.Collections.Generic;

    public class Section : Selectable
    {
        /// <summary>
        /// Flattens in child order, appending each child's items in turn, so nested sections
        /// contribute depth-first. Selectables must be set, since iterating a null list throws.
        /// </summary>
        public override Item[] GetItems()
        {
            List<Item> items = new List<Item>();
            foreach (Selectable selectable in this.Selectables)
                items.AddRange(selectable.GetItems());
            return items.ToArray();
        }

        public List<Selectable> Selectables { get; set; }

        public int MaxItems { get; set; }

        public bool IsRandom { get; set; }

        public bool IncludeWithParent { get; set; }

        public int SectionId { get; set; }
    }
}
