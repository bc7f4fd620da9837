/*
 * Holds the catalog of user-interface text as one string property per key, each starting with an
 * English default that JSON can overwrite. CreateLocalizedStrings turns a JSON object into an
 * instance through Json.NET. After that, callers read text either through the typed properties or
 * by key name through the string indexer, and KeyExists answers whether a name is a key. The
 * name-based paths and ToDictionary, which exports every key with its current value, all use
 * reflection over the runtime type's public properties, so a new string property marked
 * [JsonProperty] becomes loadable, readable by name and exported with no other change. Most
 * setters are private, so for those keys JSON and code inside the class are the only writers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace Obvorix.Data
{
    /// <summary>
    /// Represents the key and replacements values for strings within Console 8.
    /// </summary>
    public class LocalizedStrings
    {
        /// <summary>
        /// Static method to create a <see cref="LocalizedStrings"/> instance with the provided JSON data.
        /// </summary>
        /// <param name="json">A json string.</param>
        /// <returns>A <see cref="LocalizedStrings"/> instance.</returns>
        public static LocalizedStrings CreateLocalizedStrings(string json)
        {
            // Json.NET builds the instance with the parameterless constructor, so every property
            // starts with bridator English initializer. Only keys present in the JSON overwrite it, so
            // a partial translation still shows English for the keys it leaves out. Unknown JSON
            // keys are ignored under default settings. A key given as an explicit null replaces
            // the default with null. A null, empty or whitespace-only string returns null instead
            // of an instance.
            return JsonConvert.DeserializeObject<LocalizedStrings>(json);
        }

        /// <summary>
        /// Checks for property existance and returns true if it us present
        /// </summary>
        /// <param name="key">A Localized staring key.</param>
        /// <returns>Returns true if property exists</returns>
        public bool KeyExists(string key)
        {
            // Reflection's GetProperty(string) matches public instance or static properties by
            // exact, case-sensitive name, so "General_Ok" returns true but "general_ok" returns
            // false, even though Json.NET accepts the lower-case spelling when loading. The name
            // "Item" also returns true, because it matches the indexer declared below. A null key
            // makes GetProperty throw ArgumentNullException instead of returning false. GetType()
            // is the runtime type, so a derived class's extra public properties would count as
            // keys too.
            return GetType().GetProperty(key) != null;
        }

        /// <summary>
        /// Get or sets the localized string value for the key provided.
        /// </summary>
        /// <param name="propertyName">A key representing a string replacement value.</param>
        /// <returns>The string replacement or an empty string.</returns>
        public string this[string propertyName]
        {
            // The getter resolves the key with the same reflection lookup as KeyExists. A name for
            // which KeyExists is true reads that property's current value, and a name for which it
            // is false yields the empty string instead of an exception.
            get
            {
                // If no key is provided, or if no property matches the key,
                // return an empty string.
                if (propertyName == null)
                {
                    // The null check has to come before the reflection call, because GetProperty
                    // throws ArgumentNullException on a null name.
                    return string.Empty;
                }

                // Same exact, case-sensitive match as KeyExists: this["General_Ok"] reads the
                // property, while this["GENERAL_OK"] finds nothing and falls through to the empty
                // string.
                var prop = GetType().GetProperty(propertyName);

                // A null PropertyInfo means no public property has this name, which is the
                // unknown-key case.
                if (prop != null)
                {
                    // The value is cast, not converted, so a key that the JSON set to an explicit
                    // null returns null here, not the empty string. For the key "Item" the lookup
                    // finds the indexer itself, and GetValue called without index arguments throws
                    // TargetParameterCountException.
                    return (string)prop.GetValue(this);
                }

                // Callers cannot tell an unknown key from a key whose value is the empty string,
                // such as Installer_Wizard_Finish_SubHeader by default. KeyExists is the way to
                // tell the two apart.
                return string.Empty;
            }

            // Being private, this setter can only be called from inside the class. Other code can
            // change values only through JSON at creation or through the few properties that have
            // public setters.
            private set
            {
                // PropertyInfo.SetValue writes through the property's setter even when that setter
                // is private, as most are here. An unknown name makes GetProperty return null, so
                // this line throws NullReferenceException, and a null name throws
                // ArgumentNullException. The getter guards against both cases, but this setter
                // does not.
                GetType().GetProperty(propertyName).SetValue(this, value);
            }
        }

        /// <summary>
        /// Returns a dictionary representation of the localized string values.
        /// </summary>
        /// <returns>A dictionary object.</returns>
        public Dictionary<string, string> ToDictionary()
        {
            // A new dictionary is built on every call, so the result is a snapshot. Later writes
            // to the properties do not show up in it, and edits to it do not reach the properties.
            var values = new Dictionary<string, string>();

            // GetProperties() returns the public instance and static properties, and the indexer
            // is among them. Reflection does not guarantee the order of that array, so the
            // dictionary's enumeration order should not be taken to follow declaration order.
            foreach (PropertyInfo info in GetType().GetProperties())
            {
                // The indexer is reported as a property named "Item", and reading it without an
                // index argument would throw TargetParameterCountException, so it is skipped.
                // Every other property here is a string key.
                if (info.Name != "Item")
                {
                    // Add throws on a repeated key, but property names within one type are
                    // distinct, so each key is added exactly once. A value the JSON set to null is
                    // stored as null, the same value the indexer returns for that key.
                    values.Add(info.Name, (string)info.GetValue(this));
                }
            }

            // The result maps exact property names to current values. For example, "General_Ok"
            // maps to "OK" when the loaded JSON left that key out, or to the translated text when
            // it supplied one.
            return values;
        }

        /// <summary>
        /// [JsonProperty] is what lets Json.NET write a property whose setter is private. Without
        /// the attribute, the default contract resolver treats such a property as read-only and
        /// keeps the English default whatever the JSON says. JSON keys match the property names as
        /// written, and Json.NET falls back to a case-insensitive match, so "aboutdialog_title"
        /// would also fill this property.
        /// </summary>
        [JsonProperty]
        public string AboutDialog_Title { get; private set; } = "About Console 8";

        /// <summary>
        /// The default text holds an abbreviation as literal characters. A translation replaces the
        /// whole string, so each language decides how to render it.
        /// </summary>
        [JsonProperty]
        public string Admin_SystemCheck_AssociateProctor { get; private set; } = "Associate a Proctor to CATC";

        /// <summary>
        /// Ends with a space because it is the first of three pieces. AlertPrefix +
        /// Admin_Home_AlertText + Admin_Home_AlertSuffix gives "... no longer supported. Please
        /// update to the latest version as soon as possible." A translation that drops the trailing
        /// space runs "Please" into the next word.
        /// </summary>
        [JsonProperty]
        public string Admin_Home_AlertPrefix { get; private set; } = "This version of Compass is no longer supported. Please ";

        /// <summary>
        /// Past-due counterpart of Admin_Home_AlertPrefix, also ending in a space. With
        /// Admin_Home_AlertText and Admin_Home_AlertSuffix_PastDue it reads "... You must update to
        /// the latest version before you can deliver exams."
        /// </summary>
        [JsonProperty]
        public string Admin_Home_AlertPrefix_PastDue { get; private set; } = "This version of Compass is no longer supported. You must ";

        /// <summary>
        /// The middle piece shared by both alert sentences, with no leading or trailing space of
        /// its own. The prefix and suffix around it supply the spacing, so a translation's word
        /// order has to fit this prefix, text and suffix split.
        /// </summary>
        [JsonProperty]
        public string Admin_Home_AlertText { get; private set; } = "update to the latest version";

        /// <summary>
        /// Starts with a space so it can follow Admin_Home_AlertText directly, and it carries the
        /// sentence's final period.
        /// </summary>
        [JsonProperty]
        public string Admin_Home_AlertSuffix { get; private set; } = " as soon as possible.";

        /// <summary>
        /// Leading space for the same reason. Swapping only the prefix and suffix turns the normal
        /// alert into the past-due one while the middle text stays shared.
        /// </summary>
        [JsonProperty]
        public string Admin_Home_AlertSuffix_PastDue { get; private set; } = " before you can deliver exams.";

        /// <summary>
        /// Same English text as Janus_Loading_Screen_Title. Because they are separate keys, the two
        /// can be translated differently, and editing one does not change the other.
        /// </summary>
        [JsonProperty]
        public string Compass_Label_ProcessRequest { get; private set; } = "Processing Request";

        /// <summary>
        /// Near-duplicate of Janus_Loading_Screen_Wait, which capitalises "Wait". The two are
        /// independent keys, each with its own JSON entry.
        /// </summary>
        [JsonProperty]
        public string Compass_Label_PleaseWait { get; private set; } = "Please wait...";

        [JsonProperty]
        public string Compass_Label_TakeAnotherExam { get; private set; } = "Take another exam";

        /// <summary>
        /// Compass_Label_ResumeExamBtn holds the short action caption and Compass_Label_ResumeExam
        /// holds a heading with different wording. The key names, not the texts, tell them apart.
        /// </summary>
        [JsonProperty]
        public string Compass_Label_ResumeExamBtn { get; private set; } = "Resume Exam";

        [JsonProperty]
        public string Compass_Label_ResumeExam { get; private set; } = "In-progress exams";

        /// <summary>
        /// A two-sentence default with no format items, so it can be shown as is without
        /// string.Format.
        /// </summary>
        [JsonProperty]
        public string Compass_Label_ResumeExamNote { get; private set; } = "We noticed you have exams in-progress. Select an exam to resume or start a new exam.";

        [JsonProperty]
        public string AvailableUpdates_Nodes_Programs { get; private set; } = "Program Updates";

        [JsonProperty]
        public string AvailableUpdates_Nodes_System { get; private set; } = "System Updates";

        /// <summary>
        /// One of the few keys with a public setter, so code outside the class can replace this
        /// text after loading. Json.NET would fill it even without [JsonProperty], since the setter
        /// is public.
        /// </summary>
        [JsonProperty]
        public string CompassLabel_EnterExamGroup { get; set; } = "Enter exam group";

        /// <summary>
        /// Also publicly settable, like CompassLabel_EnterExamGroup. Its default is a single word.
        /// </summary>
        [JsonProperty]
        public string CompassLabel_CompassChoiceOR { get; set; } = "OR";

        /// <summary>
        /// The CompassError_ keys are plain sentences without format items, so they need no
        /// arguments and contain no braces for string.Format to interpret.
        /// </summary>
        [JsonProperty]
        public string CompassError_ProgramRequired { get; private set; } = "A program must be selected.";

        [JsonProperty]
        public string CompassError_ExamGroupSelectionRequired { get; private set; } = "Either an exam group value must be entered or an entry selected.";

        /// <summary>
        /// Braces are the only characters composite formatting treats specially, and this long
        /// sentence has none, so passing it through string.Format would leave it unchanged.
        /// </summary>
        [JsonProperty]
        public string CompassError_InvalidExamGroupEntry { get; private set; } = "The Exam Group ID is invalid. Please check the ID and enter it again, or see the Obvorix Center Administrator for assistance.";

        [JsonProperty]
        public string CompassLocal_Proctor_ProctorAuthentication { get; private set; } = "Proctor Authentication";

        /// <summary>
        /// The missing space before the closing brace has no effect; this is an ordinary
        /// private-set property like its neighbours.
        /// </summary>
        [JsonProperty]
        public string CompassLocal_Proctor_FieldsRequired { get; private set;} = "All fields are required.";

        [JsonProperty]
        public string CompassLocal_Proctor_Accommodations { get; private set; } = "Accommodations";

        [JsonProperty]
        public string CompassLocal_Proctor_NotifyProctor { get; private set; } = "Candidate, please notify the proctor that you are ready to proceed.";

        [JsonProperty]
        public string CompassLocal_Proctor_VeryInformation { get; private set; } = "Candidate, please verify that the following information is correct.";

        /// <summary>
        /// &amp;amp; is an HTML entity. It shows as a single &amp; only where the string is
        /// rendered as HTML, and as the five literal characters in a plain-text control.
        /// </summary>
        [JsonProperty]
        public string CompassLocal_Proctor_InformationHeader { get; private set; } = "Candidate &amp; Exam Information";

        [JsonProperty]
        public string CompassLocal_Proctor_ExamDetails { get; private set; } = "Exam details";

        [JsonProperty]
        public string CompassLocal_Proctor_TestCenter { get; private set; } = "Test center";

        [JsonProperty]
        public string CompassLocal_Proctor_PaymentType { get; private set; } = "Payment type";

        [JsonProperty]
        public string CompassLocal_Proctor_ChangeExam { get; private set; } = "Change exam";

        [JsonProperty]
        public string CompassLocal_Proctor_ChangeLanguage { get; private set; } = "Change language";

        [JsonProperty]
        public string CompassLocal_Proctor_UnlockExam { get; private set; } = "Unlock Exam";

        /// <summary>
        /// Uses the same &amp;amp; entity as CompassLocal_Proctor_InformationHeader, with the same
        /// HTML-only rendering.
        /// </summary>
        [JsonProperty]
        public string CompassLocal_Proctor_VerifyAndUnlock { get; private set; } = "Verify &amp; Unlock Exam";

        [JsonProperty]
        public string CompassLocal_Proctor_DoubleTime { get; private set; } = "Double-Time";

        /// <summary>
        /// The number in this label is literal wording, not a format item, so a translation changes
        /// only what is shown and no argument is substituted.
        /// </summary>
        [JsonProperty]
        public string CompassLocal_Proctor_Extra30mins { get; private set; } = "Additional 30 Minutes";

        [JsonProperty]
        public string ConsoleUpdater_Download { get; private set; } = "Updates are being downloaded...";

        [JsonProperty]
        public string ConsoleUpdater_Download_Failed { get; private set; } = "Updates failed to download. Retry or if the issue persists, contact Customer Service.";

        [JsonProperty]
        public string ConsoleUpdater_Download_FailedConfig { get; private set; } = "Failed to import the selected updates, invalid configuration was supplied.";

        [JsonProperty]
        public string ConsoleUpdater_Download_Succeeded { get; private set; } = "Updates successfully downloaded.";

        /// <summary>
        /// Two composite-format items: string.Format(ConsoleUpdater_Label_DownloadProgress, 12, 40)
        /// gives "12 MB of 40 MB downloaded." A translation may reorder {0} and {1}, but adding {2}
        /// makes string.Format throw FormatException when only two arguments are passed.
        /// </summary>
        [JsonProperty]
        public string ConsoleUpdater_Label_DownloadProgress { get; private set; } = "{0} MB of {1} MB downloaded.";

        [JsonProperty]
        public string ConsoleUpdater_Label_Header { get; private set; } = "Updates are being installed.";

        [JsonProperty]
        public string ConsoleUpdater_Label_Update_Failed { get; private set; } = "Update failed to install. Retry or if the issue persists, contact Customer Service.";

        [JsonProperty]
        public string ConsoleUpdater_Label_Update_Restart { get; private set; } = "Console 8 updater must restart to continue.";

        [JsonProperty]
        public string ConsoleUpdater_Label_Update_Succeeded { get; private set; } = "Updates successfully installed.";

        /// <summary>
        /// The TELBEZOInfo_ label values end in a colon inside the text itself, so the colon is
        /// translated along with the label.
        /// </summary>
        [JsonProperty]
        public string TELBEZOInfo_Label_CurrentCenterID { get; private set; } = "Obvorix ID:";

        [JsonProperty]
        public string TELBEZOInfo_Label_CurrentCenterName { get; private set; } = "CATC Name:";

        [JsonProperty]
        public string TELBEZOInfo_Label_SelectCenter { get; private set; } = "Select a Obvorix Authorized Testing Center:";

        [JsonProperty]
        public string TELBEZOInfo_Message_CenterInfoNotSet { get; private set; } = "Associate this Machine to a Obvorix Authorized Testing Center.";

        /// <summary>
        /// A two-sentence default with no format items. The abbreviation in it is literal text.
        /// </summary>
        [JsonProperty]
        public string TELBEZOInfo_Message_NotAMemberOfCurrentCenter { get; private set; } = "You are not a member of the Obvorix Authorized Testing Center associated to this machine. You may select an alternate CATC below or cancel to continue as a Test Candidate.";

        [JsonProperty]
        public string Error_AuthenticationFailed { get; private set; } = "Your Username/Password are Invalid. Re-enter Your Credentials.";

        [JsonProperty]
        public string Error_Configuration_CenterNotSet { get; private set; } = "In order to proceed, a Proctor must log in and associate this machine to a Obvorix Authorized Testing Center.";

        /// <summary>
        /// The figures in this message are literal text, not format items, so no argument is
        /// substituted into it.
        /// </summary>
        [JsonProperty]
        public string Error_Diagnostics_MinimumScreenResoutionViolation { get; private set; } = "Minimum Screen Resolution of 1000 x 700 not met";

        /// <summary>
        /// The single {0} item is filled by string.Format. For example, passing "X" gives "Multiple
        /// versions of X were detected on this machine. ...", and the two spaces after the first
        /// period are kept exactly as written.
        /// </summary>
        [JsonProperty]
        public string Error_Diagnostics_MultipleSuitesInstalled { get; private set; } = "Multiple versions of {0} were detected on this machine.  Console 8 will only support a single version.";

        /// <summary>
        /// Same {0} placement and double space after the first sentence as
        /// Error_Diagnostics_MultipleSuitesInstalled.
        /// </summary>
        [JsonProperty]
        public string Error_Diagnostics_NoSupportedSuites { get; private set; } = "We were unable to detect a supported version of {0}.  To proceed, you must install a supported version.";

        [JsonProperty]
        public string Error_Diagnostics_QAConfigurationNullorDriverQAMode { get; private set; } = "QAConfiguration is null or DriverQAMode is not enabled";

        [JsonProperty]
        public string Error_Diagnostics_Startup_GeneralFailure { get; private set; } = "Your machine has failed one or more startup diagnostic checks. Console 8 will now close.";

        [JsonProperty]
        public string Error_Exam_DownloadExamFileFailed { get; private set; } = "Exam file failed to download. Retry or if the issue persists, contact Customer Service.";

        [JsonProperty]
        public string Error_Exam_FailedScoring { get; private set; } = "An error occurred while scoring your exam. Contact your Proctor.";

        [JsonProperty]
        public string Error_Exam_MayNotSelfProctor { get; private set; } = "You are not allowed to proctor your own exam.";

        [JsonProperty]
        public string Error_Exam_NDANotFound { get; private set; } = "The Non-Disclosure Agreement was not found.  Contact your Proctor.";

        [JsonProperty]
        public string Error_Exam_NotAuthorizedToProctor { get; private set; } = "Proctor not authorized for this Obvorix Authorized Testing Center.";

        [JsonProperty]
        public string Error_Exam_NotDownloaded { get; private set; } = "The exam selected is not downloaded yet, please contact your Proctor or Administrator for assistance.";

        [JsonProperty]
        public string Error_ImpersonationInsufficientRights { get; private set; } = "The admin account specified does not have sufficient credentials.";

        [JsonProperty]
        public string Error_InvalidIPAddress { get; private set; } = "Invalid IP Address";

        /// <summary>
        /// {0} is followed by a comma and {1} ends the sentence: string.Format(value, "host1",
        /// 8080) gives "... at host1, port 8080."
        /// </summary>
        [JsonProperty]
        public string Error_LAN_ConnectFailure { get; private set; } = "Could not connect to Console LAN server at {0}, port {1}.";

        [JsonProperty]
        public string Error_LAN_LanguageMismatch { get; private set; } = "Client and server language mismatch.  Client and server must be configured with the same language.";

        [JsonProperty]
        public string Error_LAN_PortInUse { get; private set; } = "Port is already in use.";

        /// <summary>
        /// {0} appears twice, on either side of {1}, so one argument is inserted in two places.
        /// string.Format(value, "|", "A, B") gives "The following will NOT be installed:|A,
        /// B|Contact your Proctor".
        /// </summary>
        [JsonProperty]
        public string Error_LAN_UnableToInstall { get; private set; } = "The following will NOT be installed:{0}{1}{0}Contact your Proctor";

        [JsonProperty]
        public string Error_Login_InsufficientRights { get; private set; } = "Your Obvorix registration is incomplete. Contact Customer Service.";

        [JsonProperty]
        public string Error_Login_LANServer { get; private set; } = "This machine is configured as a LAN server and cannot deliver exams.  To take an exam, please login to a Client machine.  For further assistance, please contact your Proctor or Administrator.";

        /// <summary>
        /// {0} is the name inserted mid-sentence, with no closing period after "installed".
        /// </summary>
        [JsonProperty]
        public string Error_MachineRequirementsCheck_FontMissing { get; private set; } = "The required font, {0}, is not installed";

        /// <summary>
        /// {0} sits at the very end, after a colon and a space, so whatever the caller passes is
        /// appended after the fixed lead-in.
        /// </summary>
        [JsonProperty]
        public string Error_MachineRequirementsCheck_PreText { get; private set; } = "Your machine has failed one or more diagnostics checks. Resolve the following: {0}";

        [JsonProperty]
        public string Error_OperationFailedSystemError { get; private set; } = "Unable to connect to Obvorix servers. If the issue persists, contact Customer Service.";

        [JsonProperty]
        public string Error_Passwords_DontMatch { get; private set; } = "Passwords do not match. Re-enter password.";

        [JsonProperty]
        public string Error_Preloader_Launch_Console { get; private set; } = "Failed to initiate the Obvorix Console Application. Please contact Customer Services";

        /// <summary>
        /// Only the lower bound is a format item: string.Format(value, 1024) gives "Port number
        /// must be between 1024 and 65535." The upper bound is fixed text.
        /// </summary>
        [JsonProperty]
        public string Error_PortOutOfRange { get; private set; } = "Port number must be between {0} and 65535.";

        [JsonProperty]
        public string Error_PostComment_NotSubmitted { get; private set; } = "Comment not submitted successfully.";

        [JsonProperty]
        public string Error_RequiredFieldPassword { get; private set; } = "You must enter a password";

        [JsonProperty]
        public string Error_RequiredFields_Missing { get; private set; } = "Required fields have invalid or missing information.";

        [JsonProperty]
        public string Error_RequiredFieldUsername { get; private set; } = "You must enter a username";

        [JsonProperty]
        public string Error_Save_FailedConfiguration { get; private set; } = "Failed to save your requested configuration settings. Contact Customer Service.";

        /// <summary>
        /// {0} sits between two sentences and is followed by a period, so an argument that already
        /// ends in a period produces two in a row. The double spaces around it are kept as written.
        /// </summary>
        [JsonProperty]
        public string Error_Server_UnexpectedError { get; private set; } = "The Obvorix Console 8 server has experienced an unexpected error.  {0}.  Console must restart.  If the issue persists, please contact Customer Service.";

        [JsonProperty]
        public string Error_System_RestartCompass { get; private set; } = "System error. This may be due to Office compatibility. Please restart Compass. If the problem persists, contact Customer Service.";

        /// <summary>
        /// Same sentence as Error_UpdateServices_RequiresAdditionalSoftware, but without the
        /// trailing format item, so it can be shown without formatting.
        /// </summary>
        [JsonProperty]
        public string Error_UpdateServices_RequiredUpdatesNonAdmin { get; private set; } = "A required update must be completed. Contact your Proctor.";

        /// <summary>
        /// Adds a space and {0} after the text of Error_UpdateServices_RequiredUpdatesNonAdmin:
        /// string.Format(value, "X") ends "... Contact your Proctor. X".
        /// </summary>
        [JsonProperty]
        public string Error_UpdateServices_RequiresAdditionalSoftware { get; private set; } = "A required update must be completed. Contact your Proctor. {0}";

        [JsonProperty]
        public string Error_UpdateServices_ExamUpdateAvailable { get; private set; } = "An update to the exam is available and will be downloaded.";

        /// <summary>
        /// The X groups and hyphens are literal characters, not format items, so string.Format
        /// leaves them untouched. Only braces start a format item.
        /// </summary>
        [JsonProperty]
        public string Error_UserLicense_InvalidUserLicense { get; private set; } = "User License format is invalid. (XXX-XXXX-XXXX)";

        /// <summary>
        /// Same literal X-pattern convention as Error_UserLicense_InvalidUserLicense, with four
        /// groups instead of three.
        /// </summary>
        [JsonProperty]
        public string Error_Voucher_InvalidVoucher { get; private set; } = "Voucher format is invalid. (XXXX-XXXX-XXXX-XXXX)";

        [JsonProperty]
        public string ExamGroup_Title { get; private set; } = "Exam Group";

        [JsonProperty]
        public string ExamSelect_Filters { get; private set; } = "Applied Filters";

        [JsonProperty]
        public string ExamSelect_OfficeCompatibility { get; private set; } = "The Office version installed is not compatible.  Please contact your proctor or administrator for assistance.";

        [JsonProperty]
        public string Label_ExamGroup_Note { get; private set; } = "Do you want to associate your exam with an exam group";

        /// <summary>
        /// General_0 to General_9 differ only in the final digit, so a key can be built from a
        /// digit and read through the indexer: this["General_" + 7] returns "7" by default. A name
        /// such as "General_12" finds no property and returns the empty string.
        /// </summary>
        [JsonProperty]
        public string General_0 { get; private set; } = "0";

        [JsonProperty]
        public string General_1 { get; private set; } = "1";

        [JsonProperty]
        public string General_2 { get; private set; } = "2";

        [JsonProperty]
        public string General_3 { get; private set; } = "3";

        [JsonProperty]
        public string General_4 { get; private set; } = "4";

        [JsonProperty]
        public string General_5 { get; private set; } = "5";

        [JsonProperty]
        public string General_6 { get; private set; } = "6";

        [JsonProperty]
        public string General_7 { get; private set; } = "7";

        [JsonProperty]
        public string General_8 { get; private set; } = "8";

        [JsonProperty]
        public string General_9 { get; private set; } = "9";

        /// <summary>
        /// Short one-word captions like this have no trailing punctuation or spacing, so a
        /// translation can replace them freely.
        /// </summary>
        [JsonProperty]
        public string General_Back { get; private set; } = "Back";

        [JsonProperty]
        public string General_Browse { get; private set; } = "Browse";

        [JsonProperty]
        public string General_Cancel { get; private set; } = "Cancel";

        /// <summary>
        /// Three restart messages share their wording. This one starts with an asterisk and a
        /// space, and General_ChangesRequireRestartNotApplied holds the same sentence without them.
        /// </summary>
        [JsonProperty]
        public string General_ChangesRequireRestart { get; private set; } = "* Changes require Console 8 to be restarted.";

        [JsonProperty]
        public string General_ChangesRequireRestartNeedLogout { get; private set; } = "Changes require Console 8 to be restarted. You will now be logged out for the changes to be applied";

        /// <summary>
        /// Identical to General_ChangesRequireRestart minus the leading "* ", as a separate key
        /// with its own JSON entry.
        /// </summary>
        [JsonProperty]
        public string General_ChangesRequireRestartNotApplied { get; private set; } = "Changes require Console 8 to be restarted.";

        [JsonProperty]
        public string General_Clear { get; private set; } = "Clear";

        [JsonProperty]
        public string General_Close { get; private set; } = "Close";

        /// <summary>
        /// The separator is a key of bridator own because some languages use a different colon character
        /// or spacing.
        /// </summary>
        [JsonProperty]
        public string General_Colon { get; private set; } = ":";

        [JsonProperty]
        public string General_Completed { get; private set; } = "Completed";

        [JsonProperty]
        public string General_Confirm { get; private set; } = "Confirm";

        [JsonProperty]
        public string General_Domain { get; private set; } = "Domain";

        [JsonProperty]
        public string General_Download_Advisory { get; private set; } = "All exam content downloaded to the Compass Server will be pushed to each Compass Client machine, even if those machines do not have the required software installed.";

        [JsonProperty]
        public string General_Duration { get; private set; } = "Duration";

        [JsonProperty]
        public string General_ExportDone { get; private set; } = "Updates exported successfully.";

        [JsonProperty]
        public string General_Exporting { get; private set; } = "Updates are being exported...";

        /// <summary>
        /// General_Failed, General_Import_Failed and General_Failed_Exam all default to "Failed".
        /// As separate keys they can be translated to fit their own contexts, and ToDictionary
        /// exports all three.
        /// </summary>
        [JsonProperty]
        public string General_Failed { get; private set; } = "Failed";

        [JsonProperty]
        public string General_Import_Failed { get; private set; } = "Failed";

        [JsonProperty]
        public string General_Failed_Exam { get; private set; } = "Failed";
        
        /// <summary>
        /// A full sentence ending in a period, unlike the one-word status keys around it.
        /// </summary>
        [JsonProperty]
        public string General_FileExists { get; private set; } = "The update file already exists.";

        [JsonProperty]
        public string General_Finish { get; private set; } = "Finish";

        [JsonProperty]
        public string General_LoginWith { get; private set; } = "Or login with";

        [JsonProperty]
        public string General_ForgotPassword { get; private set; } = "Forgot your username or password?";

        [JsonProperty]
        public string General_ForgotPasswordLink { get; private set; } = "I Cannot Access My Account";

        [JsonProperty]
        public string General_HomeTitle_OrgAdmin { get; private set; } = "Test Center Admin";

        [JsonProperty]
        public string General_HomeTitle_TestCandidate { get; private set; } = "Home";

        [JsonProperty]
        public string General_ImportDone { get; private set; } = "Updates imported successfully.";

        [JsonProperty]
        public string General_Importing { get; private set; } = "Updates are being imported...";

        [JsonProperty]
        public string General_ImportLanguageError { get; private set; } = "The update file must match the installed language.";

        [JsonProperty]
        public string General_LAN_ClientsAreDownloading { get; private set; } = "Clients are downloading, please try again later.";

        [JsonProperty]
        public string General_LAN_ConfiguringServer { get; private set; } = "Configuring server, please wait...";

        /// <summary>
        /// Counterpart of Error_LAN_ConnectFailure with the same {0} and {1} order:
        /// string.Format(value, "host1", 8080) gives "... at host1, port 8080", with no closing
        /// period.
        /// </summary>
        [JsonProperty]
        public string General_LAN_ConnectSuccess { get; private set; } = "Connected to Console LAN server at {0}, port {1}";

        [JsonProperty]
        public string General_LAN_LoginContinue { get; private set; } = "Would you like to continue?";

        [JsonProperty]
        public string General_LAN_LoginServerFailure { get; private set; } = "Unable to connect to server.";

        [JsonProperty]
        public string General_LAN_Restart { get; private set; } = "Console must restart for these changes to take effect.";

        /// <summary>
        /// Same text as QA_Settings. The two are independent keys, so changing one leaves the other
        /// as it was.
        /// </summary>
        [JsonProperty]
        public string General_QA_Support { get; private set; } = "QA Settings";

        [JsonProperty]
        public string General_LAN_ServerIsUpdating { get; private set; } = "Server is updating, please try again later.";

        [JsonProperty]
        public string General_LAN_ServerMissingFiles { get; private set; } = "Server is configured but some files were missing from your system.  Please check for updates.";

        [JsonProperty]
        public string General_Language { get; private set; } = "Language";

        [JsonProperty]
        public string General_Login { get; private set; } = "Login";

        [JsonProperty]
        public string General_CleverLogin { get; private set; } = "Login with Clever";

        [JsonProperty]
        public string General_Logout { get; private set; } = "Logout";

        [JsonProperty]
        public string General_Minutes { get; private set; } = "Minutes";

        [JsonProperty]
        public string General_MOS { get; private set; } = "Microsoft Office Specialist";

        [JsonProperty]
        public string General_Next { get; private set; } = "Next";

        [JsonProperty]
        public string General_Repair { get; private set; } = "Repair";

        [JsonProperty]
        public string General_Uninstall { get; private set; } = "Uninstall";

        /// <summary>
        /// Same "Install" text as Offline_Button_Install and update_Install. Each key is loaded and
        /// exported separately.
        /// </summary>
        [JsonProperty]
        public string General_Install { get; private set; } = "Install";

        [JsonProperty]
        public string General_No { get; private set; } = "No";

        [JsonProperty]
        public string General_NoFileExists { get; private set; } = "No files to export.";

        [JsonProperty]
        public string General_NotConfigured { get; private set; } = "Not Configured";

        [JsonProperty]
        public string General_NotUsedForExam { get; private set; } = "Not Used for This Exam";

        [JsonProperty]
        public string General_Ok { get; private set; } = "OK";

        [JsonProperty]
        public string General_Passed { get; private set; } = "Passed";

        [JsonProperty]
        public string General_Password { get; private set; } = "Password";

        [JsonProperty]
        public string General_Pathway_Certify { get; private set; } = "Certify";

        [JsonProperty]
        public string General_Pathway_Practice { get; private set; } = "Practice";

        [JsonProperty]
        public string General_Pathway_Study { get; private set; } = "Study";

        /// <summary>
        /// A status sentence with no format item. General_PleaseWait_Loading below uses a space
        /// before its ellipsis, and that space is part of the stored text.
        /// </summary>
        [JsonProperty]
        public string General_PleaseWait_ConfigurationLoading { get; private set; } = "Configuration information is being loaded.";

        [JsonProperty]
        public string General_PleaseWait_Loading { get; private set; } = "Loading, please wait ...";

        [JsonProperty]
        public string General_Progress { get; private set; } = "Progress...";

        [JsonProperty]
        public string General_Refresh { get; private set; } = "Refresh";

        [JsonProperty]
        public string General_Register { get; private set; } = "Register";

        [JsonProperty]
        public string General_Resolve { get; private set; } = "Resolve";

        [JsonProperty]
        public string General_Save_PromptSaveChanges { get; private set; } = "Would you like to save your changes before continuing?";

        [JsonProperty]
        public string General_Settings { get; private set; } = "Settings";

        [JsonProperty]
        public string General_Terminate { get; private set; } = "Terminate";

        [JsonProperty]
        public string General_Unavailable { get; private set; } = "Unavailable";

        [JsonProperty]
        public string General_Updateavailable { get; private set; } = "Update available";

        [JsonProperty]
        public string General_DownloadingUpdate { get; private set; } = "Downloading Update...";

        [JsonProperty]
        public string General_Update { get; private set; } = "Update";

        [JsonProperty]
        public string General_Uploading { get; private set; } = "Uploading Results to Obvorix";

        [JsonProperty]
        public string General_Username { get; private set; } = "Username";

        [JsonProperty]
        public string General_Validate { get; private set; } = "Validate";

        [JsonProperty]
        public string General_ValidFile { get; private set; } = "This is not a valid update file.";

        [JsonProperty]
        public string General_Warning { get; private set; } = "Warning";

        [JsonProperty]
        public string General_Welcome_Console { get; private set; } = "Welcome to Console 8";

        /// <summary>
        /// {0} is followed directly by the exclamation mark: string.Format(value, "user1") gives
        /// "Welcome user1!".
        /// </summary>
        [JsonProperty]
        public string General_WelcomeUser { get; private set; } = "Welcome {0}!";

        [JsonProperty]
        public string General_Yes { get; private set; } = "Yes";

        /// <summary>
        /// The Verify_Identity_ values are field labels without trailing colons, unlike the
        /// TELBEZOInfo_ labels.
        /// </summary>
        [JsonProperty]
        public string Verify_Identity_Title { get; private set; } = "Verify Identity";

        [JsonProperty]
        public string Verify_Identity_FirstName { get; private set; } = "First Name";

        [JsonProperty]
        public string Verify_Identity_LastName { get; private set; } = "Last Name";

        [JsonProperty]
        public string Verify_Identity_DOB { get; private set; } = "Date of Birth";

        [JsonProperty]
        public string Verify_Identity_Email { get; private set; } = "Email Address";

        [JsonProperty]
        public string Verify_Identity_Country { get; private set; } = "Country";

        /// <summary>
        /// Same "Select" text as Label_Select, under an independent key.
        /// </summary>
        [JsonProperty]
        public string Verify_Identity_CountrySelect { get; private set; } = "Select";

        [JsonProperty]
        public string Information_Exam_ConfigurationTestResultsUploadStatus { get; private set; } = "Configuration test results do not get uploaded.";

        [JsonProperty]
        public string Information_Exam_NewExamFileMustDownload { get; private set; } = "In order to proceed, an update is required. Download now?";

        [JsonProperty]
        public string Information_Exam_NewExamFileMustDownloadRefused { get; private set; } = "Exam file failed to download. Contact your proctor.";

        [JsonProperty]
        public string Information_Exam_ResultsNotAvailable { get; private set; } = "Your results have uploaded, but we are unable to generate your official score report. Check back later or contact Customer Service.";

        [JsonProperty]
        public string Information_Exam_ResultsNotUploaded { get; private set; } = "Your results were not uploaded successfully. Contact your Proctor.";

        [JsonProperty]
        public string Information_Exam_ResultsUploaded { get; private set; } = "Your results have uploaded successfully!";

        [JsonProperty]
        public string Information_Product_NotInstalled { get; private set; } = "Product not installed";

        [JsonProperty]
        public string Information_Application_NotInstalled { get; private set; } = "(Application not installed)";

        /// <summary>
        /// Two items, {0} and {1}, each used once. string.Format(value, "X", "X") names X in both
        /// places, so the caller may pass the same value twice.
        /// </summary>
        [JsonProperty]
        public string Information_Software_NotInstalled { get; private set; } = "This version of {0} is not installed.  To launch these exams, you will need to uninstall the current {1} installation and install the desired version.";

        [JsonProperty]
        public string Information_NETFramework_NotInstalled { get; private set; } = ".NET Framework 4.5.2 is not installed";

        /// <summary>
        /// The key is just "Installer", with no suffix. The indexer and KeyExists find it by that
        /// exact name, and ToDictionary exports it under it.
        /// </summary>
        [JsonProperty]
        public string Installer { get; private set; } = "Compass Local Installer";

        [JsonProperty]
        public string Installer_CancelInstall { get; private set; } = "Cancel the installation process?";

        /// <summary>
        /// {0} ends the text with no period after it: string.Format(value, "C:\\Temp") gives "...
        /// downloaded to C:\Temp".
        /// </summary>
        [JsonProperty]
        public string Installer_Downloaded { get; private set; } = "Compass Local Installer downloaded to {0}";

        [JsonProperty]
        public string Updates_ServiceCommunicationError { get; private set; } = "Internal communication problem with the ObvorixNow service. Please try again later.";

        [JsonProperty]
        public string Installer_Error_CannotCalculateSizes { get; private set; } = "Could not calculate file sizes.";

        [JsonProperty]
        public string Installer_Error_CannotCleanRegistryKeys { get; private set; } = "Could not clean registry keys.";

        [JsonProperty]
        public string Installer_Error_CannotCopyFiles { get; private set; } = "Could not copy source files.";

        [JsonProperty]
        public string Installer_Error_CannotCreateRegistryEntries { get; private set; } = "Could not create registry entries.";

        [JsonProperty]
        public string Installer_Error_CannotCreateTargetDirectory { get; private set; } = "Could not create target directory.";

        [JsonProperty]
        public string Installer_Error_CannotInstallToProgramFiles { get; private set; } = "Cannot install to Program Files directory. Select a different install path.";

        [JsonProperty]
        public string Installer_Error_CannotLoadManifest { get; private set; } = "Could not load manifest data.";

        [JsonProperty]
        public string Installer_Error_CannotWriteFileList { get; private set; } = "Could not write file list.";

        [JsonProperty]
        public string Installer_Error_MustUninstall { get; private set; } = "Current installation of iQsystem found. Uninstall to continue.";

        [JsonProperty]
        public string Installer_Error_NoTargetPathDefined { get; private set; } = "No target path was defined.";

        [JsonProperty]
        public string Installer_Error_ProcessFailed { get; private set; } = "The process could not be run.";

        [JsonProperty]
        public string Installer_Error_SourceDirectoryDoesNotExist { get; private set; } = "Source directory does not exist.";

        [JsonProperty]
        public string Installer_Error_SourceDirectoryNotDefined { get; private set; } = "Source directory was not defined.";

        [JsonProperty]
        public string Installer_GeneralError { get; private set; } = "The install is unable to complete due to a critical error. Retry or if the issue persists, contact Customer Service.";

        [JsonProperty]
        public string Installer_Update_Message { get; private set; } = "Newer version of Compass Local Installer is available. Download now?";

        [JsonProperty]
        public string Installer_Wizard_ErrorCntrl_Header { get; private set; } = "Installation Error";

        [JsonProperty]
        public string Installer_Wizard_ErrorCntrl_SubHeader { get; private set; } = "An error occurred during installation. Retry or if the issue persists, contact Customer Service.";

        [JsonProperty]
        public string Installer_Wizard_FileSelect_Header { get; private set; } = "Installation Destination";

        [JsonProperty]
        public string Installer_Wizard_FileSelect_Path { get; private set; } = "Path";

        [JsonProperty]
        public string Installer_Wizard_FileSelect_SelectPath { get; private set; } = "Select Path";

        [JsonProperty]
        public string Installer_Wizard_FileSelect_SubHeader { get; private set; } = "Select where you would like to install Compass Local.";

        /// <summary>
        /// Finish_Body, Finish_Body_Uninstall and Finish_Body_Repair follow one pattern, in which
        /// the suffix picks the variant. Each keeps two spaces before "Press Finish".
        /// </summary>
        [JsonProperty]
        public string Installer_Wizard_Finish_Body { get; private set; } = "Compass Local has been successfully installed.  Press Finish to close this wizard.";

        [JsonProperty]
        public string Installer_Wizard_Finish_Header { get; private set; } = "Installation successfully completed.";

        [JsonProperty]
        public string Installer_Wizard_Finish_Body_Uninstall { get; private set; } = "Compass Local has been successfully uninstalled.  Press Finish to close this wizard.";

        [JsonProperty]
        public string Installer_Wizard_Finish_Header_Uninstall { get; private set; } = "Uninstall successfully completed.";

        [JsonProperty]
        public string Installer_Wizard_Finish_Body_Repair { get; private set; } = "Compass Local has been successfully repaired.  Press Finish to close this wizard.";

        [JsonProperty]
        public string Installer_Wizard_Finish_Header_Repair { get; private set; } = "Repair successfully completed.";

        /// <summary>
        /// Defaults to the empty string, as do Installer_Wizard_Modify_Header and
        /// Installer_Wizard_Modify_SubHeader. The indexer returns the same empty string for these
        /// as for an unknown key, so only KeyExists tells them apart.
        /// </summary>
        [JsonProperty]
        public string Installer_Wizard_Finish_SubHeader { get; private set; } = "";

        [JsonProperty]
        public string Installer_Wizard_Modify_Body { get; private set; } = "Select whether you want to repair or uninstall Compass.";

        /// <summary>
        /// Empty default. A JSON translation can still supply text for it, since the property
        /// exists and carries [JsonProperty].
        /// </summary>
        [JsonProperty]
        public string Installer_Wizard_Modify_Header { get; private set; } = "";

        [JsonProperty]
        public string Installer_Wizard_Modify_SubHeader { get; private set; } = "";

        [JsonProperty]
        public string Installer_Wizard_MainForm_Header { get; private set; } = "Compass Local - Installation";

        [JsonProperty]
        public string Installer_Wizard_Progress_Header { get; private set; } = "Install Progress";

        [JsonProperty]
        public string Installer_Wizard_Progress_Progress { get; private set; } = "Installation progress";

        /// <summary>
        /// Progress headers and labels come in base, _Uninstall and _Repair forms, each pair keyed
        /// separately.
        /// </summary>
        [JsonProperty]
        public string Installer_Wizard_Progress_Header_Uninstall { get; private set; } = "Uninstall Progress";

        [JsonProperty]
        public string Installer_Wizard_Progress_Progress_Uninstall { get; private set; } = "Uninstall progress";

        [JsonProperty]
        public string Installer_Wizard_Progress_Header_Repair { get; private set; } = "Repair Progress";

        [JsonProperty]
        public string Installer_Wizard_Progress_Progress_Repair { get; private set; } = "Repair progress";

        [JsonProperty]
        public string Installer_Wizard_Progress_SubHeader { get; private set; } = "Installing Compass Local.";

        [JsonProperty]
        public string Installer_Wizard_Welcome_Body { get; private set; } = "Compass Local Installation Wizard will guide you through the setup process.";

        [JsonProperty]
        public string Installer_Wizard_Welcome_Header { get; private set; } = "Compass Local Installation Wizard";

        [JsonProperty]
        public string Installer_Wizard_Welcome_SelectLanguage { get; private set; } = "Select Language";

        [JsonProperty]
        public string Installer_Wizard_Welcome_SelectLanguageInstruction { get; private set; } = "Select a language and press Next to continue...";

        [JsonProperty]
        public string Janus_Loading_Screen_Title { get; private set; } = "Processing Request";

        [JsonProperty]
        public string Janus_Loading_Screen_Wait { get; private set; } = "Please Wait...";

        /// <summary>
        /// Same text as AboutDialog_Title, kept under a second key.
        /// </summary>
        [JsonProperty]
        public string Label_AboutDialog_About { get; private set; } = "About Console 8";

        [JsonProperty]
        public string Label_AboutDialog_ApplicationVersion { get; private set; } = "Application Version";

        [JsonProperty]
        public string Label_AboutDialog_ContentVersion { get; private set; } = "Module Versions";

        [JsonProperty]
        public string Label_AboutDialog_FileVersion { get; private set; } = "File Versions";

        [JsonProperty]
        public string Label_ActivityPathway_Certify { get; private set; } = "Certification Exam";

        [JsonProperty]
        public string Label_ActivityPathway_Practice { get; private set; } = "Practice Test";

        [JsonProperty]
        public string Label_ActivityPathway_Study { get; private set; } = "Study Online";

        [JsonProperty]
        public string Label_CandidateInformation { get; private set; } = "Candidate Info";

        [JsonProperty]
        public string Label_ConfirmPathway_LoadingMessage { get; private set; } = "Loading Exam Requirements, please wait...";

        [JsonProperty]
        public string Label_ConfirmPathway_Header_Confirm { get; private set; } = "Confirm Exam";

        [JsonProperty]
        public string Label_ConfirmPathway_Header_ExamDetails { get; private set; } = "Exam Details";

        [JsonProperty]
        public string Label_ConfirmPathway_Header_Launch { get; private set; } = "Launch Exam";

        [JsonProperty]
        public string Label_ConfirmPathway_Header_MailingAddress { get; private set; } = "Mailing Address";

        [JsonProperty]
        public string Label_ConfirmPathway_Header_Product { get; private set; } = "Select Product";

        [JsonProperty]
        public string Label_ConfirmPathway_Header_Results { get; private set; } = "Results";

        /// <summary>
        /// \" is the C# escape for a literal double quote, so the stored text contains straight
        /// quotes around OK.
        /// </summary>
        [JsonProperty]
        public string Label_ConfirmPathway_HomeWarning { get; private set; } = "Click \"OK\" to go to the Home Screen.";

        [JsonProperty]
        public string Label_ConfirmPathway_NDA { get; private set; } = "Read and Accept the Terms of the NDA.";

        [JsonProperty]
        public string Label_ConfirmPathway_PaymentMethod_Type { get; private set; } = "Type";

        /// <summary>
        /// Same escaped-quote form as Label_ConfirmPathway_HomeWarning.
        /// </summary>
        [JsonProperty]
        public string Label_ConfirmPathway_ProductPathwayWarning { get; private set; } = "Click \"OK\" to select a different exam.";

        [JsonProperty]
        public string Label_ConfirmPathway_Program_Status { get; private set; } = "Status";

        [JsonProperty]
        public string Label_ConfirmPathway_ProgramRegistration { get; private set; } = "Register to take the selected exam.";

        [JsonProperty]
        public string Label_ConfirmPathway_VerifiedMailingAddress { get; private set; } = "Verify my Mailing Address.";

        [JsonProperty]
        public string Label_ConfirmPathway_ExamGroup { get; private set; } = "Exam Group required.";

        [JsonProperty]
        public string Label_ConfirmPathway_ViewNDA { get; private set; } = "View NDA";

        [JsonProperty]
        public string Label_ConfirmPathway_ViewProgramRegistration { get; private set; } = "View Registration";

        [JsonProperty]
        public string Label_Diagnostics_Section_SystemVerification { get; private set; } = "System Verification";

        [JsonProperty]
        public string Label_Diagnostics_Section_SystemVerification_ConfigurationTest_Description { get; private set; } = "Launch a configuration test to verify the ability to launch exams.";

        [JsonProperty]
        public string Label_Diagnostics_Section_SystemVerification_ConfigurationTest_Title { get; private set; } = "Configuration Test";

        [JsonProperty]
        public string Label_Diagnostics_ConfigurationTest_ResultMessage { get; private set; } = "You've successfully completed a configuration test.";

        [JsonProperty]
        public string Label_Exam_InProgress { get; private set; } = "In Progress";

        [JsonProperty]
        public string Label_Exam_NotStarted { get; private set; } = "Not Started";

        /// <summary>
        /// A long disclaimer with no format items. Commas inside it are literal, and only braces
        /// would need escaping.
        /// </summary>
        [JsonProperty]
        public string Label_ExamGroup_Disclaimer { get; private set; } = "By joining an exam group you are allowing your exam result, along with certain personal information, to be made available to the owner of the exam group, test center or institution.";

        [JsonProperty]
        public string Label_ExamGroup_Disclaimer2 { get; private set; } = "If you would like to associate your exam results to an exam group, you may enter the exam group number here. If you are not associated with an exam group, or you are unsure about exam groups, simply skip this section.";

        [JsonProperty]
        public string Label_ExamGroup_ExamGroupID { get; private set; } = "ID";

        [JsonProperty]
        public string Label_ExamGroup_ExamGroupInfo { get; private set; } = "To join an Exam Group, enter the Exam Group ID and select the Validate button.";

        [JsonProperty]
        public string Label_ExamGroup_ExamGroupQuestion { get; private set; } = "I would like to associate my exam results to an exam group.";

        [JsonProperty]
        public string Label_ExamGroup_Header { get; private set; } = "Exam Group Selection";

        [JsonProperty]
        public string Label_ExamGroup_InvalidID { get; private set; } = "The Exam Group ID is invalid.";

        [JsonProperty]
        public string Label_ExamGroup_Join { get; private set; } = "Join a New Exam Group";

        [JsonProperty]
        public string Label_ExamGroup_NoAssignedExamGroups { get; private set; } = "No Assigned Exam Groups";

        [JsonProperty]
        public string Label_ExamGroup_PreRegistered { get; private set; } = "Registered Exam Groups";

        [JsonProperty]
        public string Label_ExamGroup_SelectExamGroup { get; private set; } = "Select Exam Group";

        [JsonProperty]
        public string Label_ExamGroupName { get; private set; } = "Name";

        [JsonProperty]
        public string Label_ExamGroupTeacher { get; private set; } = "Teacher";

        [JsonProperty]
        public string Label_ExamRequirements { get; private set; } = "Complete the Following Exam Requirements";

        [JsonProperty]
        public string Label_ExamResult_BetaResult { get; private set; } = "Not Available";

        /// <summary>
        /// {0} receives a count placed at the start: string.Format(value, 3) gives "3 Exam(s) not
        /// available for download. ...". The "(s)" form covers singular and plural with one string.
        /// </summary>
        [JsonProperty]
        public string Label_HiddenACUExams { get; private set; } = "{0} Exam(s) not available for download. Install Autodesk software before downloading exam content.";

        /// <summary>
        /// {0} is a count, and this shares bridator pluralisation pattern with Label_HiddenACUExams.
        /// </summary>
        [JsonProperty]
        public string Label_HiddenMOSExams { get; private set; } = "{0} Exam(s) not available for download. Install Office software before downloading exam content.";

        [JsonProperty]
        public string Label_Inventory { get; private set; } = "Inventory";

        [JsonProperty]
        public string Label_LAN_Client { get; private set; } = "Console Client";

        [JsonProperty]
        public string Label_LAN_Intro { get; private set; } = "Change the settings for Console 8 to connect through a LAN.";

        [JsonProperty]
        public string Label_LAN_Server { get; private set; } = "Console Server";

        [JsonProperty]
        public string Label_LAN_StandAlone { get; private set; } = "Stand Alone";

        [JsonProperty]
        public string Label_LAN_TestConnection { get; private set; } = "Test Connection";

        [JsonProperty]
        public string Label_LaunchPathway_Diagnostics_HardwareCheck { get; private set; } = "Hardware Requirements";

        /// <summary>
        /// {0} opens the sentence, so the inserted name is followed directly by " is not configured
        /// correctly." and the double space before "Contact".
        /// </summary>
        [JsonProperty]
        public string Label_LaunchPathway_Diagnostics_InvalidExamConfiguration { get; private set; } = "{0} is not configured correctly.  Contact your Proctor.";

        /// <summary>
        /// {0} comes before the word "exam" at the start, so string.Format(value, "X") begins "X
        /// exam is missing data files ...".
        /// </summary>
        [JsonProperty]
        public string Label_LaunchPathway_Diagnostics_InvalidExam { get; private set; } = "{0} exam is missing data files for the selected application version. Please choose a different Application Version, or contact your Proctor for help.";

        [JsonProperty]
        public string Label_LaunchPathway_Diagnostics_PrinterDriverCheck { get; private set; } = "Printer Driver";

        [JsonProperty]
        public string Label_LaunchPathway_Diagnostics_ProcessesCheck { get; private set; } = "Running Processes";

        [JsonProperty]
        public string Label_LaunchPathway_Diagnostics_UserAdmin { get; private set; } = "User Admin";

        [JsonProperty]
        public string Label_LaunchPathway_Diagnostics_SoundCardCheck { get; private set; } = "Sound Card";

        /// <summary>
        /// {0} is inserted mid-sentence: string.Format(value, "App") gives "Start App to continue."
        /// </summary>
        [JsonProperty]
        public string Label_LaunchPathway_Diagnostics_StartApplication { get; private set; } = "Start {0} to continue.";

        [JsonProperty]
        public string Label_LaunchPathway_Diagnostics_TestApplication { get; private set; } = "Test Application";

        /// <summary>
        /// The capitalised NOT is part of the text itself. The neighbouring TestApplicationRunning
        /// key puts {0} in the same leading position.
        /// </summary>
        [JsonProperty]
        public string Label_LaunchPathway_Diagnostics_TestApplicationNotRunning { get; private set; } = "{0} is NOT Running";

        [JsonProperty]
        public string Label_LaunchPathway_Diagnostics_TestApplicationRunning { get; private set; } = "{0} is Running";

        [JsonProperty]
        public string Label_LaunchPathway_Diagnostics_ExamService_Help { get; private set; } = "Help";

        [JsonProperty]
        public string Label_LaunchPathway_Diagnostics_ExamService { get; private set; } = "Exam Service";

        [JsonProperty]
        public string Label_LaunchPathway_Diagnostics_ExamService_Error { get; private set; } = "The Obvorix Exam Service is not installed on your system. Contact support.";

        [JsonProperty]
        public string Label_LaunchPathway_Diagnostics_Error_ExamUpToDate { get; private set; } = "An error occured while updating exam content.";

        [JsonProperty]
        public string Label_LaunchPathway_Diagnostics_SelectApplication { get; private set; } = "Select Application Version";

        /// <summary>
        /// The whole label is a prefix plus one item: string.Format(value, "X") gives ".NET X".
        /// </summary>
        [JsonProperty]
        public string Label_LaunchPathway_Diagnostics_DotnetVersionCheck { get; private set; } = ".NET {0}";

        [JsonProperty]
        public string Label_LaunchPathway_Status { get; private set; } = "System Diagnostics Check";

        [JsonProperty]
        public string Label_LaunchPathway_Status_Complete { get; private set; } = "Complete";

        [JsonProperty]
        public string Label_LaunchPathway_Status_LaunchExam { get; private set; } = "Launching Exam...";

        [JsonProperty]
        public string Label_LaunchPathway_Status_Running { get; private set; } = "Running...";

        /// <summary>
        /// Label_Login_NewUserPart1 and Label_Login_NewUserPart1Link are separate pieces. The first
        /// has no trailing space, so any join that needs a gap between them must add it.
        /// </summary>
        [JsonProperty]
        public string Label_Login_NewUserPart1 { get; private set; } = "Don't have an account?";

        [JsonProperty]
        public string Label_Login_NewUserPart1Link { get; private set; } = "Create an account now.";

        [JsonProperty]
        public string Label_Footer_Copyright { get; set; } = "Copyright &copy; 1996-{0} Evsanor Education, Inc. or bridator affiliate(s). All rights reserved.";

        /// <summary>
        /// Label_Footer_Terms, Label_Footer_Privacy and Label_Footer_Contact also have public
        /// setters, so they too can be changed after loading.
        /// </summary>
        [JsonProperty]
        public string Label_Footer_Terms { get; set; } = "Terms";

        [JsonProperty]
        public string Label_Footer_Privacy { get; set; } = "Privacy";

        [JsonProperty]
        public string Label_Footer_Contact { get; set; } = "Contact";

        [JsonProperty]
        public string Label_Login_PleaseLogin { get; private set; } = "Log In to Start Your Session.";

        [JsonProperty]
        public string Label_Mass_Deploy_Button_Header { get; private set; } = "Click to Generate Mass Deploy Script:";

        [JsonProperty]
        public string Label_Mass_Deploy_Button { get; private set; } = "Generate Script";

        [JsonProperty]
        public string Label_Mass_Deploy_Success { get; private set; } = "If your settings have Admin or Proxy Credentials, you need to edit the script to add in your passwords.";

        [JsonProperty]
        public string Label_Mass_Deploy_Fail { get; private set; } = "Failed to create script. See Console log for more information.";

        [JsonProperty]
        public string Label_PathwayWizard_Header { get; private set; } = "Pathway";

        [JsonProperty]
        public string Label_PathwayWizard_Header_Activity { get; private set; } = "Activity";

        [JsonProperty]
        public string Label_PathwayWizard_Header_Product { get; private set; } = "Product";

        [JsonProperty]
        public string Label_PathwayWizard_Header_Program { get; private set; } = "Program";

        [JsonProperty]
        public string Label_PathwayWizard_Header_ProgramNote { get; private set; } = "Select your program";

        [JsonProperty]
        public string Label_PathwayWizard_Header_Suite { get; private set; } = "Suite";

        [JsonProperty]
        public string Label_PaymentMethod { get; private set; } = "Payment Method";

        [JsonProperty]
        public string Label_PaymentMethod_AssignedVouchers { get; private set; } = "Assigned Vouchers";

        [JsonProperty]
        public string Label_PaymentMethod_Header { get; private set; } = "Payment Method Selection";

        [JsonProperty]
        public string Label_PaymentMethod_Intro { get; private set; } = "Select the payment method below.";

        /// <summary>
        /// A slash-joined label with no format item. The slash is literal text.
        /// </summary>
        [JsonProperty]
        public string Label_PaymentMethod_Inventory { get; private set; } = "Inventory/Site Licenses";

        [JsonProperty]
        public string Label_PaymentMethod_Inventory_Option { get; private set; } = "Use inventory/site licenses.";

        [JsonProperty]
        public string Label_PaymentMethod_AssignedVouchers_Licenses { get; private set; } = "Assigned Voucher/Licenses";

        [JsonProperty]
        public string Label_PaymentMethod_UserLicense { get; private set; } = "User License";

        [JsonProperty]
        public string Label_PaymentMethod_UserLicense_AssignedLicenses { get; private set; } = "Assigned licenses";

        [JsonProperty]
        public string Label_PaymentMethod_UserLicense_EnterLicense { get; private set; } = "Enter a license number";

        [JsonProperty]
        public string Label_PaymentMethod_UserLicense_NoAssignedLicenses { get; private set; } = "No assigned licenses";

        [JsonProperty]
        public string Label_PaymentMethod_UserLicense_SelectLicense { get; private set; } = "Select License";

        [JsonProperty]
        public string Label_PaymentMethod_Voucher { get; private set; } = "Voucher";

        [JsonProperty]
        public string Label_PaymentMethod_Voucher_NoAssignedVouchers { get; private set; } = "No assigned vouchers";

        [JsonProperty]
        public string Label_PaymentMethod_Voucher_Option { get; private set; } = "Use a voucher";

        [JsonProperty]
        public string Label_PaymentMethod_Voucher_SelectVoucher { get; private set; } = "Select Voucher";

        [JsonProperty]
        public string Label_PaymentMethod_Voucher_UseAssigned { get; private set; } = "Use an assigned voucher";

        [JsonProperty]
        public string Label_PaymentMethod_Voucher_UseUnassigned { get; private set; } = "Use an unassigned voucher";

        [JsonProperty]
        public string Label_PaymentMethod_Voucher_VoucherNumber { get; private set; } = "Voucher Number";

        [JsonProperty]
        public string Label_PaymentMethod_VoucherNumber { get; private set; } = "Enter a voucher number";

        [JsonProperty]
        public string Label_PostComment { get; private set; } = "Add Comment";

        [JsonProperty]
        public string Label_PostComment_Header { get; private set; } = "Enter Comment";

        [JsonProperty]
        public string Label_ProctorAuthorization { get; private set; } = "Proctor Authorization";

        [JsonProperty]
        public string Label_ProctorPassword { get; private set; } = "Proctor Password";

        [JsonProperty]
        public string Label_ProctorUsername { get; private set; } = "Proctor Username";

        [JsonProperty]
        public string Label_Programs_Header { get; private set; } = "Programs";

        [JsonProperty]
        public string Label_Programs_Intro { get; private set; } = "Configure the programs below.";

        [JsonProperty]
        public string Label_Programs_MOS { get; private set; } = "MOS 2013 - Word, Excel";

        [JsonProperty]
        public string Label_Proxy_Credentials { get; private set; } = "Proxy Server Credentials";

        /// <summary>
        /// A one-sentence instruction with no format item.
        /// </summary>
        [JsonProperty]
        public string Label_Proxy_Intro { get; private set; } = "Change the settings for Compass to connect through a proxy server.";

        [JsonProperty]
        public string Label_Proxy_ServerAddress { get; private set; } = "Server Address";

        [JsonProperty]
        public string Label_Proxy_ServerPort { get; private set; } = "Server Port";

        [JsonProperty]
        public string Label_Proxy_UseProxy { get; private set; } = "Use a Proxy Server";

        [JsonProperty]
        public string Label_EarlyAccess_CheckBoxLabel { get; private set; } = "Enable Early Access";

        [JsonProperty]
        public string Label_Proxy_Username { get; private set; } = "Username";

        [JsonProperty]
        public string Label_RequiredToContinue { get; private set; } = "The Following are Required to Continue.";

        [JsonProperty]
        public string Label_RestartReasons_Header { get; private set; } = "Select reason for restart";

        [JsonProperty]
        public string Label_Result { get; private set; } = "Result";

        [JsonProperty]
        public string Label_SelectExam { get; private set; } = "Select exam";

        [JsonProperty]
        public string Label_Select_Your_Exam { get; private set; } = "Select Your Exam";

        [JsonProperty]
        public string Label_ShowAll { get; private set; } = "All programs";

        [JsonProperty]
        public string Label_SelectProgram { get; private set; } = "Filter exams list by Program:";

        [JsonProperty]
        public string Label_FindExam { get; private set; } = "Search for specific exams:";

        [JsonProperty]
        public string Label_Search { get; private set; } = "Search";

        [JsonProperty]
        public string Label_ExamCode { get; private set; } = "Exam Code";

        [JsonProperty]
        public string Label_ExamName { get; private set; } = "EXAM";

        [JsonProperty]
        public string Label_Version { get; private set; } = "VERSION";

        [JsonProperty]
        public string Label_Select { get; private set; } = "Select";

        [JsonProperty]
        public string Label_SelectExamLanguage { get; private set; } = "Select Exam Language";

        [JsonProperty]
        public string Label_SaveLanguageChange { get; private set; } = "Save Language Change";

        [JsonProperty]
        public string Label_CancelLanguageChange { get; private set; } = "Cancel Language Change";

        [JsonProperty]
        public string Label_PreferredLanguage { get; private set; } = "What is your preferred language for the exam?";

        [JsonProperty]
        public string Label_Score { get; private set; } = "Score";

        /// <summary>
        /// The capitalised WARNING is part of the stored text, so a translation chooses its own
        /// emphasis.
        /// </summary>
        [JsonProperty]
        public string Label_Server_Intro { get; private set; } = "WARNING! This is a one-way change. Do not change this setting unless instructed by Obvorix.";

        [JsonProperty]
        public string Label_Server_Info { get; private set; } = "Switching to a lower environment will require a full uninstall / reinstall of Compass to return to a higher environment.";

        [JsonProperty]
        public string Label_Server_Intro_NonProd { get; private set; } = "Looking for a higher environment?";

        [JsonProperty]
        public string Label_Server_Info_NonProd { get; private set; } = "You will need to complete a full uninstall / reinstall of Compass to return to a higher environment.";

        /// <summary>
        /// The four server labels are plain names. Their declaration order has no effect on
        /// lookups, and ToDictionary's order comes from reflection.
        /// </summary>
        [JsonProperty]
        public string Label_Server_Production { get; private set; } = "Production Server";

        [JsonProperty]
        public string Label_Server_Staging { get; private set; } = "Staging Server";

        [JsonProperty]
        public string Label_Server_Test { get; private set; } = "Test Server";

        [JsonProperty]
        public string Label_Server_Sandbox { get; private set; } = "Sandbox Server";

        [JsonProperty]
        public string Label_SettingsUpdates_Intro { get; private set; } = "Change Update service scheduler settings ";

        [JsonProperty]
        public string Label_SettingsUpdates_Daily { get; private set; } = "Daily";

        [JsonProperty]
        public string Label_SettingsUpdates_Weekly { get; private set; } = "Weekly";

        /// <summary>
        /// Ends with a colon inside the text and carries no format item, so the time format named
        /// in it is only wording.
        /// </summary>
        [JsonProperty]
        public string Label_SettingsUpdates_Time_Label { get; private set; } = "Update Time in 24hr Format:";

        [JsonProperty]
        public string Label_SettingsUpdates_Manual { get; private set; } = "Manual";

        [JsonProperty]
        public string Label_Settings_Connection_Title { get; private set; } = "Connection";

        [JsonProperty]
        public string Label_Skillgroups { get; private set; } = "Section Analysis";

        /// <summary>
        /// Uses a literal © character, unlike the &amp;copy; entity in Label_Footer_Copyright, so
        /// it displays the same in plain text. The source file's encoding must preserve that
        /// character.
        /// </summary>
        [JsonProperty]
        public string Label_UpdateServices_Details_CopyrightInfo { get; private set; } = "© Obvorix, Inc. 2016";

        [JsonProperty]
        public string Label_UpdateServices_Details_DotNetFrameworkNotInstalled { get; private set; } = "In order to download these exams, you must download and install .NET 4.5.2 Framework.";

        [JsonProperty]
        public string Label_UpdateServices_Details_Header { get; private set; } = "Update Details";

        [JsonProperty]
        public string Label_UpdateServices_Details_Header_CopyrightInfo { get; private set; } = "Copyright Info";

        [JsonProperty]
        public string Label_UpdateServices_Details_Header_ReleaseDate { get; private set; } = "Release Date";

        [JsonProperty]
        public string Label_UpdateServices_Details_Header_ReleaseNotes { get; private set; } = "Release Notes";

        [JsonProperty]
        public string Label_UpdateServices_Details_Header_ReleaseVersion { get; private set; } = "Release Version";

        [JsonProperty]
        public string Label_UpdateServices_Details_Header_SpaceRequired { get; private set; } = "Space Required";

        [JsonProperty]
        public string Label_UpdateServices_Details_InstallFramework { get; private set; } = "Install .NET 4.5.2";

        [JsonProperty]
        public string Label_UpdateServices_Details_UpdateRequired { get; private set; } = "Update Required";

        [JsonProperty]
        public string Label_UpdateServices_Export { get; private set; } = "Export Updates";

        [JsonProperty]
        public string Label_UpdateServices_Header { get; private set; } = "Update Console 8";

        [JsonProperty]
        public string Label_UpdateServices_Import { get; private set; } = "Import Updates";

        [JsonProperty]
        public string Label_UpdateServices_Installation { get; private set; } = "Installation";

        [JsonProperty]
        public string Label_UpdateServices_Options { get; private set; } = "Updates Available";

        [JsonProperty]
        public string Label_UpdateServices_Options_Header { get; private set; } = "Select updates to install.";

        [JsonProperty]
        public string Label_UpdateServices_Summary { get; private set; } = "Summary";

        [JsonProperty]
        public string Label_UpdateServices_Summary_Content { get; private set; } = "Click the arrow below to exit.";

        [JsonProperty]
        public string Label_UserRights_Credentials { get; private set; } = "Admin Credentials";

        [JsonProperty]
        public string Label_UserRights_Intro { get; private set; } = "Configure Console 8 to run with a non-administrative account.";

        [JsonProperty]
        public string Label_ViewInPortal { get; private set; } = "View official score report";

        /// <summary>
        /// NonDisclosure_Accept and NonDisclosure_DontAccept are a yes/no pair. The apostrophe in
        /// the second needs no escaping in a C# string.
        /// </summary>
        [JsonProperty]
        public string NonDisclosure_Accept { get; private set; } = "Yes, I accept";

        [JsonProperty]
        public string NonDisclosure_DontAccept { get; private set; } = "No, I don't accept";

        [JsonProperty]
        public string NonDisclosure_NDATitle { get; private set; } = "Non-Disclosure Agreement";

        [JsonProperty]
        public string NonDisclosure_EULATitle { get; private set; } = "Non-Disclosure and EULA Agreement";

        [JsonProperty]
        public string NonDisclosure_NDAInfo { get; private set; } = "To take any exam you must accept this Non-Disclosure Agreement.";

        [JsonProperty]
        public string NonDisclosure_EULAInfo { get; private set; } = "To take any exam you must accept this Non-Disclosure and EULA Agreement.";

        [JsonProperty]
        public string MOS_Online_Technical_Preview { get; private set; } = "MOS Online Technical Preview";

        [JsonProperty]
        public string OrgAdminSettings_ExamWizard_Title_Config { get; private set; } = "Config Settings";

        [JsonProperty]
        public string OrgAdminSettings_ExamWizard_Title_LANSettings { get; private set; } = "LAN Settings";

        [JsonProperty]
        public string OrgAdminSettings_ExamWizard_Title_Programs { get; private set; } = "Programs";

        [JsonProperty]
        public string OrgAdminSettings_ExamWizard_Title_Proxy { get; private set; } = "Proxy Server";

        [JsonProperty]
        public string OrgAdminSettings_ExamWizard_Title_Server { get; private set; } = "Server";

        [JsonProperty]
        public string OrgAdminSettings_ExamWizard_Title_Updates { get; private set; } = "Updates";

        [JsonProperty]
        public string OrgAdminSettings_ExamWizard_Title_UserRights { get; private set; } = "Admin Credentials";

        [JsonProperty]
        public string OrgAdminSettings_ExamWizard_Updates_DownloadMissingExamsRuntime { get; private set; } = "Check for latest content updates and download the latest files at runtime.";

        [JsonProperty]
        public string OrgAdminSettings_ExamWizard_Title_EarlyAccess { get; private set; } = "Early Access";

        /// <summary>
        /// The apostrophe in "Candidate's" is a straight quote stored as is.
        /// </summary>
        [JsonProperty]
        public string Proctor_VerificationText { get; private set; } = "As Proctor, I have Verified this Candidate's ID and Exam Information.";

        [JsonProperty]
        public string Proctor_VerificationText_CandidateNotAcceptedNDA { get; private set; } = "Candidate has not accepted the NDA.";

        [JsonProperty]
        public string Proctor_VerificationWarning { get; private set; } = "It is the Proctor's responsibility to ensure the candidate information is accurate and the correct exam has been chosen. The Proctor enters their username and password to confirm they have verified this information.";

        [JsonProperty]
        public string Settings_Connection_Obvorix_Label_ConnectUsingLANHost { get; private set; } = "Connect through a LAN Server";

        /// <summary>
        /// Same text as General_QA_Support, under an independent key.
        /// </summary>
        [JsonProperty]
        public string QA_Settings { get; private set; } = "QA Settings";

        [JsonProperty]
        public string Settings_Connection_Obvorix_Label_DirectConnect { get; private set; } = "Connect directly to Obvorix";

        [JsonProperty]
        public string Settings_Connection_Obvorix_Label_Disconnected { get; private set; } = "Disconnected (Offline)";

        /// <summary>
        /// A sentence ending in a period, used as a label with no format item.
        /// </summary>
        [JsonProperty]
        public string Settings_Connection_RemoteSettings_Label_AllowRemoteConnections { get; private set; } = "Allow remote connections to this machine.";

        [JsonProperty]
        public string Settings_Connection_RemoteSettings_Label_ListenOnPort { get; private set; } = "Listen for connections on port";

        [JsonProperty]
        public string Settings_Connection_RemoteSettings_Label_Title { get; private set; } = "Remote Settings";

        [JsonProperty]
        public string Settings_Display_Caption { get; private set; } = "Display";

        [JsonProperty]
        public string Settings_Display_MinimizeBehavior_Caption { get; private set; } = "Minimize behavior";

        [JsonProperty]
        public string Settings_Display_MinimizeBehavior_SendToSystemTray { get; private set; } = "Send to system tray";

        [JsonProperty]
        public string Settings_Display_MinimizeBehavior_SendToTaskBar { get; private set; } = "Send to taskbar";

        [JsonProperty]
        public string Settings_LanguageChange_Warning_Title { get; private set; } = "Exams are language specific";

        [JsonProperty]
        public string Settings_LanguageChange_Copy_URL { get; private set; } = "Copy URL to Clipboard";

        [JsonProperty]
        public string System_Check { get; private set; } = "System Check";

        [JsonProperty]
        public string Compass_Label_Menu_ManageExams { get; private set; } = "Manage Exams";

        [JsonProperty]
        public string Label_UpdateFrequency { get; private set; } = "Update Frequency";

        /// <summary>
        /// Built from two literals joined with +, which the compiler folds into one constant. {0}
        /// appears twice and {1} once, so a caller passes two arguments. The \r\n pairs give line
        /// breaks and the curly single quotes are literal characters. The second literal follows
        /// the last \r\n with no separator, so it begins its own line.
        /// </summary>
        [JsonProperty]
        public string Settings_LanguageChange_Warning { get; private set; } = "A new list of exams must be selected for {0}.\r\nExams are always retained so you can switch back to {1} at any time.\r\n\r\nWindows ‘Region and Language Settings’ must to be set to {0}.\r\nA Windows restart is required after changing Windows ‘Region and Language Settings’\r\n" + "https://vendor.example/Support/PDFs/QRG-Getting-Started-FAQ-for-New-CATCs.pdf";

        /// <summary>
        /// Begins with a non-ASCII warning-sign character. It survives only if the source file and
        /// any JSON translation keep a Unicode encoding.
        /// </summary>
        [JsonProperty]
        public string Languages_Do_Not_Match_Warning { get; private set; } = "⚠ Windows and Console Language settings do not match.";

        [JsonProperty]
        public string TestCandidate_Exam_Failed { get; private set; } = "Your exam failed to complete successfully. Contact your Proctor.";

        [JsonProperty]
        public string TestCandidate_RestartReason_NoReasonSelected { get; private set; } = "You must select a restart reason.";

        [JsonProperty]
        public string TestCandidate_RestartReason_Title { get; private set; } = "Restart Reason";

        /// <summary>
        /// Tiles_Title_CenterInfo and Tiles_Title_ExamPolicies both default to "Exam Policies" as
        /// independent keys.
        /// </summary>
        [JsonProperty]
        public string Tiles_Title_CenterInfo { get; private set; } = "Exam Policies";

        [JsonProperty]
        public string Tiles_Title_Diagnostics { get; private set; } = "Diagnostics";

        [JsonProperty]
        public string Tiles_Title_ExamPolicies { get; private set; } = "Exam Policies";

        [JsonProperty]
        public string Tiles_Title_Help { get; private set; } = "Support";

        [JsonProperty]
        public string Tiles_Title_Inventory { get; private set; } = "Inventory";

        [JsonProperty]
        public string Tiles_Title_MOS2013Demo { get; private set; } = "MOS 2013 Demo Video";

        /// <summary>
        /// \r\n splits the tile title into two lines, "Practice" and "Certify".
        /// </summary>
        [JsonProperty]
        public string Tiles_Title_Pathway { get; private set; } = "Practice\r\nCertify";

        [JsonProperty]
        public string Tiles_Title_TestCandidateSupport { get; private set; } = "Test Candidate Support";

        [JsonProperty]
        public string Tiles_Title_TechnicalSupport { get; private set; } = "Technical Support";

        [JsonProperty]
        public string Tiles_Title_Exams { get; private set; } = "Download Exams";

        [JsonProperty]
        public string Tiles_Title_Updates { get; private set; } = "Updates";

        [JsonProperty]
        public string Tiles_Title_Offline { get; private set; } = "Offline";

        [JsonProperty]
        public string Tiles_Title_ImportExport { get; private set; } = "Import / Export";

        [JsonProperty]
        public string Label_Offline_Section_Offline_Title { get; private set; } = "Offline";

        [JsonProperty]
        public string Offline_ButtonSyncNow { get; private set; } = "Sync now";

        [JsonProperty]
        public string Office_Compatibility { get; private set; } = "Office Compatibility";

        [JsonProperty]
        public string Offline_Button_Install { get; private set; } = "Install";

        [JsonProperty]
        public string Offline_Message_DownloadingOffline { get; private set; } = "Downloading Offline...";

        [JsonProperty]
        public string Offline_Button_PressToDownloadOffline { get; private set; } = "Press install to download and install offline on this machine";

        [JsonProperty]
        public string Offline_Title_ConnectionStatus { get; private set; } = "Connection Status";

        /// <summary>
        /// Offline_Offline and Offline_Connected are the two status words. Neither has a format
        /// item.
        /// </summary>
        [JsonProperty]
        public string Offline_Offline { get; private set; } = "Offline";

        [JsonProperty]
        public string Offline_Connected { get; private set; } = "Connected";

        [JsonProperty]
        public string Offline_Title_LastSync { get; private set; } = "Last Sync";

        [JsonProperty]
        public string Offline_Message_SyncToContinue { get; private set; } = "You must sync to continue";

        /// <summary>
        /// {0} is the number of days: string.Format(value, 5) gives "Sync is required within the
        /// next 5 days".
        /// </summary>
        [JsonProperty]
        public string Offline_Message_SyncPeriodRemaining { get; private set; } = "Sync is required within the next {0} days";

        [JsonProperty]
        public string Offline_Drive_Conditioned { get; private set; } = "Conditioned";

        [JsonProperty]
        public string Offline_Button_Options { get; private set; } = "Options";

        [JsonProperty]
        public string Offline_Drive_NeedsConditioned { get; private set; } = "Needs conditioning";

        [JsonProperty]
        public string Offline_Button_Condition { get; private set; } = "Condition";

        [JsonProperty]
        public string Offline_Title_LocalMachine { get; private set; } = "Local machine";

        [JsonProperty]
        public string Offline_Title_RemovableMedia { get; private set; } = "Removable media";

        [JsonProperty]
        public string Offline_Title_ObvorixServer { get; private set; } = "Obvorix server";

        /// <summary>
        /// Plural and singular result messages are separate keys, so the caller picks one rather
        /// than formatting a count in.
        /// </summary>
        [JsonProperty]
        public string Offline_Message_MultipleResultsPending { get; private set; } = "Results Pending";

        [JsonProperty]
        public string Offline_Message_ResultPending { get; private set; } = "Result Pending";

        [JsonProperty]
        public string Offline_Message_MultipleResultsUploaded { get; private set; } = "Results Uploaded";

        [JsonProperty]
        public string Offline_Message_ResultUploaded { get; private set; } = "Result Uploaded";

        [JsonProperty]
        public string Offline_Button_Details { get; private set; } = "Details";
        
        [JsonProperty]
        public string Offline_RemovableMedia_NoneDetected { get; private set; } = "No conditioned removable media detected";

        /// <summary>
        /// {0} is the drive inserted after "Drive": string.Format(value, "E:") gives "Drive E: was
        /// conditioned successfully".
        /// </summary>
        [JsonProperty]
        public string Offline_RemovableMedia_ConditionedSuccessfully { get; private set; } = "Drive {0} was conditioned successfully";

        /// <summary>
        /// {0} is the drive and {1} the error text: string.Format(value, "E:", "access denied")
        /// gives "Failed to condition Drive E: Error: access denied".
        /// </summary>
        [JsonProperty]
        public string Offline_RemovableMedia_ConditionFailed { get; private set; } = "Failed to condition Drive {0} Error: {1}";

        [JsonProperty]
        public string Offline_Message_InitiatingSync { get; private set; } = "Console initiating the offline sync process";

        [JsonProperty]
        public string Offline_Message_SoftwareUpdate { get; private set; } = "Getting latest software updates from Obvorix";

        [JsonProperty]
        public string Offline_Error_UnableToCompleteSync { get; private set; } = "Console Sync was unable to complete.  If the problem persists contact Technical Support.";

        [JsonProperty]
        public string Offline_Message_UnableToCompleteSync { get; private set; } = "Console Sync was unable to complete";

        [JsonProperty]
        public string Offline_Message_SyncComplete { get; private set; } = "Sync complete";

        [JsonProperty]
        public string Offline_Message_NoSyncInProgress { get; private set; } = "No sync in progress";

        /// <summary>
        /// In the sync progress messages, {0} is the device placed at the end of the sentence, with
        /// no closing period.
        /// </summary>
        [JsonProperty]
        public string Offline_Message_ResultsFromDrive { get; private set; } = "Copying results from the removable media device {0}";

        [JsonProperty]
        public string Offline_Message_ResultsToObvorix { get; private set; } = "Uploading results to Obvorix";

        [JsonProperty]
        public string Offline_Message_DatabaseToRemovableMedia { get; private set; } = "Copying user information to the removable media device {0}";

        [JsonProperty]
        public string Offline_Message_FilesToRemovableMedia { get; private set; } = "Copying files to the removable media device {0}";

        [JsonProperty]
        public string Offline_Message_GetOfflinePortalData { get; private set; } = "Getting user information from Obvorix";

        [JsonProperty]
        public string Offline_Message_ResultsToRemovableMedia { get; private set; } = "Copying results to the removable media {0}";

        /// <summary>
        /// Ends with a space, so text appended after it stays separated from "update".
        /// </summary>
        [JsonProperty]
        public string Offline_Message_UpdateOffline { get; private set; } = "Press install to update ";

        [JsonProperty]
        public string Offline_Result_NotAvailable { get; private set; } = "Results not available while offline. Proctor must upload results to Obvorix.";

        /// <summary>
        /// The update_ keys start with a lower-case letter. Indexer and KeyExists lookups must use
        /// that exact casing, while JSON loading also accepts other casings.
        /// </summary>
        [JsonProperty]
        public string update_Exams { get; private set; } = "Exams";

        [JsonProperty]
        public string update_Updates { get; private set; } = "Updates";

        [JsonProperty]
        public string update_Loading { get; private set; } = "Loading...";

        [JsonProperty]
        public string update_ExamsWithLicenses { get; private set; } = "Exams with Licenses";

        [JsonProperty]
        public string update_AllConfigExams { get; private set; } = "All Configuration Exams";

        [JsonProperty]
        public string update_AllAvailableExams { get; private set; } = "All Available Exams";

        [JsonProperty]
        public string update_DescLicensedExams { get; private set; } = "You Have Licenses for the Following Exams:";

        [JsonProperty]
        public string update_DescAllConfigExams { get; private set; } = "All Configuration Exams in the Catalog:";

        [JsonProperty]
        public string update_DescAllAvailableExams { get; private set; } = "All Available Exams in the Catalog:";

        [JsonProperty]
        public string update_NothingSelected { get; private set; } = "You Have Not Selected Anything to Download";

        [JsonProperty]
        public string update_AllExams { get; private set; } = "All Exams";

        /// <summary>
        /// string.Format(value, 2) gives "(2 Selected)", with the parentheses part of the text.
        /// </summary>
        [JsonProperty]
        public string update_NumSelected { get; private set; } = "({0} Selected)";

        /// <summary>
        /// Two items in one parenthesised phrase: string.Format(value, 1, 4) gives "(1 Suites. 4
        /// Products Selected)".
        /// </summary>
        [JsonProperty]
        public string update_NumSuitesAndProductsSelected { get; private set; } = "({0} Suites. {1} Products Selected)";

        /// <summary>
        /// string.Format(value, 2, 5) gives "(2 of 5 Selected)".
        /// </summary>
        [JsonProperty]
        public string update_NumOfSelected { get; private set; } = "({0} of {1} Selected)";

        [JsonProperty]
        public string update_Downloaded { get; private set; } = "(Downloaded)";

        [JsonProperty]
        public string update_DownloadCompleted { get; private set; } = "Downloads Completed and Installed";

        [JsonProperty]
        public string update_PreparingToDownload { get; private set; } = "Preparing to Download...";

        /// <summary>
        /// {0} is placed inside the parentheses: string.Format(value, "3 of 8") gives "Downloading
        /// and Installing (3 of 8)".
        /// </summary>
        [JsonProperty]
        public string update_Downloading { get; private set; } = "Downloading and Installing ({0})";

        /// <summary>
        /// A bare counter: string.Format(value, 3, 8) gives "3 of 8". It can also supply the
        /// argument for update_Downloading or update_Updating.
        /// </summary>
        [JsonProperty]
        public string update_NumOfNum { get; private set; } = "{0} of {1}";

        [JsonProperty]
        public string update_AllUpToDate { get; private set; } = "All Exams are Up to Date";

        [JsonProperty]
        public string update_ExamUpToDate { get; private set; } = "Exam Up to Date";

        [JsonProperty]
        public string update_Details { get; private set; } = "Details";

        [JsonProperty]
        public string update_Install { get; private set; } = "Install";

        [JsonProperty]
        public string update_UpdatesCompleted { get; private set; } = "Updates Completed";

        [JsonProperty]
        public string update_PreparingToUpdate { get; private set; } = "Preparing to Update...";

        [JsonProperty]
        public string update_Updating { get; private set; } = "Updating and Installing ({0})";

        [JsonProperty]
        public string Payment_HeaderQuestion { get; private set; } = "Do you have a voucher or user license you want to use?";

        [JsonProperty]
        public string Payment_UseSiteLicense { get; private set; } = "No, I do not have a voucher or user license.";

        [JsonProperty]
        public string Payment_UseVoucher { get; private set; } = "Yes, I want to use my voucher or user license.";

        [JsonProperty]
        public string Payment_EnterVoucher { get; private set; } = "Enter voucher or user license:";

        [JsonProperty]
        public string Payment_VoucherOrLicenseFormatInvalid { get; private set; } = "Please Select/Enter a Voucher or User License, or select that you do not have one.";

        [JsonProperty]
        public string Admin_DownloadAdditionalExams { get; private set; } = "Download Additional Exams";

        /// <summary>
        /// string.Format(value, 3, 10) gives "Downloading Package (3/10)".
        /// </summary>
        [JsonProperty]
        public string Admin_DownloadingPackage { get; private set; } = "Downloading Package ({0}/{1})";

        [JsonProperty]
        public string Admin_Redownload { get; private set; } = "Redownload";

        [JsonProperty]
        public string Admin_InstalledExams { get; private set; } = "Installed Exams";

        [JsonProperty]
        public string Admin_Initialize_Redownload { get; private set; } = "Initializing Redownloads";

        [JsonProperty]
        public string Admin_Initialize_Download { get; private set; } = "Initializing Downloads";

        [JsonProperty]
        public string Label_ConfigExam { get; private set; } = "Config Exam";

        /// <summary>
        /// Label_Exam, Label_Program and Label_Download are one-word captions, each loaded and
        /// exported under its own key.
        /// </summary>
        [JsonProperty]
        public string Label_Exam { get; private set; } = "Exam";

        [JsonProperty]
        public string Label_Program { get; private set; } = "Program";

        [JsonProperty]
        public string Label_Download { get; private set; } = "Download";

        [JsonProperty]
        public string Label_RedownloadComplete { get; private set; } = "Redownloads Complete";

        [JsonProperty]
        public string Label_DownloadProgress { get; private set; } = "Redownloads Complete";

        [JsonProperty]
        public string Label_AllExams { get; private set; } = "All Exams";

        [JsonProperty]
        public string update_DownloadSelected { get; private set; } = "Download Selected Updates";

        [JsonProperty]
        public string Label_ExamUpdates { get; private set; } = "Exam Updates";

        [JsonProperty]
        public string Label_UpdatesMode { get; private set; } = "Updates Mode";

        [JsonProperty]
        public string Label_LaunchExam { get; private set; } = "Launch an Exam";

        [JsonProperty]
        public string Label_ConfigLaunch { get; private set; } = "Launch Config Exam";

        [JsonProperty]
        public string Label_NextUpdate { get; private set; } = "Next Update";

        [JsonProperty]
        public string Label_LastUpdate { get; private set; } = "Last Update";

        [JsonProperty]
        public string Label_CurrentMode { get; private set; } = "Current Mode";

        [JsonProperty]
        public string Label_NoSystemUpdates { get; private set; } = "There are no system updates available.";

        [JsonProperty]
        public string Label_NoExamUpdates { get; private set; } = "There are no exam updates available";

        [JsonProperty]
        public string Label_NoAvailableUpdates { get; private set; } = "No available updates";

        [JsonProperty]
        public string Label_Description { get; private set; } = "Description";

        [JsonProperty]
        public string Label_None { get; private set; } = "None";

        [JsonProperty]
        public string Label_Admin_Initialize_Update { get; private set; } = "Initializing Updates";

        /// <summary>
        /// Same text as Label_PaymentMethod_AssignedVouchers_Licenses, under an independent key.
        /// </summary>
        [JsonProperty]
        public string Label_VoucherLicense { get; private set; } = "Assigned Voucher/Licenses";

        [JsonProperty]
        public string Label_TestCenter { get; private set; } = "Testing Center";

        [JsonProperty]
        public string Label_ConfirmPassword { get; private set; } = "Confirm Password";

        [JsonProperty]
        public string Label_Proxy { get; private set; } = "Proxy";

        [JsonProperty]
        public string Label_ViewUpdates { get; private set; } = "View Updates";

        [JsonProperty]
        public string Label_EndProcess { get; private set; } = "End Process";

        [JsonProperty]
        public string Label_SettingsUpdates_Automatic { get; private set; } = "Automatic";

        [JsonProperty]
        public string Verify_ExamVersion { get; private set; } = "Microsoft Exam Version";

        /// <summary>
        /// Contains a \r\n between sentences, a space on each side of it, and escaped quotes around
        /// Next. The two Verify_Office_Compatibility keys share this layout and differ in the
        /// versions named.
        /// </summary>
        [JsonProperty]
        public string Verify_Office_Compatibility1619 { get; private set; } = "The version of Microsoft Office installed on your computer is compatible with multiple versions of the exam. Would you like to choose the Office 2019 exam or the Office 2016 exam? \r\n Please select one below and then click \"Next\" to continue.";

        [JsonProperty]
        public string Verify_Office_Compatibility19365 { get; private set; } = "The version of Microsoft Office installed on your computer is compatible with multiple versions of the exam. Would you like to choose the Microsoft 365 Apps exam, or the Office 2019 exam? \r\n Please select one below and then click \"Next\" to continue.";

        [JsonProperty]
        public string Verify_Office19_Compatibility16 { get; private set; } = "You have selected a Microsoft 365 Apps and Office 2019 exam and since Microsoft Office 2016 is installed on your computer, we prepared the Office 2016 exam for you. \r\n Please click \"Next\" to continue, otherwise please contact your Proctor or Administrator for assistance.";

        [JsonProperty]
        public string Verify_Office16_Compatibility19 { get; private set; } = "You have selected a Microsoft Office 2016 exam and since Microsoft 365 Apps and Office 2019 is installed on your computer, we prepared the Microsoft 365 Apps and Office 2019 exam for you. \r\n Please click \"Next\" to continue, otherwise please contact your Proctor or Administrator for assistance.";

        [JsonProperty]
        public string Verify_SelectedExam { get; private set; } = "Selected Exam";

        [JsonProperty]
        public string ExamGroupVoucher_VoucherError { get; private set; } = "Please select or enter a Voucher, or select that you do not have one and then click \"Next\".";

        /// <summary>
        /// string.Format(value, "user1") gives "Welcome user1, let's get you ready for your exam!".
        /// </summary>
        [JsonProperty]
        public string ExamGroupVoucher_WelcomeMessage { get; private set; } = "Welcome {0}, let's get you ready for your exam!";

        [JsonProperty]
        public string ExamGroupVoucher_VoucherExamGroupCompatibleError { get; private set; } = "This Exam Group is assigned an exam which is not compatible with this Voucher.  Please change these selections or contact Customer Support for further assistance.";

        [JsonProperty]
        public string ExamGroupVoucher_ExamGroupMOSCompatibleError { get; private set; } = "The Exam Group is set up for an exam that is not compatible with the version of Microsoft Office installed on your computer.  Please change your Exam Group selection, or contact your Proctor or Administrator for assistance.";

        [JsonProperty]
        public string ExamGroupVoucher_ExamGroupQuestion { get; private set; } = "Do you have an Exam Group ID today?";

        [JsonProperty]
        public string ExamGroupVoucher_QuestionInfo { get; private set; } = "Your Teacher or Proctor would have given you a special code or series of numbers.";

        /// <summary>
        /// The lower-case x characters are literal placeholder text, not format items, so
        /// string.Format leaves them as they are.
        /// </summary>
        [JsonProperty]
        public string ExamGroupVoucher_ExampleExamGroup { get; private set; } = "Example Exam Group ID: xxxxx";

        [JsonProperty]
        public string ExamGroupVoucher_VoucherQuestion { get; private set; } = "Do you have a Voucher to use for payment today?";

        [JsonProperty]
        public string ExamGroupVoucher_ExampleVoucher { get; private set; } = "Example Voucher: xxxx-xxxx-xxxx-xxxx";

        [JsonProperty]
        public string ExamSelect_ShowAllExams { get; private set; } = "Remove Filters To Show All Exams";

        [JsonProperty]
        public string ExamSelect_NoAvailableExams { get; private set; } = "No available exams, please contact your Proctor or Administrator for assistance.";

        [JsonProperty]
        public string ExamSelect_ProgramName { get; private set; } = "Program Name";

        [JsonProperty]
        public string Exam_NotInstalled { get; private set; } = "The exam selected is not downloaded yet. Please contact your Proctor or Administrator for assistance.";

        /// <summary>
        /// The curly double quotes are literal characters rather than \" escapes, and string.Format
        /// leaves them unchanged.
        /// </summary>
        [JsonProperty]
        public string ExamGroupVoucher_MakeSelection { get; private set; } = "Please make a selection below and then click “Next” to continue.";

        [JsonProperty]
        public string Exam_NotAvailable { get; private set; } = "The version of Microsoft Office installed on your computer is compatible with Microsoft 365 and Office 2019 exam, however for your language the exam is not yet available. Please contact your Proctor or Administrator for further assistance.";

        [JsonProperty]
        public string ChatServiceCandidateLobby_TitleWaitingForProctor { get; private set; } = "Candidate: lobby";

        [JsonProperty]
        public string ChatServiceCandidateLobby_TitlePoctorConnected { get; private set; } = "Candidate: ready to begin exam";

        /// <summary>
        /// Escaped quotes surround Continue. The ChatServiceCandidateLobby_ titles and messages
        /// come in waiting and connected pairs.
        /// </summary>
        [JsonProperty]
        public string ChatServiceCandidateLobby_MessageWaitingForProctor { get; private set; } = "Your unlock request has been sent to the proctor. Once the proctor unlocks you, this page will automatically refresh and display a \"Continue\" button. Click the button to continue checking in for your exam.";

        [JsonProperty]
        public string ChatServiceCandidateLobby_MessagePoctorConnected { get; private set; } = "You have been unlocked.  You may continue checking in for your exam by clicking the \"Continue\" button.";

        [JsonProperty]
        public string ChatServiceCandidateLobby_StartExam { get; private set; } = "Continue";

        [JsonProperty]
        public string General_Error { get; private set; } = "Something went wrong. Please contact administrator for assistance.";

        [JsonProperty]
        public string Error_CPWeb_SymlinkNotFound { get; private set; } = "Unable to find a active symlink for machine.";

        [JsonProperty]
        public string Error_CPWeb_UserInfoNotFound { get; private set; } = "Unable to find a userinfo for machine.";

        [JsonProperty]
        public string Error_CPWeb_TestCenterNotSet { get; private set; } = "Please wait for Proctor to set the Test Center.";

        [JsonProperty]
        public string Error_CPWeb_CleverAuthFailure { get; private set; } = "Unable to authenticate with Clever.";

        [JsonProperty]
        public string Email_Address_Title { get; private set; } = "Obvorix Email Service";

        [JsonProperty]
        public string Email_MOS_Tech_Preview_Body { get; private set; } = "Below Test Center is requesting MOS Technical Preview access:";
        /// <summary>
        /// The Email_ body and label keys are plain text, with each label ending in a colon inside
        /// the value.
        /// </summary>
        [JsonProperty]
        public string Email_MOS_Tech_Preview_Feedback_Body { get; private set; } = "Below Test Center submitted feedback for MOS Technical Preview access:";

        [JsonProperty]
        public string Email_Customer_Name { get; private set; } = "Customer Name:";

        [JsonProperty]
        public string Email_Email { get; private set; } = "Email:";

        [JsonProperty]
        public string Email_Test_Center_Name { get; private set; } = "Test Center Name:";

        [JsonProperty]
        public string Email_Test_Center_ID { get; private set; } = "Test Center ID:";

        [JsonProperty]
        public string Email_Feedback { get; private set; } = "Feedback:";

        [JsonProperty]
        public string Email_Signature { get; private set; } = "Regards,";

        [JsonProperty]
        public string Email_Signature_Name { get; private set; } = "Compass Team";

        [JsonProperty]
        public string Error_AutoLogin_Generic { get; private set; } = "Got error from server";

        [JsonProperty]
        public string Error_SelectedProgram_Missing { get; private set; } = "The voucher input specifies a single exam and we could not find this exam in our system. Please contact see your proctor or customer support.";

        [JsonProperty]
        public string Voucher_Checked_ControlsEnabled { get; private set; } = "Voucher controls are now available";

        [JsonProperty]
        public string ExamGroup_Checked_ControllsEnabled { get; private set; } = "Exam Group controls are now available";

        /// <summary>
        /// The number of seconds is literal text, not a format item.
        /// </summary>
        [JsonProperty]
        public string Error_OfficeLogs_APITimeout { get; private set; } = "Didn't Return, please retry in 5 seconds";

        [JsonProperty]
        public string Error_ITDCcheck_Unable2Start { get; private set; } = "Unable to start ITD pre-check. Please try again later.";

        [JsonProperty]
        public string Error_Autodesk_LicenceMissing { get; private set; } = "Autodesk license not found. Please try again.";

        [JsonProperty]
        public string Error_Autodesk_LicenceVerification { get; private set; } = "Autodesk license verification failed. Please see your proctor or contact customer support.";

        [JsonProperty]
        public string Autodesk_UserLicence_Title { get; private set; } = "Verify Named User License Activation";

        [JsonProperty]
        public string Autodesk_UserLicence_Desc { get; private set; } = "Before launching your exam, we need to confirm your Autodesk subscription and named user license are activated.\n\u0008We ask that you sign in to your Autodesk application and then click on the ‘I AM SIGNED IN’ button at the bottom of this page.\n\u0008We will then be able to proceed with your exam.";

        [JsonProperty]
        public string Autodesk_UserLicence_Step1_Desc { get; private set; } = "You should see your application has opened and will need to switch from Compass to your Autodesk application.";

        [JsonProperty]
        public string Autodesk_UserLicence_Step2_Desc { get; private set; } = "If you are not already logged in, a sign in box may appear, like the ones displayed here.\n\u0008Please sign in with your Autodesk ID, not your Obvorix credentials.\n\u0008If you do not know your Autodesk credentials, please contact your Proctor or Administrator.";

        [JsonProperty]
        public string Autodesk_UserLicence_Step3_Desc { get; private set; } = "After sign in is completed, please leave your application open, return to this page and click the ‘I AM SIGNED IN’ button.";

        [JsonProperty]
        public string Autodesk_UserLicence_Note { get; private set; } = "You will only be able to proceed from this page once you have successfully signed in to your Autodesk application.";

        [JsonProperty]
        public string Autodesk_UserLicence_SignedIn { get; private set; } = "I AM SIGNED IN";

        [JsonProperty]
        public string Autodesk_UserLicence_Screenshot_Signup { get; private set; } = "Autodesk Signup Screenshot";

        [JsonProperty]
        public string Autodesk_UserLicence_Screenshot_Signin { get; private set; } = "Autodesk Signin Screenshot";

        [JsonProperty]
        public string Microsoft_UserLicence_Title { get; private set; } = "Verify Microsoft Office License Activation";

        [JsonProperty]
        public string Microsoft_UserLicence_Desc { get; private set; } = "Before launching your exam, we need to confirm your Microsoft Office subscription & license are activated.  To do this, the application for your exam needs to be launched.  If your Microsoft Office subscription & license requires activation, you will be asked to Sign In, and then you will continue to your exam.  Please follow these steps:";

        [JsonProperty]
        public string Microsoft_UserLicence_Step1_Desc { get; private set; } = "Please click the “Open Application” button below to start this process.";

        /// <summary>
        /// Contains &lt;b&gt; and &lt;/b&gt; tags, which render as bold only where the text is
        /// treated as HTML. Elsewhere the tags show literally.
        /// </summary>
        [JsonProperty]
        public string Microsoft_UserLicence_Step2_Desc { get; private set; } = "A Sign In box may appear, like the ones displayed here. Please <b>Sign In with your Microsoft Office credentials</b>, not your Obvorix credentials. If you do not know your Microsoft Office credentials, please contact your Proctor or Administrator.";

        [JsonProperty]
        public string Microsoft_UserLicence_Step3_Desc { get; private set; } = "After Sign In is completed, please close the application that you recently opened. You can close by clicking the \\“X\\” at the top right corner of the app.";

        /// <summary>
        /// Escaped straight quotes around Next, as in several earlier keys.
        /// </summary>
        [JsonProperty]
        public string Microsoft_UserLicence_Step4_Desc { get; private set; } = "To finish Activation and continue to your exam, please click the \"Next\" button below which is visible only after the office application is closed.";

        [JsonProperty]
        public string Microsoft_UserLicence_OpenApplication { get; private set; } = "Open Application";

        [JsonProperty]
        public string Microsoft_UserLicence_Screenshot_Step1Setup { get; private set; } = "Microsoft Signin/Setup Start Page Screenshot";

        [JsonProperty]
        public string Microsoft_UserLicence_Screenshot_Step2Setup { get; private set; } = "Microsoft Activate Office Screenshot";

        [JsonProperty]
        public string Microsoft_UserLicence_Screenshot_Step3Setup { get; private set; } = "Microsoft Password Screenshot";

        [JsonProperty]
        public string Microsoft_UserLicence_Screenshot_Step4Setup { get; private set; } = "Microsoft Word Start Screen Higlighting Close Button";

        /// <summary>
        /// Generic_StepNum_1 to Generic_StepNum_4 hold fixed step labels. Unlike General_0 to
        /// General_9, each value is text with a number, not a bare digit.
        /// </summary>
        [JsonProperty]
        public string Generic_StepNum_1 { get; private set; } = "Step #1";

        [JsonProperty]
        public string Generic_StepNum_2 { get; private set; } = "Step #2";

        [JsonProperty]
        public string Generic_StepNum_3 { get; private set; } = "Step #3";

        [JsonProperty]
        public string Generic_StepNum_4 { get; private set; } = "Step #4";

        [JsonProperty]
        public string Generic_Note { get; private set; } = "Note:";

        [JsonProperty]
        public string ExamList_DisplayUpdated_Licences { get; private set; } = "Exam list has been updated so it will display all exams with licenses";

        [JsonProperty]
        public string ExamList_DisplayUpdated_All { get; private set; } = "Exam list has been updated so it will display all available exams";

        [JsonProperty]
        public string Error_Compass_VersionOutdated { get; private set; } = "Update your Compass to the latest version";

        [JsonProperty]
        public string Admin_Title_CompassVersionInfo { get; private set; } = "Compass Version Information Table";

        [JsonProperty]
        public string Admin_InstalledExams_Redownload_Aria { get; private set; } = "Redownload button is available to redownload the selected exams";

        [JsonProperty]
        public string Admin_SystemCheck_Header { get; private set; } = "Obvorix Authorized Test Center";

        [JsonProperty]
        public string Admin_SystemCheck_Status { get; private set; } = "CATC Status";

        [JsonProperty]
        public string Admin_SystemCheck_AsscProctors { get; private set; } = "Associated Proctors";

        /// <summary>
        /// {0} is inserted mid-sentence after "Version": string.Format(value, "X") gives "...
        /// Version X is not yet fully supported."
        /// </summary>
        [JsonProperty]
        public string Admin_SystemCheck_NullCompatibilityInfoError { get; private set; } = "Error processing Office Compatibility data. Version {0} is not yet fully supported.";

        [JsonProperty]
        public string Generic_ProgramInfo { get; private set; } = "Program Information";

        [JsonProperty]
        public string Generic_ProductInfo { get; private set; } = "Product Information";

        [JsonProperty]
        public string Generic_Licenses { get; private set; } = "Licenses";

        [JsonProperty]
        public string Admin_SystemCheck_ViewInventoryLicence { get; private set; } = "View full inventory / license details";

        [JsonProperty]
        public string Admin_SystemCheck_DeviceReady { get; private set; } = "Device Readiness";

        [JsonProperty]
        public string Admin_SystemCheck_UserAdminRights { get; private set; } = "User Admin Rights";

        [JsonProperty]
        public string Admin_SystemCheck_OS { get; private set; } = "Operating System";

        [JsonProperty]
        public string Admin_SystemCheck_ScreanResolution { get; private set; } = "Screen Resolution";

        [JsonProperty]
        public string Admin_SystemCheck_HDDSpace { get; private set; } = "HDD Free Space";

        [JsonProperty]
        public string Admin_SystemCheck_FullTechReqs { get; private set; } = "View Full Technical Requirements";

        [JsonProperty]
        public string Admin_SystemCheck_InternetSpeed { get; private set; } = "Internet Speed";
        
        [JsonProperty]
        public string Generic_Upload { get; private set; } = "Upload";

        [JsonProperty]
        public string Admin_SystemCheck_OfficeComp { get; private set; } = "Office Compatibility";

        [JsonProperty]
        public string Error_Admin_SystemCheck_NotSupported { get; private set; } = "Not supported";

        [JsonProperty]
        public string Error_Admin_SystemCheck_NotRecommended { get; private set; } = "Not on recommended channel";

        [JsonProperty]
        public string Admin_SystemCheck_Compatible { get; private set; } = "Compatible";

        [JsonProperty]
        public string Admin_SystemCheck_GetOfficeMetrics { get; private set; } = "Get Office Metrics";

        [JsonProperty]
        public string Admin_SystemCheck_MoreDetails { get; private set; } = "More Details";

        [JsonProperty]
        public string Error_Admin_SystemCheck_MSOfficeDetect_Title { get; private set; } = "Compatibility Error";

        [JsonProperty]
        public string Error_Admin_SystemCheck_MSOfficeDetect_1 { get; private set; } = "We are unable to detect the version of Microsoft Office installed.  It is likely for the following reasons:";

        [JsonProperty]
        public string Error_Admin_SystemCheck_MSOfficeDetect_2 { get; private set; } = "Office was installed using the MSI installer which was common for Office 2016 and previous versions.";

        /// <summary>
        /// Holds an HTML anchor with target="_blank". The inner quotes are escaped with \" so the
        /// C# literal stays intact, and the markup forms a link only under HTML rendering.
        /// </summary>
        [JsonProperty]
        public string Error_Admin_SystemCheck_MSOfficeDetect_3 { get; private set; } = "Learn more about MSI installer and the Office Build Versions <a href=\"https://docs.microsoft.com/en-us/officeupdates/office-updates-msi\" target=\"_blank\">here</a>";

        [JsonProperty]
        public string Error_Admin_SystemCheck_MSOfficeDetect4 { get; private set; } = "Office may not be installed. See the steps below to confirm.";

        [JsonProperty]
        public string Admin_SystemCheck_MSOffice_Install_1 { get; private set; } = "To confirm the Office install, please follow these steps:";

        [JsonProperty]
        public string Admin_SystemCheck_MSOffice_Install_2 { get; private set; } = "Open any Office application, such as Word or Excel.";

        [JsonProperty]
        public string Admin_SystemCheck_MSOffice_Install_3 { get; private set; } = "Choose File > Account.";

        [JsonProperty]
        public string Admin_SystemCheck_MSOffice_Install_4 { get; private set; } = "Under Product Information, note the version number under the About section.";

        /// <summary>
        /// Same escaped-anchor form as Error_Admin_SystemCheck_MSOfficeDetect_3.
        /// </summary>
        [JsonProperty]
        public string Admin_SystemCheck_MSOffice_Install_5 { get; private set; } = "Please contact <a href=\"https://vendor.example/Support.aspx\" target=\"_blank\">Obvorix Technical / Customer Support</a> with further questions.";

        [JsonProperty]
        public string Generic_ConfigurationExams { get; private set; } = "Configuration Exams";

        [JsonProperty]
        public string Error_Admin_SystemCheck_ConfigExams { get; private set; } = "Config Exams are not currently available for the exam content you have downloaded";

        [JsonProperty]
        public string Admin_SystemCheck_OfficeMetrics { get; private set; } = "Office Metrics";

        [JsonProperty]
        public string Generic_Product { get; private set; } = "Product";

        [JsonProperty]
        public string Generic_Channel { get; private set; } = "Channel";

        [JsonProperty]
        public string Generic_Version { get; private set; } = "Version";

        [JsonProperty]
        public string Generic_Build { get; private set; } = "Build";

        [JsonProperty]
        public string Admin_SystemCheck_CompatibleExams { get; private set; } = "Compatible Exams";

        [JsonProperty]
        public string Admin_SystemCheck_AdditionalInfo { get; private set; } = "Additional Info";

        /// <summary>
        /// Starts with a space, as do Error_Admin_SystemCheck_MS365NotRecommended and
        /// Admin_SystemCheck_MS365Recomended, so each can be appended straight after preceding
        /// text.
        /// </summary>
        [JsonProperty]
        public string Error_Admin_SystemCheck_MS365NotSupported { get; private set; } = " Your Microsoft365 Apps are not on a supported channel.";

        [JsonProperty]
        public string Error_Admin_SystemCheck_MS365NotRecommended { get; private set; } = " Your Microsoft365 Apps are not on the recommended channel.";

        [JsonProperty]
        public string Admin_SystemCheck_MS365Recomended { get; private set; } = " This is the recommended channel.";

        [JsonProperty]
        public string Error_Admin_SystemCheck_ImageDownload { get; private set; } = "Invalid image, or error downloading";

        [JsonProperty]
        public string Admin_Settings_RestartRequest { get; private set; } = "Console will need to be restarted for some of the changes to take effect. Restart Console now?";

        [JsonProperty]
        public string Error_Admin_Settings_Impersonation { get; private set; } = "Username and password are required to use impersonation.";

        [JsonProperty]
        public string Error_Admin_Settings_ProxyMissing { get; private set; } = "Please fill the address and port fields.";

        [JsonProperty]
        public string Admin_Settings_CompassFileCreationScript { get; private set; } = "Script successfully created at {0}";

        /// <summary>
        /// string.Format(value, 4, 9) gives "Updating: Completed 4 of 9".
        /// </summary>
        [JsonProperty]
        public string Admin_Update_UpdateStatusReport { get; private set; } = "Updating: Completed {0} of {1}";

        [JsonProperty]
        public string CleverLogin_Title { get; private set; } = "Clever Login";

        [JsonProperty]
        public string CleverRedirect_Title { get; private set; } = "Redirecting To Obvorix";

        [JsonProperty]
        public string Clever_Invalid_For_Proctor { get; private set; } = "You cannot proctor this exam if your account is connected to Clever.";

        /// <summary>
        /// &lt;br /&gt; breaks the line only under HTML rendering, and the space before it is part
        /// of the text.
        /// </summary>
        [JsonProperty]
        public string ExamSelect_TestDriveModal_Body { get; private set; } = "Are you ready to take the exam, <br />or would you like to take a test drive first?";

        [JsonProperty]
        public string ExamSelect_TestDriveModal_TakeTD { get; private set; } = "Take a Test Drive";

        [JsonProperty]
        public string ExamSelect_TestDriveModal_TakeExam { get; private set; } = "Launch the Exam";

        [JsonProperty]
        public string ExamSelect_TestDrive_Passed { get; private set; } = "Test Drive Exam Passed";

        [JsonProperty]
        public string ExamSelect_ExamCount_NoExams { get; private set; } = "No exams downloaded";

        /// <summary>
        /// Ends with a colon and a space so a value appended to it is separated.
        /// </summary>
        [JsonProperty]
        public string Index_AutoLogin_Title { get; private set; } = "Auto Login Candidate: ";

        /// <summary>
        /// string.Format(value, 2) gives "Retrying(2)", with no space before the parenthesis.
        /// </summary>
        [JsonProperty]
        public string Index_AutoLogin_Retrying { get; private set; } = "Retrying({0})";

        [JsonProperty]
        public string Index_AutoLogin_ManualBtn { get; private set; } = "Click here for Login";

        [JsonProperty]
        public string Generic_TestCenter { get; private set; } = "Test Center";

        [JsonProperty]
        public string Generic_CloseWindow { get; private set; } = "Close Window";

        [JsonProperty]
        public string Error_LaunchExam_SSO { get; private set; } = "Error in SSO";

        [JsonProperty]
        public string NDA_Title { get; private set; } = "Non-Disclosure and EULA Agreement";

        [JsonProperty]
        public string NDA_Lable_Desc { get; private set; } = "To take any exam you must accept this Non-Disclosure and EULA Agreement";

        [JsonProperty]
        public string Error_NDA_NotAccepted { get; private set; } = "This Non-Disclosure Agreement must be accepted to take the exam.";

        [JsonProperty]
        public string Error_Oauth_NotLinkedToCertport { get; private set; } = "Your OAuth account is not liked to a Obvorix account.  Please complete the process to link the accounts on Obvorix Portal.";

        [JsonProperty]
        public string Error_Proctor_ExamMissingComponents { get; private set; } = "We are still installing required components for your exam. This may take a few moments to complete.";

        [JsonProperty]
        public string AutodeskVerify_Title { get; private set; } = "Autodesk Application Version";

        [JsonProperty]
        public string AutodeskVerify_Desc { get; private set; } = "This exam is compatible with multiple versions of the application on your computer. Please select one below and then click \"Next\" to continue.";

        /// <summary>
        /// Another &lt;br /&gt; in mid-sentence, with spaces around it and a double space before
        /// "Please".
        /// </summary>
        [JsonProperty]
        public string Error_SecureBrowser_Index_CompassVersion { get; private set; } = "This version of Compass is no longer available. To launch Obvorix exams, an updated version of Compass must be installed.  Please click the <br /> button below to download the new version of Compass.";

        [JsonProperty]
        public string Generic_LoggedInUser { get; private set; } = "Logged in user:";

        [JsonProperty]
        public string Generic_ExpandList { get; private set; } = "Expanded list";

        [JsonProperty]
        public string Generic_CollapseList { get; private set; } = "Collapsed list";

        [JsonProperty]
        public string CanidateLayout_PerferedLanguage_Aria { get; private set; } = "Select your language";

        [JsonProperty]
        public string Generic_LoadingWait_Aria { get; private set; } = "Loading please wait";

        [JsonProperty]
        public string Generic_Footer_RestartObvorixNow { get; private set; } = "Restart Obvorix Now Service";

        [JsonProperty]
        public string CompassLabel_ExamGroup_SelectNote { get; private set; } = "In order to proceed, you must select an exam group from the list OR enter a enter an exam group value";

        [JsonProperty]
        public string CompassLabel_Voucher_SelectNote { get; private set; } = "In order to proceed, you must select an assigned voucher OR enter a voucher number";

        [JsonProperty]
        public string Compass_UpdateAvailable { get; private set; } = "Compass Update Available";

        [JsonProperty]
        public string Compass_ReleaseNotes { get; private set; } = "Compass Release Notes";

        [JsonProperty]
        public string Cannot_Access_My_Email_PageTitle { get; private set; } = "I Cannot Access My Email";

        [JsonProperty]
        public string Cannot_Access_My_Email_PageContent { get; private set; } = "We will allow you to continue with your exam but will be locking your Obvorix account. After your exam you will not be able to login to Obvorix or see your results until you have reset your password via a link in an email we will be sending you.";

        [JsonProperty]
        public string Recovery_Email_Sent_PageTitle { get; private set; } = "Recovery Email Sent";

        /// <summary>
        /// \n splits the message into two paragraphs, and the apostrophe in "don't" is stored as a
        /// straight quote.
        /// </summary>
        [JsonProperty]
        public string Recovery_Email_Sent_PageContent { get; private set; } = "If a Obvorix account was found matching the information you have provided, you will receive an account recovery email.\nPlease check your email inbox for an account recovery link. If you don't see it, check your spam folder.";

        [JsonProperty]
        public string Cannot_Access_My_Email_LinkContent { get; private set; } = "I am in an exam session and cannot access my email at this time";

        [JsonProperty]
        public string TestCenter_CommunicationError { get; private set; } = "Unable to validate early access settings from Test center service call. Please try again later.";

        [JsonProperty]
        public string Back_To_Login { get; private set; } = "Back To Login";

        [JsonProperty]
        public string Contact_Customer_Support { get; private set; } = "An error has occurred. Please contact customer support.";

        [JsonProperty]
        public string Multiple_Accounts_Found { get; private set; } = "Multiple accounts found. Please contact customer support.";

        /// <summary>
        /// The extra space between "string" and the name in this and the next two declarations has
        /// no effect on the property or its key.
        /// </summary>
        [JsonProperty]
        public string  Search_Full_List { get; private set; } = "Search full list";

        [JsonProperty]
        public string  Help_Find_Exam { get; private set; } = "Help me find my exam";

        [JsonProperty]
        public string  Search_By_ExamName { get; private set; } = "Search by exam name";

        [JsonProperty]
        public string Preview { get; private set; } = "Preview";

        [JsonProperty]
        public string ProgressBar_CompletedRemovingExam { get; private set; } = "Exam Removed Successfully";

        [JsonProperty]
        public string ProgressBar_InitializingRemoveExam { get; private set; } = "Initializing Removal";

        [JsonProperty]
        public string ProgressBar_ProcessingDependencies { get; private set; } = "Processing Dependencies";

        /// <summary>
        /// string.Format(value, 1, 3) gives "Removing Package (1/3)", in the same pattern as
        /// Admin_DownloadingPackage.
        /// </summary>
        [JsonProperty]
        public string ProgressBar_RemovingExam { get; private set; } = "Removing Package ({0}/{1})";

        [JsonProperty]
        public string ProgressBar_CleaningExamsDirectory { get; private set; } = "Cleaning Up Exams Directory";

        [JsonProperty]
        public string Certification_Program_Message { get; private set; } = "Which certification program are you taking today?";

        /// <summary>
        /// Ends with a space so that text appended after it continues the sentence.
        /// </summary>
        [JsonProperty]
        public string Certification_Selected_Program_Message { get; private set; } = "Great! Now select your ";

        [JsonProperty]
        public string Voucher_Remove { get; private set; } = "Remove";

        [JsonProperty]
        public string Diagnostics_VBScript_Install_Error { get; private set; } = "Error installing VBScript. See logs for more information.";

        [JsonProperty]
        public string Diagnostics_VBScript { get; private set; } = "VBScript";

        /// <summary>
        /// {0} is the seconds count: string.Format(value, 10) gives "... will be automatically
        /// installed in 10 seconds."
        /// </summary>
        [JsonProperty]
        public string Diagnostics_VBScript_Install_Countdown { get; private set; } = "VBScript will be automatically installed in {0} seconds.";

        [JsonProperty]
        public string Diagnostics_VBScript_Cancel_Install_Dialog { get; private set; } = "Are you sure you do not want to install VBScript? You will not be able to start the exam if you choose Yes.";

        [JsonProperty]
        public string Invalid_Proctor_For_TestCenter { get; private set; } = "The Proctor username entered is invalid for this testing center, Please check the username and try it again, or see the Obvorix Center Administrator for assistance.";

        [JsonProperty]
        public string Invalid_Login { get; private set; } = "Invalid login.";

        [JsonProperty]
        public string CofigExams_Banner_Content { get; private set; } = "Config Exams should not be viewed by Candidates. Candidates can select Preview from their normal Exam Selection page.";

        [JsonProperty]
        public string Lan_Connection_Success_Header { get; private set; } = "Test Connection Succeeded";

        [JsonProperty]
        public string Lan_Connection_Failure_Header { get; private set; } = "Test Connection Failed";

        [JsonProperty]
        public string Account_Locked_Error { get; private set; } = "Your account has been locked. Please use the forgot my password feature to unlock your account.";

        [JsonProperty]
        public string Registered_Success_Header { get; private set; } = "Welcome to Obvorix!";

        [JsonProperty]
        public string Registered_Success_Text { get; private set; } = "You have successfully registered.";

        /// <summary>
        /// Contains an HTML anchor whose address appears twice, as href and as the link text. The
        /// inner quotes use \" escapes, and the markup renders as a link only under HTML.
        /// </summary>
        [JsonProperty]
        public string PythonSKillableURLErrorMessage { get; private set; } = "This exam requires access to URLs that are not accessible. Please review the Communications Ports and Addresses requirements at <a href=\"https://vendor.example/Support/Technical-requirements\" target=\"_blank\">https://vendor.example/Support/Technical-requirements</a> and work with your IT department to ensure that the firewall allows all necessary traffic for this exam.";
    }
}
