/*
 * Marks a diagnosis result as basic. Both constructors pass the target IP address, any custom
 * credentials and the debug flag unchanged to BaseDiagnosisResult, and they add nothing further.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Diagnostics.Results
{
    public class BasicDiagnosisResult : BaseDiagnosisResult
    {
        public BasicDiagnosisResult(string targetIPAddress, bool debug)
            : base(targetIPAddress, debug)
        {
        }

        public BasicDiagnosisResult(string targetIPAddress, string customUserName, string customPassword, bool debug)
            : base(targetIPAddress, customUserName, customPassword, debug)
        {
        }
    }
}
