using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Obvorix.Data;
using Obvorix.Data.Enums;

namespace Obvorix.BusinessLogic
{
	/// <summary>
	/// Response to a launch-exam call: dialog text rows, exam forms, candidate exams and form
	/// scales.
	/// </summary>
	public sealed class TELBEZOLaunchExamResponse
	{
		public List<DialogTextResponse> DialogText { get; set; }

		public sealed class DialogTextResponse
		{
			public string AttributeName { get; set; }
			public int? DialogTextTypeID { get; set; }

			public string Name { get; set; }

			public string AttributeValue { get; set; }

			public string URL { get; set; }

			public string CampaignName { get; set; }
		}

		/// <summary>
		/// Returns the fully populated data response for a call to "GetDialogText" that returns a fixed-length collection.
		/// In this case, GetDialogText should return 4 rows of DialogText, and this function will populate the associated ResponseData.
		/// </summary>
		public DialogTextResponseData TextResponseData
		{
			get
			{
				// Returns null unless DialogText holds exactly four rows; three or five rows also
				// give null.
				if (DialogText == null)
				{
					return null;
				}

				// the SP "LaunchExam" should only return four dialogtext rows, in this order:
				// * DialogTitle
				// * DialogBody
				// * DialogYesText
				// * DialogNoText

				if (DialogText.Count == 4)
				{
					// Rows are mapped by position, not by AttributeName, so row order decides
					// which text lands where.
					_textdata.DialogTitle = this.DialogText[0].AttributeValue;
					_textdata.DialogBody = this.DialogText[1].AttributeValue;
					_textdata.DialogYesText = this.DialogText[2].AttributeValue;
					_textdata.DialogNoText = this.DialogText[3].AttributeValue;

					// The same _textdata instance is refilled and returned on every read, so all
					// callers share it.
					return _textdata;
				}

				return null;
			}
		}

		private DialogTextResponseData _textdata = new DialogTextResponseData();

		/// <summary>
		/// Class meant to contain the exact items needed by the CheckTELBEZOStart TestDriver code
		/// </summary>
		public sealed class DialogTextResponseData
		{
			/// <summary>
			/// Title that says what the message is about
			/// </summary>
			public string DialogTitle { get; set; }

			/// <summary>
			/// Body of the text
			/// </summary>
			public string DialogBody { get; set; }

			/// <summary>
			/// Yes Text -- typically just says Yes, but can be changed and put together nicely
			/// </summary>
			public string DialogYesText { get; set; }

			/// <summary>
			/// No text -- generally just says No, but can be changed to say other stuff
			/// </summary>
			public string DialogNoText { get; set; }
		}

		public sealed class CandidateExamData
		{
			[Description("CandidateExamID")]
			public string CandidateExamID { get; set; }

			[Description("TimeStarted")]
			public int TimesStarted { get; set; }

			[Description("ProctorID")]
			public int ProctorID { get; set; }

			[Description("ExamFormID")]
			public int ExamFormID { get; set; }

			[Description("ExamFormDesc")]
			public string ExamFormDesc { get; set; }

			/// <summary>
			/// Defaults to 0 when the source gives no value.
			/// </summary>
			[Description("ITDProgramID")]
			public int? ITDProgramID { get; set; } = 0;

			/// <summary>
			/// Defaults to Testing when the source gives no level.
			/// </summary>
			public ExamLevel ExamLevelID { get; set; } = ExamLevel.Testing;
		}

		public List<ExamForm> ExamForm { get; set; }

		public List<CandidateExamData> CandidateExam { get; set; }

		public List<ExamFormScale> ExamFormScale { get; set; } = new List<ExamFormScale>();

		/// <summary>
		/// Updates exam forms -- assigning ExamFormScale objects to as many ExamForm objects as it can.
		/// </summary>
		/// <returns></returns>
		public bool UpdateExamForms()
		{
			if (this.ExamForm != null)
			{
				foreach (ExamForm currForm in this.ExamForm)
				{
					if (currForm.ExamFormScaleData == null)
					{
						currForm.ExamFormScaleData = new List<ExamFormScale>();
					}

					// Appends to ExamFormScaleData, so a second call adds the matching scales
					// again as duplicates.
					currForm.ExamFormScaleData.AddRange(this.ExamFormScale.Where(m => m.ExamFormID == currForm.ExamFormID));
				}
			}
			// Always returns true, including when ExamForm is null.
			return true;
		}
	}
}
