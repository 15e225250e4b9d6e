/*
 * Declares small diagnosis enums. Six of them end in Unknown, so they default to their first
 * member, while MenuEdition lists Unknown first, so its default value is Unknown.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Diagnostics.Diagnoses
{
    public enum IEDMode { Bootloader, Application, Unknown }
    public enum FTPServerMode { FTP, FTPS, Unknown }
    public enum SwitchMode { Normal, HSR, PRP, Unknown }
    public enum MenuEdition { Unknown, NotSupported, Ed1, Ed2 }
    public enum Enabled { Yes, No, Unknown }
    public enum Supported { Yes, No, Unknown }
    public enum Using { Yes, No, Unknown }
}
