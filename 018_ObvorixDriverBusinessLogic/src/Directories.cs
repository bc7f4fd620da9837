using Obvorix.Driver.Common;
using System.IO;

namespace Obvorix.Driver.BusinessLogic
{
	/// <summary>
	/// Provides paths to externally provided files such as ExamContent and assessment files.
	/// Has properties for paths within the drive directory structure.
	/// </summary>
	public static class Directories
	{
		public static string CandidateExamFileName
		{
			get
			{
				// ExamData.js takes precedence over the per-candidate file, so the
				// CandidateExamID-named file is only returned when ExamData.js is absent.
				var file = Path.Combine(ClientExamDir, "ExamData.js");
				return File.Exists(file)
					? file : Path.Combine(ClientExamDir, ExamProcessor.StartExamData.CandidateExamID + ".js");
			}
		}

		/// <summary>
		/// The absolute path to the directory containing all client-readable exam data.
		/// </summary>
		public static string ClientExamDir
		{
			get
			{
				// Every read creates the folder if missing, so callers of this property and
				// CandidateExamFileName can write into it without their own existence check.
				var dir = Path.Combine(Utilities.RootDir, "App_Data", ExamProcessor.StartExamData.CandidateExamID.ToString());
				if (!Directory.Exists(dir)) { Directory.CreateDirectory(dir); }
				return dir;
			}
		}

		/// <summary>
		/// The path to ExamContent.
		/// The directory is looked for in, in order:
		/// 1: An absolute path provided in the Exam JSON Object ( StartExam/resume?exam).  That directory is the expected name.
		/// 2: An ExamContent directory, retrieved by 2 directories "upstream" of the drive's directory.
		/// </summary>
		public static string ExamContentPath
		{
			get
			{
				// The null-conditional lets this resolve before exam start data is set, falling
				// back to two levels above RootDir.
				if (!string.IsNullOrEmpty(ExamProcessor.StartExamData?.ExamContentPath))
					return ExamProcessor.StartExamData.ExamContentPath;
				return Path.Combine(Utilities.RootDir.UpDirectory(2), "ExamContent");
			}
		}

		public static string ExamPathAssessmentFile
		{
			get
			{
				var standard = Path.Combine(ExamContentPath, ExamProcessor.StartExamData.ExamID, "Assessment.xml");
				// Assessment.xml always wins when present; the launcher file is only tried for
				// launcher-started exams, and neither branch checks that the alternate exists.
				return File.Exists(standard) || !ExamProcessor.StartExamData.IsLauncherStart
					? standard
					: Path.Combine(ExamContentPath, ExamProcessor.StartExamData.ExamID, "Assessment.Launcher.xml");
			}
		}
	}
}
