/*
 * Runs a loopback WebSocket server that a Photoshop-side plugin talks to, and acts on the plugin's
 * text commands. Incoming text goes from Fleck's OnMessage to DoAction. DoAction matches command
 * keywords and then replies over the last opened socket, forwards log text to the host, resolves a
 * pristine folder, or backs up and restores working files. Backups are kept per result ID under
 * the public profile as uncompressed, password-protected zips, alongside a zipped timestamp
 * manifest that later decides expiry. The only shared mutable state is the current socket and the
 * clean-exit flag; the constructor's parameter JSON is read whenever a pristine root is needed.
 */
using Fleck2;
using Fleck2.Interfaces;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using BRIDATOR.SCUtility;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Timers;

namespace BRIDATOR.Plugin
{
    /// <summary>
    /// Needs the app handler, parameter JSON and startup callback from the constructor before
    /// StartCommunication is called; nothing here works without a connected client.
    /// </summary>
    public class WebSocketManager
    {
        /// <summary>
        /// Adobe Parameters
        /// </summary>
        public class AdobeParameters
        {
            /// <summary>
            /// GetPristinePath compares name exactly, case included, against PristinePath; value
            /// holds that setting's text.
            /// </summary>
            public string name { get; set; }
            public string value { get; set; }
        }

        public delegate void CallBackApplicationStarted();

        /// <summary>
        /// Sent to the client as the underlying integer (Found 0, NotFound 1, Duplicate 2), so
        /// reordering the members changes what the client receives.
        /// </summary>
        enum PristinePathStatus
        {
            Found,
            NotFound,
            Duplicate
        }

        System.Timers.Timer _timer;
        String _parameter = string.Empty;
        AdobeApp _adobePSAppHandler;
        CallBackApplicationStarted _callBackApplicationStarted;
        /// <summary>
        /// Holds the most recently opened connection; stays null until a client connects.
        /// </summary>
        IWebSocketConnection _socket;
        /// <summary>
        /// Set once a clean exit has been reported, so a CLOS command followed by the socket
        /// closing calls OnCleanExit only once.
        /// </summary>
        bool _timerElapsed;
        private const string WINDOWS8_VERSION = "6.2";
        /// <summary>
        /// HELO and CLOS are compared against the whole upper-cased message; the other commands are
        /// found as substrings anywhere in it.
        /// </summary>
        private const string WS_WELCOME_MESSAGE = "HELO";
        private const string WS_CLOSE_MESSAGE = "CLOS";
        private const string WS_ECHO_MESSAGE = "ECHO";
        private const string WS_FINDPATH_MESSAGE = "FINDIDPATH";
        /// <summary>
        /// BAK:: is also a substring of SHABAK::, which is why DoAction tests the SHA form first in
        /// an if/else chain.
        /// </summary>
        private const string WS_BACKUP_MESSAGE = "BAK::";
        private const string WS_SHA_BACKUP_MESSAGE = "SHABAK::";
        private const string WS_RESTORE_MESSAGE = "REST::";
        private const string WS_LOG = "LOG";

        /// <summary>
        /// Combined with the result ID to derive each backup's zip password.
        /// </summary>
        private const string SALT = "www.vendor.example";

        /// <summary>
        /// Fallback expiry in days when the host property is absent or not an integer.
        /// </summary>
        private const int BACKUP_EXPIRE_DAYS = 8;
        /// <summary>
        /// Written into the working folder after a restore to report what was extracted or why
        /// nothing was.
        /// </summary>
        private const string BACKUP_MANIFEST_FILE = "_.bak-manifest";
        /// <summary>
        /// Name of the timestamp zip inside each backup folder; its extension keeps it out of the
        /// *.zip search in RestoreDataFiles.
        /// </summary>
        private const string BACKUP_MANIFEST_ZIP = ".bak-info.itsdata";

        /// <summary>
        /// Placeholders are filled by plain string replacement, so the inserted text goes in
        /// exactly as given.
        /// </summary>
        string _heloJsonFormat = "{\"command\":\"HELO\",\"data\":[%parameters%]}";
        string _findIDPathJsonFormat = "{\"command\":\"FINDIDPATH\",\"data\":[{\"status\":\"%status%\",\"path\":\"%path%\"}]}";

        /// <summary>
        /// Logging is active only when this folder already exists; Log never creates it.
        /// </summary>
        string _logpath = @"C:\temp\BELDEZO\";

        /// <summary>
        /// The parameter string is both echoed back on HELO and searched for the pristine root, and
        /// the callback runs on every HELO.
        /// </summary>
        public WebSocketManager(AdobeApp adobePhotoshop, string adobeParameter, CallBackApplicationStarted callBackApplicationStarted)
        {
            _adobePSAppHandler = adobePhotoshop;
            _parameter = adobeParameter;
            _callBackApplicationStarted = callBackApplicationStarted;
        }

        /// <summary>
        /// Expects a JSON array of name/value objects and returns the value of the first one named
        /// PristinePath, e.g. [{"name":"PristinePath","value":"D:\\P"}] gives D:\P; without such an
        /// entry it returns an empty string.
        /// </summary>
        private string GetPristinePath(string adobeParameters)
        {
            string value = string.Empty;
            AdobeParameters parameter = JsonConvert.DeserializeObject<List<AdobeParameters>>(adobeParameters).Where(x => x.name == "PristinePath").FirstOrDefault();
            if (parameter != null)
            {
                value = parameter.value;
            }
            return value;
        }

        /// <summary>
        /// Establish connection
        /// </summary>
        public void StartCommunication()
        {
            // Only logs the OS version; every OS then takes the Fleck path.
            Log(String.Format($"Communication started for {Environment.OSVersion.Version}"));
            StartCommunicationBelowWin7();
        }

        private void StartCommunicationBelowWin7()
        {
            Log("WS communication using Fleck");

            // Binds to the loopback address on port 8433, so connections come only from the same
            // machine.
            var server = new WebSocketServer("http://127.0.0.1:8433/");
            server.Start(socket =>
            {
                // Each newly opened connection replaces _socket, so replies go to whichever client
                // connected last.
                socket.OnOpen = () => { _socket = socket; };
                // A closed connection is treated as the host exiting, through Close.
                socket.OnClose = () => { Close(); };
                socket.OnMessage = OnMessage;
            });
        }

        private void OnMessage(string message)
        {
            Log(("Received from WS client: " + message));
            DoAction(message);
        }

        /// <summary>
        /// Reports a clean exit unless a CLOS command already reported one.
        /// </summary>
        private void Close()
        {
            Log("Close from WS client");
            if (_adobePSAppHandler != null && !_timerElapsed)
            {
                _timerElapsed = true;
                _adobePSAppHandler.OnCleanExit();
            }
        }

        /// <summary>
        /// Each block below runs independently, so one message can trigger several actions.
        /// Matching uses an upper-cased copy, but fields are split from the original text, so IDs
        /// and paths keep their case.
        /// </summary>
        private void DoAction(string responseText)
        {

            // Whole-message matches only; any other text falls through to the substring checks
            // below.
            switch (responseText.ToUpper())
            {
                case WS_WELCOME_MESSAGE:
                    if (_callBackApplicationStarted != null)
                    {
                        _callBackApplicationStarted();
                    }
                    //Send HELO to Photoshop plugin
                    string hello = _heloJsonFormat.Replace("%parameters%", _parameter);
                    // Replies with the parameter string spliced into the data array unchanged.
                    Send(hello);
                    break;
                case WS_CLOSE_MESSAGE:
                    //Photoshop exit
                    if (_adobePSAppHandler != null)
                    {
                        // The flag is set before OnCleanExit so the socket close that follows does
                        // not report the exit a second time.
                        _timerElapsed = true;
                        _adobePSAppHandler.OnCleanExit();
                    }
                    break;
                default:
                    break;
            }

            /*Logging*/
            if (responseText.ToUpper().Contains($"{WS_LOG}$"))
            {
                // The text after the first $ goes to the host log, e.g. LOG$saved gives saved.
                string[] data = responseText.Split('$');
                if (data.Length > 0)
                {
                    _adobePSAppHandler.Log(data[1]);
                }
            }

            /*Find Pristine Resource Path*/
            if (responseText.ToUpper().Contains(WS_FINDPATH_MESSAGE))
            {
                // FINDIDPATH$F12 searches the pristine root for a folder whose name starts with
                // F12 and replies with the status number and the path.
                string[] data = responseText.Split('$');
                if (data.Length > 1)
                {
                     PristinePathStatus status = PristinePathStatus.NotFound;
                     string path = ResolvePristinePath(data[1],out status);
                     // The status is sent as the enum's integer value.
                     string resultPath = _findIDPathJsonFormat.Replace("%status%", ((int)status).ToString()).Replace("%path%", path); 
                     Send(resultPath);
                }
            }

            /*SHA Backup resources files*/
            if (responseText.ToUpper().Contains(WS_SHA_BACKUP_MESSAGE))
            {
                // Splits on :: and drops empty pieces, so SHABAK::id::P::W::B gives [SHABAK, id,
                // P, W, B]; the fifth field, the base path, is optional.
                string[] data = responseText.Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries);
                string resultID = data[1];
                string pristinePath = data[2];
                string workingPath = data[3];
                string basePath = string.Empty;
                if (data.Length > 4)
                {
                    basePath = data[4];
                }
                // Doubled slashes are collapsed only in the SHA variant, before the files are read
                // and hashed.
                pristinePath = pristinePath.Replace("//", "/");
                workingPath = workingPath.Replace("//", "/");
                BackupDataFile(resultID, pristinePath, workingPath, true, basePath);
            }
            /*Backup resources files*/
            else if (responseText.ToUpper().Contains(WS_BACKUP_MESSAGE))
            {
                // Plain backup zips the working file without comparing it to the pristine copy.
                string[] data = responseText.Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries);
                string resultID = data[1];
                string pristinePath = data[2];
                string workingPath = data[3];
                string basePath = string.Empty;
                if (data.Length > 4)
                {
                    basePath = data[4];
                }

                BackupDataFile(resultID, pristinePath, workingPath, false, basePath);
            }

            /*Restore backup resources files*/
            if (responseText.ToUpper().Contains(WS_RESTORE_MESSAGE))
            {
                // REST::id::W restores the backup for id into the working folder W.
                string[] data = responseText.Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries);
                string resultID = data[1];
                string workingPath = data[2];
                RestoreDataFiles(resultID, workingPath);
            }
        }

        /// <summary>
        /// Return backup expiration days
        /// </summary>
        /// <returns></returns>
        private int GetExpireDays()
        {
            string adobeProperty = string.Empty;
            // A missing property leaves null, which fails TryParse the same way non-numeric text
            // does.
            _adobePSAppHandler.Properties.TryGetValue("IAABackupPurgeDays", out adobeProperty);
            int days = 0;
            // TryParse sets days to 0 when it fails, so bad or missing values fall back to
            // BACKUP_EXPIRE_DAYS; a valid 0 is kept, and then any parsed manifest counts as
            // expired.
            if (!int.TryParse(adobeProperty, out days))
            {
                if (days == 0)
                {
                    days = BACKUP_EXPIRE_DAYS;
                }
            }
            return days;
        }

        /// <summary>
        /// Check if backup resource files expired
        /// </summary>
        /// <param name="resultID"></param>
        /// <returns></returns>
        private bool IsBackupExpired(string resultID)
        {
            // Without a manifest zip the backup counts as not expired.
            bool expired = false;
            String zipFilePath = GetBackupRootPath(resultID);
            zipFilePath = Path.Combine(zipFilePath, BACKUP_MANIFEST_ZIP);
            string password = GetzipFilePassword(resultID);
            string timestampFile = Path.GetTempFileName();
            byte[] buffer = new byte[4096];

            if (System.IO.File.Exists(zipFilePath))
            {
                ZipFile file = null;
                using (FileStream fs = File.OpenRead(zipFilePath))
                {
                    file = new ZipFile(fs);
                    file.Password = password;
                    // Every file entry is read as a date; any entry at least the expiry days old
                    // marks the backup expired, and text that does not parse is ignored.
                    foreach (ZipEntry zipEntry in file)
                    {
                        if (!zipEntry.IsFile)
                        {
                            continue;
                        }

                        Stream zipStream = file.GetInputStream(zipEntry);

                        using (Stream fsOutput = File.Create(timestampFile))
                        {
                            StreamUtils.Copy(zipStream, fsOutput, buffer);
                        }
                        DateTime lastDate;
                        if (DateTime.TryParse(File.ReadAllText(timestampFile), out lastDate))
                        {
                            // Counts whole days from the stored UTC stamp to now, e.g. a stamp 8
                            // days minus one hour old gives 7, which is below the default 8.
                            int totalDays = DateTime.UtcNow.Subtract(lastDate).Days;
                            if (totalDays >= GetExpireDays())
                            {
                                expired = true;
                            }
                        }
                    }
                    return expired;
                }
            }
            return expired;
        }

        /// <summary>
        /// Creating zip file with current datetime for future backup expiration validation
        /// </summary>
        /// <param name="resultID"></param>
        private void GenerateBackupZipFile(string resultID)
        {
            // The manifest is rewritten on every backup, so expiry counts from the most recent
            // backup for this result ID.
            string password = GetzipFilePassword(resultID);
            string timestampFile = Path.GetTempFileName();
            String baseOutput = GetBackupRootPath(resultID);
            if (!Directory.Exists(baseOutput))
            {
                Directory.CreateDirectory(baseOutput);
            }

            DateTime uploadingDate = DateTime.UtcNow;
            // UTC at minute precision, in a form DateTime.TryParse reads back in IsBackupExpired.
            File.WriteAllText(timestampFile, uploadingDate.AddDays(0).ToString("yyyy-MM-dd HH:mm"));
            CreateZipFile(Path.Combine(baseOutput, BACKUP_MANIFEST_ZIP), password, timestampFile, string.Empty);
            if (File.Exists(timestampFile))
            {
                File.Delete(timestampFile);
            }
        }

        /// <summary>
        /// Zip File Password
        /// </summary>
        /// <param name="resultID"></param>
        /// <returns></returns>
        private static string GetzipFilePassword(string resultID)
        {
            // Backup and restore both build the password from the result ID, so a restore opens
            // the zips written for that same ID.
            return SCUtility.SCUtility.GenerateSCCode(resultID, SALT);
        }

        /// <summary>
        /// Creating zip file with password
        /// </summary>
        /// <param name="zipFilePath"></param>
        /// <param name="password"></param>
        /// <param name="fileName"></param>
        /// <param name="basePath"></param>
        private void CreateZipFile(string zipFilePath, string password, string fileName, string basePath)
        {
            var zipStream = new ZipOutputStream(File.Create(zipFilePath));
            // Level 0 stores data uncompressed; the password is still applied.
            zipStream.SetLevel(0);
            zipStream.Password = password;
            CompressFile(fileName, zipStream, basePath);
            // Makes Close also close the file stream created above.
            zipStream.IsStreamOwner = true;
            zipStream.Close();
        }

        /// <summary>
        /// Compress files
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="zipStream"></param>
        /// <param name="basePath"></param>
        void CompressFile(string filePath, ZipOutputStream zipStream, string basePath)
        {
            // Adds one file as one entry. The entry name is the path left after basePath is
            // removed, or just the file name when basePath is empty, e.g. D:/job/res/a.png with
            // base D:/job/ gives res/a.png.
            FileInfo fileInfo = new FileInfo(filePath);

            string entryName = filePath;

            if (!string.IsNullOrEmpty(basePath))
            {
                entryName = filePath.Replace(basePath, string.Empty);
            }
            else
            {
                entryName = ZipEntry.CleanName(Path.GetFileName(filePath));
            }

            var newEntry = new ZipEntry(ZipEntry.CleanName(entryName));
            // The entry keeps the file's last write time and length.
            newEntry.DateTime = fileInfo.LastWriteTime;
            newEntry.Size = fileInfo.Length;
            zipStream.PutNextEntry(newEntry);
            byte[] buffer = new byte[4096];

            using (FileStream streamReader = File.OpenRead(filePath))
            {
                StreamUtils.Copy(streamReader, zipStream, buffer);
            }
            zipStream.CloseEntry();
        }

        /// <summary>
        /// Extract Zip Folder
        /// </summary>
        /// <param name="zipFileName"></param>
        /// <param name="password"></param>
        /// <param name="outFolder"></param>
        /// <returns></returns>
        private string ExtractZipFile(string zipFileName, string password, string outFolder)
        {
            // Returns the name of the last extracted file entry with forward slashes, or an empty
            // string when the zip has no file entries.
            String value = string.Empty;
            ZipFile zipFile = null;
            try
            {
                zipFile = new ZipFile(File.OpenRead(zipFileName));
                if (!string.IsNullOrEmpty(password))
                {
                    zipFile.Password = password;
                }
                foreach (ZipEntry zipEntry in zipFile)
                {
                    if (!zipEntry.IsFile)
                    {
                        continue;
                    }
                    String entryFileName = zipEntry.Name;

                    byte[] buffer = new byte[4096];

                    String fullZipToPath = Path.Combine(outFolder, entryFileName);
                    // Entries whose names resolve outside outFolder are skipped rather than
                    // written.
                    if (!IsWithinFolder(outFolder, fullZipToPath))
                    {
                        continue;
                    }
                    string directoryName = Path.GetDirectoryName(fullZipToPath);
                    // Subfolders named in the entry are created, so relative paths stored at
                    // backup time are rebuilt under the working folder.
                    if (directoryName.Length > 0)
                        Directory.CreateDirectory(directoryName);

                    value = entryFileName.Replace("\\", "/");
                    Stream zipStream = zipFile.GetInputStream(zipEntry);

                    using (FileStream streamWriter = File.Create(fullZipToPath))
                    {
                        StreamUtils.Copy(zipStream, streamWriter, buffer);
                    }
                }

                return value;
            }
            finally
            {
                if (zipFile != null)
                {
                    zipFile.IsStreamOwner = true; // Makes close also shut the underlying stream
                    zipFile.Close(); // Ensure we release resources
                }
            }
        }

        /// <summary>
        /// Extract backup resouces files
        /// </summary>
        /// <param name="resultID"></param>
        /// <param name="workingPath"></param>
        private void RestoreDataFiles(string resultID, string workingPath)
        {
            // Every failure, including an invalid result ID, is only logged, and the manifest file
            // is then not written.
            try
            {
                string result = string.Empty;
                String zipRootPath = GetBackupRootPath(resultID);

                // Two expiry checks run in turn: the manifest timestamp first, then the folder's
                // local last-write date cut to midnight. Either one deletes the whole backup
                // folder and reports ;$EE.
                if (!IsBackupExpired(resultID))
                {
                    if (Directory.Exists(zipRootPath))
                    {
                         DateTime date = Directory.GetLastWriteTime(zipRootPath);
                        date = date.Date;
                        if (DateTime.Now.Subtract(date).Days >= GetExpireDays())
                        {
                            Directory.Delete(zipRootPath, true);
                            result = ";$EE";
                        }
                        else
                        {
                            // Extracts every zip under the folder and joins the returned paths
                            // with ::, e.g. res/a.png::b.png.
                            string[] files = Directory.GetFiles(zipRootPath, "*.zip", SearchOption.AllDirectories);
                            foreach (string zipFile in files)
                            {
                                string path = ExtractZipFile(zipFile, GetzipFilePassword(resultID), workingPath);
                                if (!string.IsNullOrEmpty(result))
                                {
                                    result = $"{result}::";
                                }
                                result = $"{result}{path}";
                            }
                        }
                    }
                    else
                    {
                        // ;$NE reports that no backup folder exists for this ID.
                        result = ";$NE";
                    }
                }
                else
                {
                    // Reached only when the manifest zip exists, so the folder is present.
                    Directory.Delete(zipRootPath, true);
                    result = ";$EE";
                }

                // Written into the working folder so the client can read the outcome.
                File.WriteAllText(Path.Combine(workingPath, BACKUP_MANIFEST_FILE), result);
            }
            catch (Exception exc)
            {
                Log(string.Format("Error in RestoreDataFiles: {0} {1} {2}", exc.Message, Environment.NewLine, exc.StackTrace));
            }
        }

        /// <summary>
        /// Return backup root path
        /// </summary>
        /// <param name="resultID"></param>
        /// <returns></returns>
        private string GetBackupRootPath(string resultID)
        {
            // Backups live under %PUBLIC%\BRIDATOR\.backup\<resultID>.
            String rootPath = Environment.ExpandEnvironmentVariables("%public%");
            rootPath = Path.Combine(rootPath, "BRIDATOR");
            rootPath = Path.Combine(rootPath, ".backup");
            string backupFolder = rootPath;
            rootPath = Path.Combine(rootPath, resultID);
            // Rejects IDs that resolve outside the backup folder, such as ..\x. An empty ID is
            // rejected too, because the combined path then equals the folder itself without a
            // trailing separator.
            if (!IsWithinFolder(backupFolder, rootPath))
            {
                throw new ArgumentException("Invalid result ID", nameof(resultID));
            }
            return rootPath;
        }

        private static bool IsWithinFolder(string folder, string path)
        {
            // The trailing separator makes C:\a accept C:\a\x but not C:\ab. Both sides are full
            // paths, so .. segments are resolved before a case-insensitive prefix test; an empty
            // folder means the current directory.
            string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Backup resouces files
        /// </summary>
        /// <param name="resultID"></param>
        /// <param name="pristinePath"></param>
        /// <param name="workingPath"></param>
        /// <param name="optimize"></param>
        /// <param name="basePath"></param>
        private void BackupDataFile(string resultID, string pristinePath, string workingPath, bool optimize, string basePath)
        {
            Log(string.Format("BackupDataFile(resultID = {0}, pristinePath = {1}, workingPath = {2}, optimize = {3}, basePath = {4})", resultID, pristinePath, workingPath, optimize, basePath));

            // Throws for an invalid ID before anything is written.
            string rootPath = GetBackupRootPath(resultID);
            if (!Directory.Exists(rootPath))
            {
                Directory.CreateDirectory(rootPath);
            }

            if (optimize)
            {
                // With optimize, a zip is made only when both files exist and their SHA-1 hashes
                // differ; identical or missing files produce neither a zip nor a manifest update.
                if (File.Exists(pristinePath) && File.Exists(workingPath))
                {
                    string pristineSha = GetSHA1HashData(File.ReadAllBytes(pristinePath));
                    string workingSha = GetSHA1HashData(File.ReadAllBytes(workingPath));

                    Log("Backup pristine file hash: " + pristineSha);
                    Log("Backup working file hash: " + workingSha);

                    if (pristineSha != workingSha)
                    {
                        // The zip name is the path below basePath with / turned into -, e.g.
                        // D:/job/res/a.png with base D:/job/ gives res-a.png.zip, so same-named
                        // files in different subfolders get distinct zips.
                        string tmpName = (string.IsNullOrEmpty(basePath) ? Path.GetFileName(workingPath) : workingPath.Replace(basePath, string.Empty)).Replace("/", "-");
                        string zipPath = Path.Combine(rootPath, tmpName + ".zip");
                        if (!IsWithinFolder(rootPath, zipPath))
                        {
                            throw new ArgumentException("Invalid working path", nameof(workingPath));
                        }

                        CreateZipFile(zipPath, GetzipFilePassword(resultID), workingPath, basePath);
                        GenerateBackupZipFile(resultID);
                        Log("SHA Backup completed");
                    }
                }
            }
            else
            {
                // The zip is named by the file name alone, whatever basePath is.
                String fileName = Path.GetFileName(workingPath);

                CreateZipFile(Path.Combine(rootPath, fileName + ".zip"), GetzipFilePassword(resultID), workingPath, basePath);
                GenerateBackupZipFile(resultID);
                Log("Backup completed");
            }
        }

        /// <summary>
        /// Return file's hash
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string GetSHA1HashData(byte[] data)
        {
            // Returns 40 lowercase hex characters, two for each hash byte.
            HashAlgorithm algorithm = SHA1.Create("SHA1");
            byte[] result = algorithm.ComputeHash(data);

            StringBuilder sBuilder = new StringBuilder();
            for (int i = 0; i < result.Length; i++)
            {
                sBuilder.Append(result[i].ToString("x2"));
            }
            return sBuilder.ToString();
        }

        /// <summary>
        /// Return Pristine resources path
        /// </summary>
        /// <param name="formID"></param>
        /// <returns></returns>
        private string ResolvePristinePath(string formID, out PristinePathStatus status)
        {
            string result = string.Empty;

            string pristinePath = GetPristinePath(_parameter);
            // formID followed by * matches any folder whose name starts with formID, searched
            // through all subfolders.
            string pristineTag = formID + "*";

            status = PristinePathStatus.NotFound;

            // An empty pristine root, or one that does not exist, leaves the status NotFound with
            // an empty path.
            if (!string.IsNullOrEmpty(pristinePath))
            {
                if (Directory.Exists(pristinePath))
                {
                    DirectoryInfo directoryInfo = new DirectoryInfo(pristinePath);
                    DirectoryInfo[] directories = directoryInfo.GetDirectories(pristineTag, SearchOption.AllDirectories);
                    // Exactly one match is needed; none gives NotFound and several give Duplicate,
                    // both with an empty path.
                    if (directories.Length == 0)
                    {
                        status = PristinePathStatus.NotFound;
                    }
                    else if (directories.Length > 1)
                    {
                        status = PristinePathStatus.Duplicate;
                    }
                    else
                    {
                        // Removes every occurrence of formID from the full path and switches to
                        // forward slashes, e.g. D:\P\A\F12_v2 with F12 gives D:/P/A/_v2.
                        result = directories[0].FullName.Replace(formID, string.Empty).Replace(@"\", "/");
                        status = PristinePathStatus.Found;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Send message
        /// </summary>
        /// <param name="message"></param>
        public void Send(string message)
        {
            // Messages sent before any client has opened are dropped.
            if (_socket != null)
            {
                _socket.Send(message);
            }
        }

        private void Log(string msg)
        {
            try
            {
                // Skips writing when the folder is absent and swallows write errors, so logging
                // never interrupts command handling.
                if (Directory.Exists(_logpath))
                {
                    File.AppendAllText(_logpath + "log.log", DateTime.UtcNow.ToString("MM/dd/yyyy hh:mm:ss.ff") + "\t" + msg + Environment.NewLine);
                }
            }
            catch
            {
                // ignored
            }
        }
    }
}
