/*
 * Loads a candidate's exam, either resumed from an encrypted save file or built new from the
 * encrypted assessment manifest, and records the candidate's progress. The constructor runs
 * InitializeExam, counts the start and saves before checking the tutorial folder, so the start is
 * stored even if that check throws. Every change goes through Save, which takes a numbered JSON
 * copy under SaveLock and hands it to a background thread that writes it under WriteLock.
 * GetResults turns the exam into result data, and DeleteExam takes WriteLock so it cannot run
 * during a write.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Obvorix.Driver.Common;
using Obvorix.Driver.Data;
using Obvorix.Driver.Data.Api;
using log4net;
using Newtonsoft.Json;

namespace Obvorix.Driver.BusinessLogic
{
	public class ExamManager
	{
		private static readonly ILog Log = LogManager.GetLogger(typeof (ExamManager));

		private static readonly object SaveLock = new Object();

		private static readonly object WriteLock = new Object();

		/// <summary>
		/// Static counters shared by every instance: _saveNumber numbers each copy when it is
		/// taken, and _writtenNumber holds the newest number already written, so a late thread with
		/// an older copy cannot overwrite a newer file.
		/// </summary>
		private static long _saveNumber, _writtenNumber;

		public Exam Exam { get; private set; }

		/// <summary>
		/// Exam.CurrentItem is an index into Exam.Items, so it must stay within the array's bounds.
		/// </summary>
		public Item CurrentItem { get { return Exam.Items[Exam.CurrentItem]; } }

		/// <summary>
		/// Going back is blocked while commenting and on the first item, where the index is 0.
		/// </summary>
		public bool PreviousNavigationAvailable { get { return !Exam.IsCommenting && Exam.CurrentItem > 0; } }

		public ExamManager()
		{
			InitializeExam();
			LogSkillGroupMaxScores();
			Exam.NumStarts++;
			Save();
			if ( !ExamProcessor.StartExamData.IsSurvey || !string.IsNullOrEmpty( Exam.TutorialDirectory ) ) TutorialExistsOrQuit();
		}

		private void InitializeExam()
		{
			// A saved file is resumed only for non-automated runs; automated runs always start
			// over from the manifest.
			if ( File.Exists( Directories.CandidateExamFileName ) && !ExamProcessor.StartExamData.IsAutomated ) Restart();
			else SetUpNewExam();

			if ( ExamProcessor.StartExamData.ItemCommentingEnabled ) Exam.IsCommentingEnabled = true;
			// Indexes are set again after loading or filtering, so they always match array
			// positions.
			var index = 0;
			foreach ( var item in Exam.Items )
				item.Index = index++;
		}

		private void SetUpNewExam()
		{
			var startTime = DateTime.Now;

			Log.Info( "Exam Manager loading the Exam Manifest..." );
			var assessmentContents = File.ReadAllText( Directories.ExamPathAssessmentFile ).DecryptFile( ExamProcessor.StartExamData.IV );
			// The order is random unless QA mode asks for sequential items; a QA seed is used only
			// when it is above 1, otherwise a fresh random seed is drawn.
			var qaDriverMode = !ExamProcessor.StartExamData.QAMode || !ExamProcessor.StartExamData.QAIsSequential;
			var qaDriverSeed = ExamProcessor.StartExamData.QAMode && ExamProcessor.StartExamData.QARandomizationSeed > 1
				? ExamProcessor.StartExamData.QARandomizationSeed
				: new Random().Next();
			Log.Info( $"Exam set to random: {qaDriverMode}{(qaDriverMode ? ", seed: " + qaDriverSeed : "")}" );
			Exam = assessmentContents.ParseAssessment( ExamProcessor.StartExamData.ExamFormName, qaDriverMode, qaDriverSeed );
			Log.Info( $"Seed: {Exam.RandomizationSeed}" );

			if ( ExamProcessor.StartExamData.SpecificItems != null )
			{
				Exam.Items = Exam.Items.Where( item => ExamProcessor.StartExamData.SpecificItems.Contains( item.Uri ) ).ToArray();
				Exam.QuestionCount = Exam.Items.Length;
				// A filter that matches no item Uri is an error, not an empty exam.
				if ( Exam.QuestionCount < 1 ) throw new Exception( "Failed to load any items!" );

				if ( ExamProcessor.StartExamData.ItemStateInput != null )
				{
					// An item with no entry in ItemStateInput gets an empty RestoreState;
					// otherwise its input is inserted after passing through
					// ReplaceString.StringLiteral.
					foreach ( var item in Exam.Items )
						item.State = ExamProcessor.StartExamData.ItemStateInput.FirstOrDefault( si => si.Key == item.Identity ).Value == null
							? "{\"ItemID\": 0,\"ResponseData\": [{\"PointID\": 0,\"RawScore\": 0.0,\"Weight\": 0.0,\"SkillGroupID\": 0,\"IsScored\": false, \"ResponseData\": \"\"}], \"RestoreState\": \"\"\t}"
							: "{\"ItemID\": 0,\"ResponseData\": [{\"PointID\": 0,\"RawScore\": 0.0,\"Weight\": 0.0,\"SkillGroupID\": 0,\"IsScored\": false, \"ResponseData\": \"\"}], \"RestoreState\": \"" + ReplaceString.StringLiteral( ExamProcessor.StartExamData.ItemStateInput.FirstOrDefault( si => si.Key == item.Identity ).Value ) + "\"\t}";
				}
			}
			Log.Info( "Reading in Assessment.xml completed : " + ( DateTime.Now - startTime ).TotalSeconds + " seconds" );
			// For ADA exams the time is scaled and truncated, e.g. 3600 seconds times 1.5 gives
			// 5400; Duration and TimeRemaining start equal.
			Exam.Duration = Exam.TimeRemaining = ExamProcessor.StartExamData.IsADAExam ? (int)( Exam.Duration * ExamProcessor.StartExamData.ADAMultiplier ) : Exam.Duration;
			Exam.StartTime = DateTime.Now;
		}

		private void LogSkillGroupMaxScores()
		{
			if ( ExamProcessor.StartExamData.QAMode )
			{
				// Skill groups are listed 1-based, each with the sum of MaxScore over its items.
				var scoring =
					Exam.SkillGroups.Select( sk => ( sk.Id + 1 ) + ". " + sk.Name + ": " + Exam.Items.Where( it => it.SkillGroupId == sk.Id ).Sum( it => it.MaxScore ) )
						.ToList();
				Log.Info( string.Join( "\r\n", scoring ) );
			}
		}

		private void TutorialExistsOrQuit()
		{
			// Only the folder named by the part of TutorialDirectory before the first '/' is
			// checked, and never when specific items were requested.
			if ( !Directory.Exists( Path.Combine( Directories.ExamContentPath, "Tutorials", Exam.TutorialDirectory.Split( '/' )[0] ) ) && ExamProcessor.StartExamData.SpecificItems == null )
			{
				MessageBox.Show( "The Tutorial for your selected exam is missing.\r\n\r\nPlease try downloading this exam again.", "Tutorial Missing", MessageBoxButtons.OK );
				throw new FileNotFoundException( "The tutorial Directory for the test you are taking could not be found." );
			}
		}

		public void SaveTimeRemaining( int timeRemaining )
		{
			// While commenting the clock is frozen, so the time is neither stored nor saved.
			if (Exam.IsCommenting)
			{
				return;
			}
			Exam.TimeRemaining = timeRemaining;
			Save();
		}

		public void Save( string state, int timeRemaining )
		{
			Log.Debug( $"Saving item {CurrentItem.Identity} with time remaining {timeRemaining} {( ExamProcessor.StartExamData.QADriverMode ? "and state " + state : "" )}" );
			dynamic obj = JsonConvert.DeserializeObject( state );
			if ( !Exam.IsCommenting )
			{
				// Time for this visit is the drop since the last save, e.g. 1200 then 1150 gives
				// 50.
				var timeSpent = Exam.TimeRemaining - timeRemaining;
				Exam.TimeRemaining = timeRemaining;
				CurrentItem.Attempts++;
				CurrentItem.TimeSpent += timeSpent;
				CurrentItem.TimePerVisit.Add( timeSpent );
				CurrentItem.State = state;
				if ( CurrentItem.MarkedForReview ) CurrentItem.IsEverMarkedForReview = true;

				// Status and Score are overwritten for each response, so the last response wins; a
				// RawScore of 75 gives 0.75, and one that fails to parse gives 0.
				foreach ( dynamic response in obj.ResponseData )
				{
					CurrentItem.Status = response?.LessonStatus?.ToString();
					if ( response != null && response.RawScore != null )
					{
						double score;
						double.TryParse( response.RawScore.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out score );
						CurrentItem.Score = score / 100.0;
					}
				}
				if ( obj.RestoreState != null ) CurrentItem.UserResponse = obj.RestoreState.ToString();
			}
			// Comments and rating are stored even while commenting; a missing or unparsable rating
			// becomes 0.
			CurrentItem.Comments = obj.userComments != null ? obj.userComments.ToString() : null;
			var rating = 0;
			int.TryParse( obj.userRating == null ? "0" : obj.userRating.ToString(), out rating );
			CurrentItem.Rating = rating;
			Save();
		}

		public void Save()
		{
			// The exam is serialized on the caller's thread, which is the one that changes it, and
			// written on its own thread; a copy older than one already written is dropped.
			string json;
			long number;
			lock ( SaveLock )
			{
				// Serializing and numbering under one lock makes the numbers follow the order of
				// the copies.
				json = JsonConvert.SerializeObject( Exam, Formatting.Indented );
				number = ++_saveNumber;
			}
			// Each save starts its own thread, so threads can reach WriteLock in any order.
			new Thread( () => Save( json, number ) ).Start();
		}

		private static void Save( string json, long number )
		{
			lock ( WriteLock )
			{
				// Numbers are unique, so an older copy is smaller and is skipped.
				if ( number < _writtenNumber ) return;
				_writtenNumber = number;
				var startTime = DateTime.Now;
				Log.Debug( "Beginning to save Exam state" );
				// In QA mode the file is written as plain JSON.
				if ( !ExamProcessor.StartExamData.QAMode ) json = json.EncryptFile( ExamProcessor.StartExamData.IV );
				File.WriteAllText( Directories.CandidateExamFileName, json );
				Log.Debug( "Save Exam state complete : " + ( DateTime.Now - startTime ).TotalSeconds + " seconds" );
			}
		}

		private void Restart()
		{
			var startTime = DateTime.Now;
			Log.Info( "Reading in from saved exam state" );
			// The file is read as UTF-8 bytes and then decrypted with the same IV used when
			// saving.
			var fileContents = Encoding.UTF8.GetString( File.ReadAllBytes( Directories.CandidateExamFileName ) );
			fileContents = fileContents.DecryptFile( ExamProcessor.StartExamData.IV );
			Exam = JsonConvert.DeserializeObject<Exam>( fileContents );
			Log.Info( "Exam restart complete : " + ( DateTime.Now - startTime ).TotalSeconds + " seconds" );
		}

		public ExamResultData GetResults()
		{
			Log.Info( "Creating exam result set" );

			var resultData = new ExamResultData
			{
				TimeInvolved = Exam.Duration - Exam.TimeRemaining,
				ExamFormName = Exam.FormName,
				IsADA = ExamProcessor.StartExamData.IsADAExam,
				TutorialTime = (int)( ( Exam.TutorialEndTime ?? DateTime.Now ) - Exam.TutorialStartTime ).TotalSeconds,
				NumTestStarts = ExamProcessor.StartExamData.TimesStarted,
				ExamDateTime = Exam.StartTime,
				AnswerFile = "",
				CandidateExamID = ExamProcessor.StartExamData.CandidateExamID
			};

			double numericValueOfVersion;
			// An empty version counts as 0, and a decimal version is truncated, e.g. "2.7" gives
			// 2.
			double.TryParse( string.IsNullOrEmpty( Exam.Version ) ? "0.0" : Exam.Version, out numericValueOfVersion );
			resultData.ExamVersionID = (int)numericValueOfVersion;

			// Each item gives a single scored point, with a 1-based skill group and its MaxScore
			// as weight.
			resultData.Items = Exam.Items.Select( item => new ResultItem
			{
				Comments = item.Comments,
				ItemID = item.Identity,
				ItemState = item.State,
				TimeInvolved = item.TimeSpent,
				MarkedForReview = item.IsEverMarkedForReview,
				Rating = item.Rating,
				TotalTime = item.TimeSpent,
				ItemUri = item.Uri,
				ScoringPoints = new List<ScoringPoint>
				{
					new ScoringPoint
					{
						RawScore = item.Score,
						SkillGroupNum = item.SkillGroupId + 1, Weight = item.MaxScore,
						IsScored = true,
						CandidateResponse = item.UserResponse
					}
				}
			} ).ToList();

			Log.Info( "Completed exam result set" );
			return resultData;
		}

		public static void DeleteExam( int candidateExamId )
		{
			// Holding WriteLock keeps a pending save from writing into the folder while it is
			// removed.
			lock ( WriteLock )
			{
				var folderPath = Path.Combine( Utilities.RootDir, "App_Data", candidateExamId.ToString() );
				if ( ExamProcessor.StartExamData.CandidateExamID == candidateExamId ) Logger.DeleteCurrentLog();
				try
				{
					if ( Directory.Exists( folderPath ) ) Directory.Delete( folderPath, true );
				}
				catch ( Exception) //could be locked...
				{
					// One retry after 100 ms; if it fails again the exception reaches the caller.
					Thread.Sleep( 100 );
					if ( Directory.Exists( folderPath ) ) Directory.Delete( folderPath, true );
				}
			}
		}
	}
}
