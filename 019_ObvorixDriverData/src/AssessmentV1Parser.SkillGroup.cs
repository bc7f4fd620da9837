/*
 * Parses one skill group node from the dynamic assessment input. It registers a SkillGroup,
 * appends any nested sections to _selectables through ParseSection, then parses the group's items,
 * may trim them to a selection count, adds their MaxScore to the group, and appends them after the
 * sections.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Obvorix.Driver.Data
{
    public partial class AssessmentV1Parser
    {
        /// <summary>
        /// Parses the skill group.
        /// </summary>
        /// <param name="input">The group section.</param>
        private void ParseSkillGroup(dynamic input)
        {
            string desc = input["@title"];
            string ident = input["@ident"];
            // The id is the list count before adding, so _skillGroups[id] later finds this group;
            // with two groups already stored, id is 2.
            int id = _skillGroups.Count();

            _skillGroups.Add(new SkillGroup
            {
                Id = id,
                Name = desc,
                Identity = ident
            });

            if (input.section != null)
            {
                // If iterating over section fails, the catch parses section as one node.
                try
                {
                    foreach (dynamic section in input.section)
                    {
                        _selectables.Add(ParseSection(section, id));
                    }
                }
                catch (Exception)
                {
                    _selectables.Add(ParseSection(input.section, id));
                }
            }

            if (input.item != null)
            {
                //Random Selection
                int count = 0;
                // If parsing fails, count stays 0, which turns off the trimming below.
                int.TryParse(input.selection_ordering.selection.selection_number.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out count);
                bool isRandomOrder = input.selection_ordering.order["@order_type"].Value.ToString().Equals("random", StringComparison.InvariantCultureIgnoreCase);

                List<Selectable> items = new List<Selectable>();
                // The same fallback applies here: item is parsed as one node when iterating over
                // it fails.
                try
                {
                    foreach (dynamic selection in input.item)
                    {
                            items.Add(ParseItem(selection, id));
                        
                    }
                }
                catch (Exception)
                {
                    items.Add(ParseItem(input.item, id));
                }

                //calculate skill item count
                if (_randomize && count > 0 && count < items.Count())
                {
                    // Keeps count items, picked at random when the order type is random, otherwise
                    // the first ones. For example, 10 items with count 4 keeps items 0 to 3.
                    items = (isRandomOrder ? items.OrderBy(item => _randomGen.Next()) : items.AsEnumerable()).Take(count).ToList();
                }

                //calculate max score by skill group
                items.ForEach(item =>
                {
                    // Only objects whose exact type is Item add to the group's MaxScore; any other
                    // type adds nothing.
                    if (item.GetType() == typeof(Item))
                        _skillGroups[id].MaxScore += ((Item)item).MaxScore;
                });

                _selectables.AddRange(items);
            }
        }
    }
}
