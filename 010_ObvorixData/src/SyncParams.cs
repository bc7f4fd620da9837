/*
 * Gathers the inputs for a sync run: connectivity, removable drive status, test centre, language
 * and the offline config file path.
 */
namespace Obvorix.Data
{
  public class SyncParams
  {

    public bool IsConnectedToInternet { get; set; }

    public RemovableMediaStatus RemovableMedia { get; set; }

    public string TestingCenter { get; set; }

    public string Language { get; set; }

    public string OfflineConfigFile { get; set; }

    /// <summary>
    /// Gives the config file's folder, e.g. E:\cfg\offline.json gives E:\cfg, and null when no file
    /// is set.
    /// </summary>
    public string RemovableMediaDirectory {
      get {
        if (!string.IsNullOrEmpty(OfflineConfigFile))
        {
          return System.IO.Path.GetDirectoryName(OfflineConfigFile);
        }
        else
        {
          return null;
        }
      }
    }
    
  }
}
