/*
 * Carries a candidate id and a machine name as settable properties, with no logic of its own.
 */
namespace Obvorix.Compass.Modules
{
    public class DestroyVMInput
    {
        public long CandidateId { get; set; }
        public string MachineName { get; set; }
    }
}
