/*
 * Builds a Section tree from a dynamic assessment node by recursing through child sections and
 * items, optionally shuffling and truncating them, and keeping the skill group's MaxScore equal to
 * the scores of the items that are kept. Each nested call adds its own kept items' scores, so when
 * a parent drops a child section, RemoveSectionScore walks that child's subtree and subtracts
 * those scores again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Microsoft.CSharp.RuntimeBinder;

namespace Obvorix.Driver.Data
{
    public partial class AssessmentV1Parser
    {
        /// <summary>
        /// Builds one section recursively, registering it in _sections before bridator children so a
        /// parent always gets a lower SectionId than bridator nested sections.
        /// </summary>
        private Section ParseSection(dynamic input, int skillGroupId)
        {
            int selectionCount;
            // If parsing fails, selectionCount is 0, and later steps treat that as keeping every
            // item.
            int.TryParse(input.selection_ordering.selection.selection_number.Value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out selectionCount);
            var section = new Section {Identity = input["@ident"], Title = input["@title"], IncludeWithParent = false, IsRandom = input.selection_ordering.order["@order_type"].Value.ToString().Equals("random", StringComparison.InvariantCultureIgnoreCase)};
            section.MaxItems = selectionCount;
            // IDs follow registration order, so the first section parsed gets 0, its first child
            // 1, and so on.
            section.SectionId = _sections.Count();
            _sections.Add(section);
            List<Selectable> items = new List<Selectable>();
            if (input.section != null)
            {
                try
                {
                    // A collection of child sections is iterated; when input.section is a single
                    // node and iterating it throws, the catch parses that node as one section.
                    foreach (var item in input.section)
                    {
                        items.Add(ParseSection(item, skillGroupId));
                    }
                }
                catch (Exception)
                {
                    items.Add(ParseSection(input.section, skillGroupId));
                }
                
            }
            try
            {
                // Items use the same pattern: iterate a collection, or fall back to a single node
                // in the catch.
                foreach (var item in input.item)
                {
                    items.Add(ParseItem(item, skillGroupId));
                }
            }
            catch (Exception)
            {
                items.Add(ParseItem(input.item, skillGroupId));
            }
            // Shuffling sorts on a fresh random key per entry; non-random sections keep document
            // order.
            items = section.IsRandom ? items.OrderBy(item => _randomGen.Next()).ToList() : items;
            // A count of zero or at least the item count keeps every item.
            if (_randomize && selectionCount > 0 && selectionCount < items.Count())
            {
                // With selectionCount 2 and 5 entries, entries 2 to 4 are dropped, and any dropped
                // sections have their already-added scores removed.
                items.GetRange(selectionCount, items.Count() - selectionCount).OfType<Section>().ToList()
                    .ForEach(dropped => RemoveSectionScore(dropped, skillGroupId));
                items = items.GetRange(0, selectionCount).ToList();
            }
            items.ForEach(item =>
            {
                // The exact type check counts only direct Item instances here; nested sections
                // added their own items' scores during their recursive call.
                if (item.GetType() == typeof (Item))
                    _skillGroups[skillGroupId].MaxScore += ((Item) item).MaxScore;
            });
            section.Selectables = items.ToList();
            return section;
        }

        /// <summary>
        /// Reverses the score additions a dropped section made, recursing into its nested sections.
        /// </summary>
        private void RemoveSectionScore(Section section, int skillGroupId)
        {
            foreach (var selectable in section.Selectables)
            {
                if (selectable.GetType() == typeof (Item))
                    _skillGroups[skillGroupId].MaxScore -= ((Item) selectable).MaxScore;
                else if (selectable is Section)
                    RemoveSectionScore((Section) selectable, skillGroupId);
            }
        }
    }
}
