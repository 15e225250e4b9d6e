/*
 * Declares P/Invoke bindings to the native MMS.dll, each returning an int status. Apart from
 * InitMMS, CleanMMS and Association_Initiate_Auth, every call takes an int connHandle.
 */
using System;
using System.Runtime.InteropServices;
 
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.MMS
{
    class Service
    {
        /// <summary>
        /// Every entry point loads from this one file name. The library is resolved at first call,
        /// so a missing DLL surfaces then as DllNotFoundException.
        /// </summary>
        private const string MMSDLLName = "MMS.dll";

        [DllImport(MMSDLLName, EntryPoint = "InitMMS")]
        public static extern int InitMMS();

        [DllImport(MMSDLLName, EntryPoint = "CleanMMS")]
        public static extern int CleanMMS();

        /// <summary>
        /// No CharSet is set, so string arguments marshal as ANSI char pointers, the DllImport
        /// default.
        /// </summary>
        [DllImport(MMSDLLName, EntryPoint = "Association_Initiate_Auth")]
        public static extern int Association_Initiate_Auth(string serverARName, string ipAddr, int tOut, string pwd); 

        [DllImport(MMSDLLName, EntryPoint = "Association_Conclude")]
        public static extern int Association_Conclude(int connHandle);

        /// <summary>
        /// IntPtr arguments pass raw addresses without marshaling. Any buffer they point to must be
        /// allocated, for example with Marshal.AllocHGlobal, kept alive through the call, and freed
        /// by the caller.
        /// </summary>
        [DllImport(MMSDLLName, EntryPoint = "VMD_Identify")]
        public static extern int VMD_Identify(int connHandle, IntPtr vendor, IntPtr model, IntPtr rev);

        /// <summary>
        /// Boolean marshals by default as a 4-byte Win32 BOOL, not a 1-byte bool.
        /// </summary>
        [DllImport(MMSDLLName, EntryPoint = "VMD_Status")]
        public static extern int VMD_Status(int connHandle, int logicalStatus, int physicalStatus, Boolean localDetailPres, int localDetailLen);

        /// <summary>
        /// Int16 maps to a native 16-bit short.
        /// </summary>
        [DllImport(MMSDLLName, EntryPoint = "VMD_GetNameList")]
        public static extern int VMD_GetNameList(int connHandle, Int16 mmsClass, Int16 objScope, string domName, Boolean contAfterPres, string continueAfterName, IntPtr moreFollows, IntPtr numNames, IntPtr names);
        
        /// <summary>
        /// Unlike the string inStr of NamedVariableWrite, outStr is an IntPtr, so the caller
        /// supplies the memory behind it. The byte parameters map to unsigned chars.
        /// </summary>
        [DllImport(MMSDLLName, EntryPoint = "NamedVariableRead")]
        public static extern int NamedVariableRead(int connHandle, string domainName, string variableName, int typeID, IntPtr outStr, int newTypeID, byte asn1DataType, byte encClassTag, byte pc);

        [DllImport(MMSDLLName, EntryPoint = "NamedVariableWrite")]
        public static extern int NamedVariableWrite(int connHandle, string domainName, string variableName, int typeID, string inStr, int newTypeID, byte asn1DataType, byte encClassTag, byte pc);
        
        [DllImport(MMSDLLName, EntryPoint = "ObtainFile")]
        public static extern int ObtainFile(int connHandle, string srcFileName, string dstFileName, int timeOut);

        [DllImport(MMSDLLName, EntryPoint = "FileGet")]
        public static extern int FileGet(int connHandle, string remoteFileName, string localFileName, int timeOut);

        [DllImport(MMSDLLName, EntryPoint = "FileDirectory")]
        public static extern int FileDirectory(int connHandle, string fileSpec, string contFileName, Boolean details, IntPtr moreFollows, IntPtr numNames, IntPtr nptr);

        [DllImport(MMSDLLName, EntryPoint = "FileDelete")]
        public static extern int FileDelete(int connHandle, string fileSpec);
    }
}
