using Newtonsoft.Json.Linq;
using System;
using System.Globalization;
using System.Linq;

namespace Obvorix.Driver.Data
{
    public partial class AssessmentV1Parser
    {
        /// <summary>
        /// Finds the version of the iMasters 8 browser to use for delivering the exam.
        /// This value is read from the @securebrowserversion field of the assessment package.
        /// </summary>
        /// <param name="input">Assessment package the customer has requested to be rendered.</param>
        /// <returns>Integer representing the version of the iMasters 8 browser that should be run with the assessment.</returns>
        private int GetSecureBrowserVersion(dynamic input)
        {
            // for compatibility, look for a @securebrowserversion field in the assessment content package
            // and use it as the iMasters 8 browser version if it is present
            int version = 0;
            // A missing or unparseable value leaves version at 0, which the floor below turns into
            // 25.
            if (input[ "@securebrowserversion" ] != null)
                int.TryParse(input[ "@securebrowserversion" ].Value, NumberStyles.Any, CultureInfo.InvariantCulture, out version);

            // Force version 25 if the package asks for version 24 or lower.
            if (version <= 24)
            {
                // Anything at or below 24, including 0 and negatives, becomes 25, so the result is
                // never below 25.
                return 25;
            }

            return version;
        }

        /// <summary>
        /// Finds a form based on a form name identifier.
        /// </summary>
        /// <param name="input">Parsed assessment package that is being rendered (AssessmentBundle)</param>
        /// <returns>AssessmentForm part of the assessment package to render</returns>
        private dynamic GetForm(dynamic input)
        {
            dynamic form = null;

            // When the package holds a single form rather than a list, the loop throws and the
            // catch records that form's name and returns the whole input.
            try
            {
                // Loops through all forms and gathers a list.
                foreach (var frm in input)
                {
                    var formName = (string)frm["@formName"];

                    // If the name does not exist we should add it to the list.
                    if (!_formNames.Exists(name => name == formName))
                    {
                        _formNames.Add(formName);
                    }

                    // An empty _formName matches every form, and each later match overwrites the
                    // earlier one, so the last matching form wins. Underscores in the package name
                    // compare as spaces, ignoring case.
                    if (string.IsNullOrEmpty(_formName) || _formName.Equals(formName.Replace('_', ' '), StringComparison.InvariantCultureIgnoreCase))
                    {
                        form = frm;
                    }
                }
            }
            catch (Exception _)
            {
                // Handle single form error.
                try
                {
                    // Lets add the name to the collection.
                    var formName = (string)input["@formName"];

                    if (!_formNames.Exists(name => name == formName))
                    {
                        _formNames.Add(formName);
                    }
                }
                catch (Exception _a)
                {
                    // Ignore the form name since we could not find it.
                }

                // Else return the passed input.
                return input;
            }

            // If no form matched, the first form in the package is used.
            return form ?? input[0];
        }
    }
}
