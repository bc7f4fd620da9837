/*
 * Keeps a per-exam state record as hidden JSON in a Data folder found above the given executable
 * path. Init creates the record on the first call for an exam ID, stamping the start time, and on
 * later calls reads it back, so the start date survives restarts. ShouldUpload compares that date
 * with now, and DeleteStateFile removes the file recorded in StoreDirectory.
 */
using System;
using System.IO;
using Obvorix.Data;
using log4net;
using Newtonsoft.Json;
using Ionic.Zip;

namespace Common
{
    /// <summary>
    /// Sealed class to keep track of exam status in data folder
    /// </summary>
    public sealed class FileTrack
    {
        public string CandidateID { get; set; }
        public string CandidateExamID { get; set; }
        public DateTime ExamStartDate { get; set; }
        public string PathToWTD { get; set; }
        public string StoreDirectory { get; set; }
        public ExamStartData ExamStartData { get; set; }

        private FileTrack()
        {

        }

        /// <summary>
        /// One shared object is filled and returned when no file exists; a record loaded from disk
        /// is a new object and does not replace it.
        /// </summary>
        private static FileTrack Instance { get; } = new FileTrack();

        public static FileTrack Init(ExamStartData startData, string pathToWTDEXE, string candidateID, string candidateExamID, ILog log)
        {
            string dirPath = pathToWTDEXE;
            // Climbs parent folders until the parent path ends with the literal; e.g.
            // R\App\bin\tool.exe, with R ending in it, stops at R\App and yields R\Data.
            while (!Path.GetDirectoryName(dirPath).EndsWith("Compass"))
            {
                dirPath = Path.GetDirectoryName(dirPath);
            }
                dirPath = Path.Combine(Path.GetDirectoryName(dirPath), "Data");

            string fileURI = Path.Combine(dirPath, candidateExamID + ".track");

            FileTrack instance = FileTrack.Instance;
            if (File.Exists(fileURI) == false)
            {
                instance.CandidateExamID = candidateExamID;
                instance.CandidateID = candidateID;
                instance.PathToWTD = pathToWTDEXE;
                instance.ExamStartDate = DateTime.Now;
                instance.ExamStartData = startData;
                instance.StoreDirectory = Path.Combine(dirPath, instance.CandidateExamID + ".track");

                try
                {
                    using(FileStream fs = File.Create(fileURI))
                    {
                        fs.Close();
                    }

                    string savingString = JsonConvert.SerializeObject(instance);
                    File.WriteAllText(fileURI, savingString);
                    // The hidden bit is OR-ed onto the current attributes, keeping the rest.
                    File.SetAttributes(fileURI, File.GetAttributes(fileURI) | FileAttributes.Hidden);

                }
                catch(Exception e)
                {
                    // On failure the filled object is still returned, so the caller goes on
                    // without a saved record.
                    log.Error("Error Creating State File", e);
                }

                return instance;
            }



            try
            {
                string savingString = File.ReadAllText(fileURI);
                // If reading or parsing fails, the shared object is returned unchanged.
                instance = JsonConvert.DeserializeObject<FileTrack>(savingString);
            }
            catch (Exception e)
            {
                log.Error("Error Deserializing State File", e);
            }
           
            return instance;
        }

        public void DeleteStateFile(ILog log)
        {
            string stateFilePath = Path.Combine(this.PathToWTD, "working", this.CandidateExamID + ".track");
            if (File.Exists(this.StoreDirectory))
            {
                try
                {
                    File.Delete(this.StoreDirectory);
                }
                catch(Exception e)
                {
                    log.Error("Error Deleting StateFile", e);
                }
                
            }
        }

        public bool ShouldUpload()
        {
            TimeSpan compareTime = new TimeSpan(7, 0, 0, 0);

            // True once seven full days have passed since ExamStartDate; e.g. a record started
            // eight days ago returns true, one started six days ago false.
            if (DateTime.Now - ExamStartDate >= compareTime)
                return true;

            else
                return false;
        }
    }
}
