using Obvorix.Common;
using Obvorix.Data;
using static Obvorix.Drivers.JUDFileInformation.GestaltJUDDescription;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Obvorix.Data.ExamResults;
using ExamResults = Obvorix.Data.ExamResults;

namespace Obvorix.Drivers
{
	/// <summary>
	/// Stateless apart from the singleton instance; every parse opens and reads bridator own file.
	/// </summary>
	public sealed class DriverScoringManager
	{
		private static readonly DriverScoringManager _Instance = new DriverScoringManager();

		private DriverScoringManager()
		{
		}

		/// <summary>
		/// Creates a counter-factual (test) ExamResult
		/// </summary>
		/// <returns>An ExamResult with data that will always import and a false score of 1/1</returns>
		public static OperationResult CreateSampleExamResult(int SetScore = 1)
		{
			OperationResult Result = new OperationResult();

			ExamResult NewResult = new ExamResult { Language = "ENU", Comment = "SAMPLESAMPLESAMPLE", ExamTime = DateTime.UtcNow, MaxScore = 1000 };

			NewResult.ResultItems = new List<ExamResultItem> { new ExamResultItem { Description = "Sample Item 1-1", Name = "SampleItem1-1", Score = SetScore, SkillGroupNumber = 1, ElapsedTime = new TimeSpan(0, 0, 0, 30, 0), Objective = "Sample Objective 1", MaxScore = SetScore, Weight = SetScore } };
			NewResult.Objectives = new List<ExamResultObjective> { new ExamResultObjective { ObjectiveName = "Sample Objective 1", ObjectiveNumber = 1 } };
			NewResult.SkillGroups = new List<ExamResultSkillGroup> { new ExamResultSkillGroup { SkillGroupNum = 1, SkillGroupMaxScore = SetScore, SkillGroupName = "Sample Skillgroup 1" } };

			Result.SetSucceeded(NewResult);

			return Result;
		}

		/// <summary>
		/// Interprets out the scoring information from console-created judgment files
		/// </summary>
		/// <param name="FileName">The full path and filename specification</param>
		/// <param name="SectionAnalysisCodeID">DriverScoringManager.SectionAnalysisCodeIDs which indicates the type of results format required for the parse task</param>		
		/// <param name="ExamLevel">The level of the exam.</param>
		/// <param name="Language">The language identifier (Ex. ENU)</param>
		/// <param name="ExamFormData">The exam form data.</param>
		/// <returns></returns>
		public OperationResult ExtractExamData(string FileName, SectionAnalysisCodeIDs SectionAnalysisCodeID, ExamLevels ExamLevel, string Language, List<ExamForm> ExamFormData)
		{
			try
			{
				switch (SectionAnalysisCodeID)
				{
					case SectionAnalysisCodeIDs.XP_Method:
						{
							return ParseXPDetails(FileName, ExamLevel, Language);
						}
					case SectionAnalysisCodeIDs.Legacy_Method:
						{
							return ParseLegacyDetails(FileName, Language);
						}
					case SectionAnalysisCodeIDs.Gestalt:
						{
							return ParseGestaltDetails(FileName, Language, ExamFormData);
						}
					default:
						{
							return OperationResult.CreateFailedResult("Unsupported/Unimplemented scoring type selected " + SectionAnalysisCodeID.ToString());
						}
				}
			}
			catch (Exception ex)
			{
				return OperationResult.CreateFailedResult(ex);
			}
		}

		/// <summary>
		/// Opens the file and grabs all lines.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="language">The language identifier.</param>
		/// <returns>IEnumerable&lt;System.String[]&gt;.</returns>
		private IEnumerable<string[]> ParseNonGestaltJUDFile(string fileName, string language)
		{
			System.Text.Encoding enc = LocalizationManager.GetCurrentEncoding();
			using (StreamReader sr = new StreamReader(fileName, enc, false))
			{
				string input = string.Empty;

				//skip the first line whatever it is
				string line = sr.ReadLine();

				while ((input = sr.ReadLine()) != null)
				{
					char[] delimiter = ",".ToCharArray();
					char[] trimItem = "\"".ToCharArray();
					string[] judRow = input.Split(delimiter);
					int count = 0;
					foreach (string s in judRow)
					{
						judRow[count] = s.Trim(trimItem);
						count++;
					}
					yield return judRow;
				}
			}
		}

		/// <summary>
		/// Parses the XP details.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <returns>OperationResult.</returns>
		private OperationResult ParseXPDetails(string fileName, ExamLevels ExamLevel, string language)
		{
			OperationResult result = new OperationResult();
			ExamResults.ExamResultData ExamResultData = new ExamResults.ExamResultData { EssentialData = new ExamResults.EssentialScoringData(), SupplementalData = new ExamResults.SupplementalData() };
			ExamResultData.SupplementalData.ConsoleBuildLang = language;

			foreach (string[] finalResult in ParseNonGestaltJUDFile(fileName, language))
			{
				int decimalDiv = finalResult[4].IndexOf(".");
				int interCentDiv = finalResult[3].IndexOf(".");
				string[] sgs = null;
				string div = ";";
				char[] charSeparators = div.ToCharArray();
				sgs = finalResult[9].Split(charSeparators);

				//if level = computer fluency score and not nq version, display anyway.
				if (Int32.Parse(finalResult[14]) == 1 || ExamLevels.CF == ExamLevel)
				{
					//Some outputs do not give dp precision time twice, fixing here
					if (interCentDiv < 0)
					{
						// When field 3 has no decimal point, it is rebuilt as zeros matching the
						// integer digits of field 4, a point, then field 4's fraction; e.g. field
						// 4 "11.0203" makes field 3 "00.0203".
						for (int i = 0; i < decimalDiv - 1; i++)
						{
							finalResult[3] = finalResult[3] + "0";
						}
						finalResult[3] = finalResult[3] + ".";
						finalResult[3] = finalResult[3] + finalResult[4].Substring(decimalDiv + 1);
						interCentDiv = finalResult[3].IndexOf(".");
					}

					//Some outputs do not nullify the score 
					if (interCentDiv == 0)
					{
						finalResult[3] = "0" + finalResult[3];
						interCentDiv = finalResult[3].IndexOf(".");
					}

					if (interCentDiv > 0)
					{
						string interSplit = finalResult[3].Substring(0, interCentDiv);
						string interCentSplit = finalResult[3].Substring(interCentDiv + 1, finalResult[3].Length - (interCentDiv + 1));
						string absRanSplit = finalResult[4].Substring(0, decimalDiv);

						//Added to address outputs with a less precise full-accuracy score
						if (absRanSplit.Length > interSplit.Length)
							interSplit = interSplit.PadLeft(absRanSplit.Length, '0');

						char[] intters = interSplit.ToCharArray();
						char[] absRans = absRanSplit.ToCharArray();
						string comment;
						try
						{
							comment = finalResult[12];
						}
						catch
						{
							comment = "";
						}
						//Do the math and parse out the partial score before each item
						for (int i = 0; i < interSplit.Length; i++)
						{
							int interCent = 0;
							int absRan = 0;
							int sgWeight = 0;
							int sgTotalWeight = 0;
							int sgTotalScore = 0;

							// Each character of the integer part is one item's score, so a
							// multi-digit item score cannot be expressed in this format; a
							// non-digit character throws out of ExtractExamData's handler.
							interCent = int.Parse(intters[i].ToString());
							absRan = int.Parse(absRans[i].ToString());
							sgWeight = int.Parse(finalResult[5]);
							sgTotalWeight = interCent * sgWeight;
							sgTotalScore = absRan * sgWeight;
							// The fraction holds two digits of skill group per score digit,
							// consumed from the right, so digit i pairs with the last unused pair;
							// "0203" gives group 3 for the first digit and group 2 for the second.
							int skillGroup = int.Parse(interCentSplit.Substring(interCentSplit.Length - 2, 2).ToString());
							interCentSplit = interCentSplit.Substring(0, interCentSplit.Length - 2);

							// Objectives in field 9 are listed in the opposite order to the score
							// digits, so the name is taken from the end backward.
							string objectiveName = sgs[interSplit.Length - i - 1];
							string itemID = finalResult[1] + (interSplit.Length - i).ToString();

							if (ExamResultData.SupplementalData.Items == null)
								ExamResultData.SupplementalData.Items = new List<SupplementalItem>();
							ExamResultData.SupplementalData.Items.Add(
								new SupplementalItem
								{
									ItemID = itemID,
									TimeInvolved = (int)new TimeSpan(0, 0, 0, 0, Int32.Parse(finalResult[2]) / interSplit.Length).TotalSeconds,
									Comments = finalResult[12]
								});
							if (ExamResultData.EssentialData.Items == null)
								ExamResultData.EssentialData.Items = new List<EssentialScoringItem>();
							ExamResultData.EssentialData.Items.Add(
								new EssentialScoringItem
								{
									ItemID = itemID,
									ScoringPoints = new List<EssentialScoringPoints> {
										new EssentialScoringPoints()
										{
											SkillGroupNum = skillGroup,
											Weight = sgWeight,
											RawScore = interCent
										}
									}
								});
						}

						ExamResultData.EssentialData.TimeInvolved = ExamResultData.SupplementalData.Items.Sum(m => m.TimeInvolved);
						result.SetSucceeded(ExamResultData);
					}
					else
					{
						result.SetFailed("Invalid JUD file, score position not found");
						// One bad row stops the loop; rows already added stay in the data, but the
						// result is failed.
						break;
					}
				}
				else
				{
					return OperationResult.CreateSuccessResult(ExamResultData);
				}
			}
			return result;
		}

		/// <summary>
		/// Parses the legacy details.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <returns>OperationResult.</returns>
		private OperationResult ParseLegacyDetails(string fileName, string language)
		{
			OperationResult result = new OperationResult();
			ExamResults.ExamResultData ExamResultData = new ExamResults.ExamResultData { EssentialData = new ExamResults.EssentialScoringData(), SupplementalData = new ExamResults.SupplementalData() };
			ExamResultData.SupplementalData.ConsoleBuildLang = language;

			foreach (string[] finalResult in ParseNonGestaltJUDFile(fileName, language))
			{
				try
				{
					if (ExamResultData.SupplementalData.Items == null)
						ExamResultData.SupplementalData.Items = new List<SupplementalItem>();
					ExamResultData.SupplementalData.Items.Add(
						new SupplementalItem
						{
							ItemID = finalResult[0],
							TimeInvolved = (int)new TimeSpan(0, 0, 0, 0, Int32.Parse(finalResult[2])).TotalSeconds,
							Comments = finalResult[12]
						});
					if (ExamResultData.EssentialData.Items == null)
						ExamResultData.EssentialData.Items = new List<EssentialScoringItem>();
					ExamResultData.EssentialData.Items.Add(
						new EssentialScoringItem
						{
							ItemID = finalResult[0],
							ScoringPoints = new List<EssentialScoringPoints> {
								new EssentialScoringPoints()
								{
									SkillGroupNum = Int32.Parse(finalResult[8]),
									Weight = Int32.Parse(finalResult[5]),
									RawScore = Int32.Parse(finalResult[3])
								}
							}
						});

					ExamResultData.EssentialData.TimeInvolved = ExamResultData.SupplementalData.Items.Sum(m => m.TimeInvolved);
					result.SetSucceeded(ExamResultData);
				}
				catch (Exception ex)
				{
					result.SetFailed("Invalid JUD file", ex);
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Executed for Gestalt engine JUD files
		/// </summary>
		/// <param name="fileName">The full path and filename of the file being examined.</param>
		/// <param name="language">The language ID to use</param>
		/// <param name="ExamFormData">The exam form data.</param>
		/// <returns>The results of the file's analysis.</returns>
		public OperationResult ParseGestaltDetails(string fileName, string language, List<ExamForm> ExamFormData)
		{
			OperationResult result = new OperationResult();
			try
			{
				GestaltExamDetail gestaltJUDFile = new GestaltExamDetail();
				List<GestaltItemHeader> alGestaltItemTemp = new List<GestaltItemHeader>();
				List<GestaltItemDetail> alGestaltItemDetailrTemp = new List<GestaltItemDetail>();

				ExamResults.ExamResultData ExamResultData = new ExamResults.ExamResultData();

				using (StreamReader sr = new StreamReader(fileName, LocalizationManager.GetCurrentEncoding(), false))
				{
					ExamResultData.EssentialData = new ExamResults.EssentialScoringData();
					ExamResultData.SupplementalData = new ExamResults.SupplementalData();
					ExamResultData.SupplementalData.ConsoleBuildLang = language;

					//Exam data
					string input = sr.ReadLine();

					//get rid of quotes
					input = input.Replace("\"", "");
					//parse out output header line 
					string[] headerInfo = input.Split(",".ToCharArray());

					gestaltJUDFile.Exam = headerInfo[0];
					gestaltJUDFile.CandidateID = headerInfo[1];
					// The candidate ID must be numeric; otherwise the outer handler fails the
					// parse.
					ExamResultData.EssentialData.CandidateID = Convert.ToInt32(gestaltJUDFile.CandidateID);
					ExamResultData.EssentialData.ExamFormID = gestaltJUDFile.FormID = headerInfo[2];
					gestaltJUDFile.CompletedTime = DateTime.Parse(headerInfo[3], System.Globalization.CultureInfo.GetCultureInfo("en-US"));
					try
					{
						gestaltJUDFile.ElapsedTime = TimeSpan.Parse(headerInfo[4]);
					}
					catch
					{
						gestaltJUDFile.ElapsedTime = TimeSpan.Zero;
					}

					while ((input = sr.ReadLine()) != null)
					{
						//process each returning item and item's details found within the JUD file, one by one, returned by the file read-in
						input = input.Replace("\"", "");
						string[] lastLine = input.Split(",".ToCharArray());
						// Input is never null here because the loop condition already excludes it,
						// so this failure branch cannot be reached.
						if (input != null)
						{
							// Rows with more columns than GestaltItemDetailsColumnTypes has names
							// are item headers; all others are scoring-point details.
							if (lastLine.Length > Enum.GetNames(typeof(GestaltItemDetailsColumnTypes)).Length)
							{
								//element contains more columns than the number of enum names entries, this means it is not an item detail
								//this is a header
								alGestaltItemTemp.Add(new GestaltItemHeader()
								{
									Description = lastLine[0],
									Label = lastLine[1],
									VisitTime = new TimeSpan(lastLine[2].ToLongOrDefault(0) * 10000),
									AwardCount = lastLine[4].ToIntegerOrDefault(-1),
									Comments = lastLine[5],
									Sequence = lastLine[6].ToIntegerOrDefault(-1),
									Visited = lastLine[7] == "1"
								});
							}
							else
							{
								//element did not contain more columns than the number of enum names entries, this means it is an item detail
								alGestaltItemDetailrTemp.Add(new GestaltItemDetail()
								{
									Description = lastLine[0],
									Label = lastLine[1],
									PointValue_PointID = lastLine[3],
									SkillGroup_Objective = lastLine[2]
								});
							}
							result.SetSucceeded();
						}
						else
						{
							result.SetFailed("The wrong number of item details were returned");
							break;
						}
					}
				}
				if (result.Succeeded)
				{
					result = RemoveDuplicateGestaltItemDetails(alGestaltItemDetailrTemp);
				}
				if (result.Succeeded)
				{
					alGestaltItemDetailrTemp = (List<GestaltItemDetail>)result.ResultValue;

					// The award count read from the file is replaced by the number of remaining
					// details sharing the header's label, so it reflects the duplicates removed.
					alGestaltItemTemp.PerformOnEach(i => i.AwardCount = alGestaltItemDetailrTemp.Count(id => id.Label == i.Label));

					foreach (GestaltItemDetail item in alGestaltItemDetailrTemp)
					{
						// SingleOrDefault throws when two headers share a label; when none matches
						// it returns null, and reading Label then throws into the outer handler
						// rather than reaching the failure branch.
						GestaltItemHeader itemFindInList = alGestaltItemTemp.SingleOrDefault(h => h.Label == item.Label);
						if (!itemFindInList.Label.IsNullOrEmptyTrim())
						{
							if (ExamResultData.EssentialData.Items == null)
								ExamResultData.EssentialData.Items = new List<EssentialScoringItem>();
							ExamResultData.EssentialData.Items.Add(
								new EssentialScoringItem
								{
									ItemID = item.Label + "-" + item.PointID,
									ScoringPoints = new List<EssentialScoringPoints> {
										new EssentialScoringPoints ()
										{
											RawScore = item.PointValue.ToIntegerOrDefault(0),
											Weight = 1,
											SkillGroupNum = item.SkillGroup.ToIntegerOrDefault(-1)
										}
									}
								});
							if (ExamResultData.SupplementalData.Items == null)
								ExamResultData.SupplementalData.Items = new List<SupplementalItem>();
							ExamResultData.SupplementalData.Items.Add(
								new SupplementalItem
								{
									ItemID = item.Label + "-" + item.PointID,
									ScoringPoints = new List<SupplementalScoringPoint> {
										new SupplementalScoringPoint()
										{
											CandidateResponse = item.Objective
										}
									}
								});
							result.SetSucceeded();
						}
						else
						{
							result.SetFailed("Item header not found");
							break;
						}
					}
				}
				if (result.Succeeded)
				{
					// Elapsed time falls back to zero when the header's fifth field cannot be
					// parsed.
					ExamResultData.EssentialData.TimeInvolved = (long)(int)gestaltJUDFile.ElapsedTime.TotalSeconds;
					result.SetSucceeded(ExamResultData);
				}
			}
			catch (Exception ex)
			{
				result.SetFailed("Could not parse results file", ex);
			}
			return result;
		}

		/// <summary>
		/// Removes the duplicate gestalt item details. If an item is attempted, but then artificially
		/// completed due to the item timer expiring, that item is considered "unanswered" by Gestalt.
		/// However in the DLM system, that item is considered a legitimate item out of six. In these cases,
		/// the "unanswered" item is removed resulting in five items from which to compute the score.
		/// </summary>
		/// <param name="itemDetails">The items to examine.</param>
		/// <returns>Operation result containing cleanup obejcts and possible error messages.</returns>
		private OperationResult RemoveDuplicateGestaltItemDetails(List<GestaltItemDetail> itemDetails)
		{
			OperationResult result = new OperationResult();
			if (itemDetails != null && itemDetails.Count > 0)
			{
				List<List<GestaltItemDetail>> groupedItemDetails = itemDetails.GroupBy(i => i.Label).Select(i => i.Select(id => id).ToList()).ToList();

				foreach (List<GestaltItemDetail> lstItemDetail in groupedItemDetails)
				{
					foreach (GestaltItemDetail detail in lstItemDetail)
					{
						// The search runs on the live list, so after the first pass leaves one
						// entry, later occurrences in the same group find only that one and remove
						// nothing more.
						GestaltItemDetail[] duplicateDetails = itemDetails.Where(i => i.PointID == detail.PointID && i.Label == detail.Label).ToArray();
						if (duplicateDetails.Length > 1)
						{
							for (int i = 0; i < duplicateDetails.Length - 1; i++)
							{
								itemDetails.Remove(duplicateDetails[i]);
							}
						}
					}
				}
				result.SetSucceeded(itemDetails);
			}
			else
			{
				result.SetSucceeded(itemDetails);
			}

			return result;
		}

		public enum SectionAnalysisCodeIDs
		{
			Undefined = 0,
			Kelly_MOUS = 1,
			Legacy_Method = 2,
			XP_Method = 3,
			SkillCheck_Method = 4,
			SkillCheck_WOW = 5,
			Summit = 6,
			LMS = 7,
			MeasureUp = 8,
			Gestalt = 9
		}

		public static DriverScoringManager Instance
		{
			get
			{
				return _Instance;
			}
		}
	}
}
