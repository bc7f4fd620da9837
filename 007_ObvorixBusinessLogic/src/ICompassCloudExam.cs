/*
 * Contract for launching a candidate exam given its id, version and delivery URL.
 */
namespace Obvorix.BusinessLogic
{
    public interface ICompassCloudExam
    {
        LaunchExamResponse LaunchExam(int candidateExamId, string autodeskVersion, string deliveryUrl);
    }
}
