/*
 * Defines a diagnosis that runs and then reports whether it found a problem. It also defines a
 * result that groups the IP, FTP server, IED mode and switch mode diagnoses with an overall
 * problem flag.
 */
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Diagnostics.Diagnoses;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Diagnostics.Interfaces
{
    public interface IDiagnose
    {
        void Run();
        bool SomethingWrong { get; }
    }
    public interface IDiagnosisResult
    {
        IPAddressDiagnose IP { get; }
        FTPServerDiagnose Server { get; }
        IEDModeDiagnose Mode { get; }
        EthernetSwitchModeDiagnose SwitchMode { get; }

        bool SomethingWrong { get; }
    }
}
