/*
 * Certification program identifiers numbered implicitly from Multi at 0, so inserting or
 * reordering members shifts every later value; for example, IC3 would no longer be 3.
 */
namespace Obvorix.Data
{
    public enum ProgramID
    {
        Multi,
        MOS2003,
        WOW,
        IC3,
        VBAExpert,
        MOS,
        MCAP,
        AdobeCertifiedAssociate,
        CertiprepMOS,
        ObvorixTraining,
        iCriticalThinking,
        MTA,
        MOS2010,
        CompTIAStrata,
        IntuitQuickBooks,
        AutodeskCertifiedUser,
        MicrosoftCertifiedEducator,
        HPAccreditedTechnicalAssociate,
        AdobeCertifiedExpert,
        AutodeskCertifiedProfessional,
        BusinessFundamentals
    }
}
