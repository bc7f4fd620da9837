/*
 * Builds an Item from one parsed element's attribute values, tagging it with its skill group and
 * the name of the section or group added most recently.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Obvorix.Driver.Data
{
  public partial class AssessmentV1Parser
  {
    #region Skill Groups

    private readonly List<SkillGroup> _skillGroups = new List<SkillGroup>();

    #endregion

    #region Selectables

    private List<Selectable> _selectables = new List<Selectable>();

    #endregion

    #region Forms

    private readonly List<Section> _sections = new List<Section>();

    private readonly List<string> _formNames = new List<string>();

    #endregion

    #region Parsing Methods
    private Item ParseItem(dynamic input, int skillGroupId)
    {
      var item = new Item
      {
        Attempts = 0,
        MaxAttempts = -1,
        MarkedForReview = false,
        SkillGroupId = skillGroupId,
      };

      item.Identity = input["@ident"].Value;
      item.Title = input["@title"].Value;
      item.Type = input["@type"].Value;
      item.Uri = input["@uri"].Value;
      // The invariant culture makes "2.5" parse as 2.5 whatever the machine's locale; non-numeric
      // text throws FormatException.
      item.MaxScore = double.Parse(input["@weight"].Value, System.Globalization.CultureInfo.InvariantCulture);
      // Uses the latest section's title when any section exists, otherwise the latest skill
      // group's name; if both lists are empty, Last() throws.
      item.SectionName = _sections != null && _sections.Count > 0 ? _sections.Last().Title : _skillGroups.Last().Name;

      return item;
    }

    #endregion
  }
}
