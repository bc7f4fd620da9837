/*
 * Holds the title, body and yes/no button captions for a dialog.
 */
namespace Obvorix.Data.CandidateExam
{
    public class DialogTextResponseData
    {
        public string DialogTitle { get; set; }
        public string DialogBody { get; set; }
        public string DialogYesText { get; set; }
        public string DialogNoText { get; set; }
    }
}
