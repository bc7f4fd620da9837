/*
 * Holds the data used for offline operation: connection and account settings kept in SecureString
 * fields, the chosen test centre and language, and the state of a removable drive. The drive state
 * is a flag enum that is read through boolean properties and rendered as text. With
 * Newtonsoft.Json, each property marked with JsonProperty is written and read under the
 * attribute's key instead of its own name.
 */
using Newtonsoft.Json;
using System.Security;

namespace Obvorix.Data
{
  public sealed class Offline
  {
    public string Port { get; set; }

    public ProtectedCredentials DBInfo { get; set; }

    /// <summary>
    /// Each wrapped property keeps its value only in a SecureString field, and the getter builds a
    /// new plain string from it on every read, so the object stores no plain copy between calls.
    /// </summary>
    private SecureString _DBName;
    /// <summary>
    /// JSON read into this class must use this key and not the property name, and the same applies
    /// to the other renamed properties below.
    /// </summary>
    [JsonProperty("ServiceParameters")]
    public string DBName {
      get => _DBName.ConvertToUnsecureString();
      set => _DBName = value.ConvertToSecureString();
    }

    private SecureString _username;
    [JsonProperty("ServiceAddress")]
    public string DBUser
    {
      get => _username.ConvertToUnsecureString();
      set => _username = value.ConvertToSecureString();
    }

    private SecureString _password;
    [JsonProperty("ServiceType")]
    public string DBPassword {
      get => _password.ConvertToUnsecureString();
      set => _password = value.ConvertToSecureString();
    }

    private SecureString _adminname;
    [JsonProperty("EndpointBranch")]
    public string ADUser {
      get => _adminname.ConvertToUnsecureString();
      set => _adminname = value.ConvertToSecureString();
    }

    private SecureString _adminpassword;
    [JsonProperty("EndpointType")]
    public string ADPassword {
      get => _adminpassword.ConvertToUnsecureString();
      set => _adminpassword = value.ConvertToSecureString();
    }

    private SecureString _DBPath;
    [JsonProperty("ServiceData")]
    public string DBPath {
      get => _DBPath.ConvertToUnsecureString();
      set => _DBPath = value.ConvertToSecureString();
    }
    
    public bool InstallExams { get; set; }

    [JsonProperty("ClientURL")]
    public string ClientURL { get; set; }

    public bool IsFirstTimeSyncCompleted { get; set; }
  }

  public class OfflineCenter
  {
    public TELBEZORole TestCenter { get; set; }

    public string Language { get; set; }
  }

  public class RemovableMediaStatus
  {
    public string DriveName { get; set; } = string.Empty;

    public string TestingCenter { get; set; } = string.Empty;

    public string Language { get; set; } = string.Empty;

    public string ErrorMsg { get; set; } = string.Empty;

    public MediaStatus Status { get; set; } 

    /// <summary>
    /// The values after Unknown are separate bits so they can be combined, e.g.
    /// InvalidTestingCenter | InvalidLanguage gives 12.
    /// </summary>
    public enum MediaStatus
    {
      Unknown = 0,
      Valid = 1,
      NotConditionedForOffline = 0b0010,
      InvalidTestingCenter  = 0b0100,
      InvalidLanguage = 0b1000
    };

    /// <summary>
    /// True when Valid, InvalidTestingCenter or InvalidLanguage is set, so 12 counts as
    /// conditioned, while 0 or NotConditionedForOffline alone (2) does not.
    /// </summary>
    public bool IsConditioned {
      get {
        return ((Status & MediaStatus.Valid) != 0 ||
                (Status & MediaStatus.InvalidTestingCenter) != 0 ||
                (Status & MediaStatus.InvalidLanguage) != 0);
      }
    }

    public bool IsValid {
      get {
        // This is an exact equality check, so a combined value such as 9 (Valid plus
        // InvalidLanguage) is not valid.
        return (Status == MediaStatus.Valid);
      }
    }

    public bool IsInvalidTestingCenter {
      get {
        return (Status & MediaStatus.InvalidTestingCenter) != 0;
      }
    }

    public bool IsInvalidLanguage {
      get {
        return (Status & MediaStatus.InvalidLanguage) != 0;
      }
    }
    
    public bool IsNotConditioned {
      get {
        return !IsConditioned;
      }
    }
 
    public bool HasOfflineData  { get; set; }

    public int ResultFilesCount { get; set; }

    public override string ToString()
    {
      // Appends the name of each set flag in a fixed order, e.g. Status 12 on drive E: gives "E:
      // ( InvalidTestingCenter InvalidLanguage)".
      string strStatus = "";
      if ((Status & MediaStatus.Unknown) != 0)
        strStatus += " " + MediaStatus.Unknown.ToString();
      if ((Status & MediaStatus.Valid) != 0)
        strStatus += " " + MediaStatus.Valid.ToString();
      if ((Status & MediaStatus.InvalidTestingCenter) != 0)
        strStatus += " " + MediaStatus.InvalidTestingCenter.ToString();
      if ((Status & MediaStatus.InvalidLanguage) != 0)
        strStatus += " " + MediaStatus.InvalidLanguage.ToString();
      if ((Status & MediaStatus.NotConditionedForOffline) != 0)
        strStatus += " " + MediaStatus.NotConditionedForOffline.ToString();

      return $"{DriveName}  ({strStatus})";
    }
  }
  
}
