/*
 * Marks a diagnosis result as advanced. Both constructors pass the target IP address, any custom
 * credentials and the debug flag unchanged to BaseDiagnosisResult, and they add nothing further.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Diagnostics.Results
{
    public class AdvancedDiagnosisResult : BaseDiagnosisResult
    {
        public AdvancedDiagnosisResult(string targetIPAddress, bool debug)
            : base(targetIPAddress, debug)
        {
        }

        public AdvancedDiagnosisResult(string targetIPAddress, string customUserName, string customPassword, bool debug)
            : base(targetIPAddress, customUserName, customPassword, debug)
        {
        }
    }
}
