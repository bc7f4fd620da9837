using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Win32;

using Obvorix.Lockdown.Common;

namespace Obvorix.Lockdown.Service
{
    /// <summary>
    /// One registry value that the lockdown changes. It records what Apply did, so Restore can undo
    /// it and the state can be persisted and read back.
    /// </summary>
    public class RegistryItem
    {
        /// <summary>
        /// Serialized text is split on these strings. An original value containing either of them
        /// would break Deserialize.
        /// </summary>
        private static string ITEMSTATE_SEPARATOR = "[$]";
        private static string FIELD_SEPARATOR = "[?]";

        /// <summary>
        /// Each registry key currently being changed for the purposes of a lockdown, will be either one of these predefined types (enum)
        /// or of type Custom
        /// </summary>
        public enum RegistryItemType
        {
            /// <summary>
            /// The numeric value of each member is persisted. Reordering or inserting members
            /// changes the meaning of stored data.
            /// </summary>
            TaskMgr,
            LockWS,
            ChangePswd,
            LogOff,
            ScreenSaver,
            ScriptDebugger_Debugger,
            ScriptDebugger_DebuggerIE,
            LanguageBarHelp,
            SwitchUser,
            AutoRun,
            LockdownRecovery,
            Custom
        };

        /// <summary>
        /// This element is serialized while writing out the registry changes, so that we can roll back the changes later
        /// Initial = not Applied
        /// </summary>
        public enum UpdateStatus
        {
            /// <summary>
            /// Stored as an integer, so the member order must stay fixed.
            /// </summary>
            Initial,
            Applied,
            Reverted
        };

        /// <summary>
        /// This determines why we apply/revert a registry item
        /// </summary>
        public enum RegistryActionType
        {
            /// <summary>
            /// Stored as an integer, so the member order must stay fixed. Before Apply this holds
            /// the requested action, and after Apply it holds the action actually taken.
            /// </summary>
            None,
            AddedSubKey,
            AddedSubKeyAndValue,               //newly written value for a new sub key or a key that didnt have this value
            DeletedSubKeyAndValue,             //script had to delete subkey to delete value 
            AddedValue,                          //script updated a golden/imaging value to a different setting
            DeletedValue,                        //script deleted a golden/imaging value
            ModifiedValue,
            GetValue,                            //the only operation required is to get the original Value (for getting the original screensaver)
            DeleteSubKeyAndAllSubItems,           //script had to delete the entire subkey and all subitems. no restore action is applicable
        }

        /// <summary>
        /// Fields to be serialized.
        /// ITEMSTATE_SEPARATOR is used to indicate the end of one item's serialized fields
        /// Each item is up to 8 fields
        /// </summary>
        enum SerializedFields
        {
            /// <summary>
            /// Each member's value is the index of bridator field in the serialized string. Predefined
            /// items carry only the first four fields, and Custom items carry all eight.
            /// </summary>
            TYPE,

            STATUS,

            //The last registry action that was attempted on this registry item. 
            //used for restore actions - during rollback.
            ACTION,

            //the value that this registry key had
            ORIGINAL_VALUE,

            ROOT_NAME,

            //SubKey to be changed. Not including the root (not currentuser or machine or localmachine etc)
            SUBKEY,

            VALUE_KIND,

            VALUE_NAME
        };

        RegistryItemType m_ItemType;

        /// <summary>
        /// A registry item for recording lockdown state changes
        /// A root key could be:
        /// 1. The All users key (precalculated as HU\GI dir)
        /// 2. the current user
        /// 3. the system root key
        /// </summary>
        RegistryKey m_Root;

        /// <summary>
        /// The predefined subkey for the current registry item
        /// </summary>
        string m_SubKey;

        /// <summary>
        /// The subkey's valuename
        /// </summary>
        string m_ValueName;

        /// <summary>
        /// Value to be written to the registry (lockdown state value)
        /// </summary>
        object m_ValueData;

        /// <summary>
        /// RegistryValueKind - Other kinds can be added
        /// </summary>
        RegistryValueKind m_ValueKind;

        /// <summary>
        /// Keeps track of original value. can rollback per sid, if required.
        /// </summary>
        object m_OriginalValue;

        /// <summary>
        /// If we needed to add a missing key, such as autorun, this is who we roll it back to.
        /// </summary>
        object m_DefaultRestoreValue;

        /// <summary>
        /// Initial, Applied or Reverted
        /// </summary>
        UpdateStatus m_Status;

        /// <summary>
        /// Various restore strategies exist. Must serialize.
        /// </summary>
        RegistryActionType m_RegistryAction;


        /// <summary>
        /// required value for modifing SubKey with given valuename, root and valuedata.
        /// </summary>
        public RegistryItemType ItemType { get { return m_ItemType; } set { m_ItemType = value; } }

        public UpdateStatus Status { get { return m_Status; } set { m_Status = value; } }

        /// <summary>
        /// Current registry action on the item. Action Types: Added, ValueAdded, Modified etc 
        /// </summary>
        public RegistryActionType RegistryAction { get { return m_RegistryAction; } set { m_RegistryAction = value; } }

        public object DefaultRestoreValue { get { return m_DefaultRestoreValue; } set { m_DefaultRestoreValue = value; } }

        /// <summary>
        /// fetched from the machine, for ability to restore original value
        /// </summary>
        public object OriginalValue { get { return m_OriginalValue; } set { m_OriginalValue = value; } }

        /// <summary>
        /// Bound to Registry.Users if Registry.CurrentUser was passed in the constructor
        /// This was required since the lockdown service runs as the Local System account
        /// </summary>
        public RegistryKey Root { get { return m_Root; } }

        /// <summary>
        /// includes the SID when Registry.CurrentUser on subkey
        /// </summary>
        public string SubKey { get { return m_SubKey; } }

        /// <summary>
        /// Value name of the given SubKey
        /// </summary>
        public string ValueName { get { return m_ValueName; } }

        /// <summary>
        /// the lockdown value of the given registry item
        /// </summary>
        public object ValueData { get { return m_ValueData; } }
        /// <summary>
        /// Registry kind of the given registry item
        /// </summary>
        public RegistryValueKind ValueKind { get { return m_ValueKind; } }

        /// <summary>
        /// indicates if the given item is a generic item or  id one of the predefined items
        /// Currently used to check if an item in the snapshot list should be serialized
        /// </summary>
        public bool IsCustomItem { get { return ItemType == RegistryItemType.Custom; } }
      
        #region Constructors
        /// <summary>
        /// Used only by this class. Callers must use the full constructor.
        /// </summary>
        private RegistryItem()
        {
        }

        /// <summary>
        /// Constructor that should be used by RegistryHelper/RegistryVerifier to create a registry item.
        /// It is important to supply the following information:
        /// 1. Registry Item Type (enum)
        /// 2. Root - current user/machine
        /// 3. SubKey, value name, valuedata, kind
        /// 4. Default restore Value
        /// 5. Get the original value
        /// </summary>
        public RegistryItem(RegistryItemType itemType, RegistryKey root, object valueData, object defaultRestoreValue, RegistryValueKind valueKind, string subKey, string valueName, string sID, bool getOriginalValue)
        {
            m_ItemType = itemType;
            m_Root = root;
            m_ValueName = valueName;
            m_ValueData = valueData;
            m_ValueKind = valueKind;
            m_DefaultRestoreValue = defaultRestoreValue;

            m_Status = UpdateStatus.Initial;
            RegistryAction = RegistryActionType.None;

            // This is a reference comparison with the static Registry.CurrentUser. Such items are
            // redirected to HKEY_USERS\sid. For example, sid "S-1-5-21-1" with "Control
            // Panel\Desktop" gives the subkey "S-1-5-21-1\Control Panel\Desktop".
            if (m_Root == Registry.CurrentUser)
            {
                m_Root = Registry.Users;  //Lockdown Service runs as LOCALSYSTEM, and modifies current user's HKU, based on SID
                m_SubKey = sID + "\\" + subKey;
            }
            else
            {
                // For any other root the subkey is stored unchanged. This includes HKEY_USERS
                // paths that already contain the sid, which keeps Deserialize from adding the sid
                // twice.
                m_SubKey = subKey;
            }

            // The live value is read now. Deserialize passes false so that the persisted original
            // value wins.
            if (getOriginalValue)
            {
                m_OriginalValue = GetOriginalValue();
            }
        }

        #endregion Constructors 
       
        #region External Interface

        /// <summary>
        /// Called when lockdown state is entered
        /// If a given Registry Item is already applied, i.e. state=applied, dont do anything
        /// </summary>
        public void Apply()
        {
            // Repeated Apply calls do not change the machine again once the item is Applied.
            if (m_Status == UpdateStatus.Applied)
                return;

            //by default set it to none, in case none of the conditions are valid.
            RegistryActionType myRegAction = RegistryActionType.None;

            try
            {
                RegistryKey regKey = m_Root.OpenSubKey(m_SubKey, RegistryKeyPermissionCheck.ReadWriteSubTree);

                // RegistryAction here is the action requested by the caller. It is replaced with
                // the outcome at the end of the method.
                bool deleteValue = ((this.RegistryAction == RegistryActionType.DeletedValue));
                bool deleteSubKey = ((this.RegistryAction == RegistryActionType.DeletedSubKeyAndValue));
                bool deleteSubKeyTree = ((this.RegistryAction == RegistryActionType.DeleteSubKeyAndAllSubItems));


                #region Entered Lockdown
                //Entered Lockdown check
                if (RegistryAction == RegistryActionType.GetValue)
                {
                    m_OriginalValue = null;
                    myRegAction = RegistryActionType.GetValue;
                    if (regKey != null)
                    {
                        m_OriginalValue = regKey.GetValue(m_ValueName);
                    }
                }
                //SubKey didnt previously exist
                else if (regKey == null)
                {
                    // When the subkey is missing and the request is a delete, there is nothing to
                    // do and the action stays None.
                    if (!deleteValue && !deleteSubKey && !deleteSubKeyTree)
                    {
                        // The key is created first. If there is no value name, only AddedSubKey is
                        // recorded.
                        regKey = m_Root.CreateSubKey(m_SubKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
                        myRegAction = RegistryActionType.AddedSubKey;

                        m_OriginalValue = null;
                        if (m_ValueName != null)
                        {
                            regKey.SetValue(m_ValueName, m_ValueData, m_ValueKind);
                            myRegAction = RegistryActionType.AddedSubKeyAndValue;
                        }
                    }
                }
                #endregion Entered Lockdown
                else
                {
                    //We got the subkey, so we better try to get the original value
                    m_OriginalValue = regKey.GetValue(m_ValueName);


                    if (deleteSubKeyTree)
                    {
                        m_Root.DeleteSubKeyTree(m_SubKey);
                        myRegAction = RegistryActionType.DeleteSubKeyAndAllSubItems;
                    }
                    else if (deleteValue || deleteSubKey)
                    {
                        // A value is deleted only when it exists. Otherwise the action stays None
                        // unless the subkey is removed below.
                        if (m_OriginalValue != null && m_ValueName != null)
                        {
                            regKey.DeleteValue(m_ValueName);
                            myRegAction = RegistryActionType.DeletedValue;
                        }

                        //If there are no other modification dependencies on the delete action,
                        //we can delete the subkey when it doesnt have any subitems
                        if (deleteSubKey && regKey.ValueCount == 0 && regKey.SubKeyCount == 0)
                        {
                            m_Root.DeleteSubKey(m_SubKey, false);
                            myRegAction = RegistryActionType.DeletedSubKeyAndValue;
                        }
                    }

                    #region Entered Lockdown
                    //Entered Lockdown check
                    else if (m_OriginalValue == null && m_ValueData != null)
                    {
                        regKey.SetValue(m_ValueName, m_ValueData);
                        myRegAction = RegistryActionType.AddedValue;
                    }
                    else if (m_OriginalValue != null && m_ValueData == null)
                    {
                        regKey.DeleteValue(m_ValueName);
                        myRegAction = RegistryActionType.DeletedValue;
                    }
                    else if (m_OriginalValue != null || m_ValueData != null)
                    {
                        // This uses boxed Equals, so the types must match as well as the values. A
                        // DWORD read back is an int, so 1 equals 1, but the string "1" does not.
                        // When the values are equal nothing is written and the action stays None.
                        if (!m_OriginalValue.Equals(m_ValueData))
                        {
                            regKey.SetValue(m_ValueName, m_ValueData);
                            myRegAction = RegistryActionType.ModifiedValue;
                        }
                    }
                    #endregion Entered Lockdown
                }
            }
            catch (Exception ex)
            {
                // Every failure is wrapped and carries the item type name.
                throw new ExamException(new RequestStatus(RequestStatusType.FailedToApplyRegistryItem, Enum.GetName(typeof(RegistryItemType), m_ItemType)), ex);
            }

            // An outcome of None leaves the status unchanged, so a later Apply can try again.
            m_RegistryAction = myRegAction;
            if ((m_RegistryAction != RegistryActionType.None))
                m_Status = UpdateStatus.Applied;

            //We accept the fact that if the action is none, we didnt modify the machine
            //We dont treat it as an error condition, and hence are not checking for the result of the action
            //after this function finishes execution.
        }

        /// <summary>
        /// Called when lockdown state is exited
        /// </summary>
        public void Restore()
        {
            // OpenSubKey gives null when the key is absent. Each case below checks for that,
            // except the ones that create or delete by path.
            RegistryKey regKey = m_Root.OpenSubKey(m_SubKey, RegistryKeyPermissionCheck.ReadWriteSubTree);

            // None and GetValue have no case here, so they change nothing but are still marked
            // Reverted.
            switch (m_RegistryAction)
            {
                case RegistryActionType.AddedSubKey:
                    // A key that was added is deleted only if it is still empty, so entries added
                    // meanwhile by others are kept.
                    if (regKey != null)
                        if (regKey.ValueCount == 0 && regKey.SubKeyCount == 0)
                            m_Root.DeleteSubKey(m_SubKey, false);

                    m_RegistryAction = RegistryActionType.None;
                    break;

                case RegistryActionType.AddedSubKeyAndValue:
                    if (regKey != null)
                    {
                        // The false argument means a missing value does not throw.
                        regKey.DeleteValue(m_ValueName, false);
                        if (regKey.ValueCount == 0 && regKey.SubKeyCount == 0)
                            m_Root.DeleteSubKey(m_SubKey, false);
                    }

                    m_RegistryAction = RegistryActionType.None;
                    break;

                case RegistryActionType.AddedValue:
                    {
                        if (regKey != null)
                            regKey.DeleteValue(m_ValueName, false);
                    }
                    m_RegistryAction = RegistryActionType.None;
                    break;

                case RegistryActionType.ModifiedValue:
                    {
                        // Writing with the stored kind matters for deserialized items, whose
                        // original value comes back as a string.
                        if (regKey != null)
                            regKey.SetValue(m_ValueName, m_OriginalValue, m_ValueKind);
                    }
                    m_RegistryAction = RegistryActionType.None;
                    break;

                case RegistryActionType.DeletedValue:
                    {
                        // A null original value means nothing existed before, so there is nothing
                        // to put back.
                        if (m_OriginalValue != null && regKey != null)
                            regKey.SetValue(m_ValueName, m_OriginalValue, m_ValueKind);
                    }
                    m_RegistryAction = RegistryActionType.None;
                    break;

                case RegistryActionType.DeletedSubKeyAndValue:
                    {
                        // CreateSubKey opens the key if it already exists and creates it
                        // otherwise.
                        regKey = m_Root.CreateSubKey(m_SubKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
                        if (regKey != null)
                            if (m_ValueName != null && m_OriginalValue != null)
                                regKey.SetValue(m_ValueName, m_OriginalValue, m_ValueKind);
                    }
                    m_RegistryAction = RegistryActionType.None;
                    break;

                case RegistryActionType.DeleteSubKeyAndAllSubItems:
                    //No rollback for deleteSubKeyTree.
                    m_Root.DeleteSubKeyTree(m_SubKey, false);
                    m_RegistryAction = RegistryActionType.None;
                    break;
            }
            // The item is marked Reverted even when no case applied.
            m_Status = UpdateStatus.Reverted;
        }

        /// <summary>
        /// This registry may be a predefined or a custom registry item. In either case, dynamically fetch the original value
        /// due to the fact that we may not have entered lockdown yet to get a snapshot
        /// </summary>
        private object GetOriginalValue()
        {
            // Any error while reading is swallowed. Null means the value is missing or could not
            // be read.
            object originalValue = null;
            try
            {
                RegistryKey regKey = m_Root.OpenSubKey(m_SubKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
                if (regKey != null)
                    originalValue = regKey.GetValue(m_ValueName);
            }
            catch { }

            return originalValue;
        }

        #endregion External Interface

        #region Persistence Helper Methods

        /// <summary>
        /// persist the state of registry item, before applying lockdown
        /// </summary>
        public static List<string> Serialize(List<RegistryItem> registryItems)
        {
            // The first entry is always one encrypted block holding every predefined item, and it
            // may be empty. It is followed by one encrypted entry per Custom item.
            List<string> serializedItems = new List<string>();
            Encryption encrypter = new Encryption();
            StringBuilder sb = new StringBuilder();

            foreach (RegistryItem item in registryItems)
            {
                // Items with the GetValue action only read a value, so there is nothing to roll
                // back and they are not persisted.
                if (!item.IsCustomItem && item.RegistryAction != RegistryActionType.GetValue)
                {
                    if (sb.Length > 0)
                        sb.Append(ITEMSTATE_SEPARATOR);

                    sb.Append((int)item.ItemType); sb.Append(FIELD_SEPARATOR);
                    sb.Append((int)item.Status); sb.Append(FIELD_SEPARATOR);
                    sb.Append((int)item.RegistryAction); sb.Append(FIELD_SEPARATOR);
                    // Original values are written as text, so a DWORD 1 comes back as the string
                    // "1". For example, an applied TaskMgr item with action AddedValue and no
                    // original value is stored as "0[?]1[?]4[?]<0>".
                    sb.Append(PersistedText(item.OriginalValue)); //special value indicating value was null for original value
                }
            }
            encrypter.ClearText = sb.ToString();
            serializedItems.Add(encrypter.EncryptedText);

            foreach (RegistryItem item in registryItems)
            {
                if (item.IsCustomItem)
                {
                    if (item.RegistryAction != RegistryActionType.GetValue)
                    {
                        // The builder is reused for each Custom item, so it is cleared first.
                        // Custom entries never contain the item separator.
                        sb.Length = 0;

                        sb.Append((int)item.ItemType); sb.Append(FIELD_SEPARATOR);
                        sb.Append((int)item.Status); sb.Append(FIELD_SEPARATOR);
                        sb.Append((int)item.RegistryAction); sb.Append(FIELD_SEPARATOR);
                        sb.Append(PersistedText(item.OriginalValue)); //special value indicating value was null for original value

                        // Root.Name gives strings such as "HKEY_USERS" that GetRootKey can parse.
                        // SubKey already includes the sid for user items.
                        sb.Append(FIELD_SEPARATOR); sb.Append(item.Root.Name); sb.Append(FIELD_SEPARATOR);
                        sb.Append(item.SubKey); sb.Append(FIELD_SEPARATOR);
                        // ValueKind is written as the enum member name, which Enum.Parse reads
                        // back.
                        sb.Append(item.ValueKind); sb.Append(FIELD_SEPARATOR);
                        sb.Append(item.ValueName);

                        encrypter.ClearText = sb.ToString();
                        serializedItems.Add(encrypter.EncryptedText);
                    }
                }
            }
            return serializedItems;
        }

        /// <summary>
        /// The text a value is persisted as: "&lt;0&gt;" for none, Base64 for binary data, the strings
        /// joined by a null character for multi-string data, and the value's own text otherwise.
        /// </summary>
        private static object PersistedText(object value)
        {
            if (value is byte[] bytes)
                return Convert.ToBase64String(bytes);
            if (value is string[] strings)
                return string.Join("\0", strings);
            return value ?? "<0>";
        }

        /// <summary>
        /// Restore previous unlocked state that was persisted in the database, before lockdown started
        /// Typically used when lockdown fails unexpectedly, or service shuts down abruptly
        /// </summary>
        public static List<RegistryItem> Deserialize(List<string> registryValues, string sID)
        {
            List<RegistryItem> deserializedItems = new List<RegistryItem>();

            try
            {
                if (registryValues != null && registryValues.Count > 0)
                {
                    string[] itemStateSeparator = new string[] { ITEMSTATE_SEPARATOR };
                    string[] fieldSeparator = new string[] { FIELD_SEPARATOR };
                    Encryption decrypter = new Encryption();

                    foreach (string registryValue in registryValues)
                    {
                        decrypter.EncryptedText = registryValue;
                        string clearText = decrypter.ClearText;
                        // An empty block means no predefined items were persisted.
                        if (clearText != "")
                        {
                            string[] itemStringLists = clearText.Split(itemStateSeparator, StringSplitOptions.None);

                            foreach (string registryItemString in itemStringLists)
                            {
                                string[] parsedFields = registryItemString.Split(fieldSeparator, StringSplitOptions.None);

                                // Enum.Parse accepts the numeric strings that Serialize writes.
                                RegistryItemType type = (RegistryItemType)Enum.Parse(typeof(RegistryItemType), parsedFields[(int)SerializedFields.TYPE]);
                                UpdateStatus status = (UpdateStatus)Enum.Parse(typeof(UpdateStatus), parsedFields[(int)SerializedFields.STATUS]);
                                RegistryActionType action = (RegistryActionType)Enum.Parse(typeof(RegistryActionType), parsedFields[(int)SerializedFields.ACTION]);
                                object originalValue = ((parsedFields[(int)SerializedFields.ORIGINAL_VALUE] == "<0>") ? null : parsedFields[(int)SerializedFields.ORIGINAL_VALUE]);

                                RegistryItem deserializedItem = null;

                                if (type == RegistryItemType.Custom)
                                {
                                    RegistryKey root = RegistryHelper.GetRootKey(parsedFields[(int)SerializedFields.ROOT_NAME]);
                                    string subKey = parsedFields[(int)SerializedFields.SUBKEY];
                                    string valueName = parsedFields[(int)SerializedFields.VALUE_NAME];
                                    RegistryValueKind valueKind = (RegistryValueKind)Enum.Parse(typeof(RegistryValueKind), parsedFields[(int)SerializedFields.VALUE_KIND]);
                                    // Binary and multi-string values come back from the text PersistedText wrote.
                                    if (originalValue != null && valueKind == RegistryValueKind.Binary)
                                        originalValue = Convert.FromBase64String((string)originalValue);
                                    else if (originalValue != null && valueKind == RegistryValueKind.MultiString)
                                        originalValue = ((string)originalValue).Split('\0');

                                    // The root read back is HKEY_USERS rather than CurrentUser, so
                                    // the sid is not prefixed again. The original value is passed
                                    // as the value data.
                                    deserializedItem = new RegistryItem(type, root, originalValue, null, valueKind, subKey, valueName, sID, false);  //Cannot be performed lazily, we need original information to be deserialized
                                }
                                else
                                {
                                    //Predefined items
                                    deserializedItem = RegistryHelper.CreatePredefinedItem(type, sID, false);
                                }

                                // The persisted status and action replace those set by
                                // construction, so Restore carries out the recorded rollback.
                                deserializedItem.Status = status;
                                deserializedItem.RegistryAction = action;
                                deserializedItem.OriginalValue = originalValue; //This should serve as the correct designated value to be restored. Cannot be performed lazily, the original information from this is useful when deciding on a rollback action.

                                deserializedItems.Add(deserializedItem);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any decrypt or parse failure fails the whole list, and no partial result is
                // returned.
                throw new ExamException(new RequestStatus(RequestStatusType.FailedToDeserialize), ex);
            }

            return deserializedItems;
        }

        #endregion Persistence Helper Methods
    }
}
