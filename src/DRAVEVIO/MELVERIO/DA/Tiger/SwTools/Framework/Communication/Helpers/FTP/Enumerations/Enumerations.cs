/*
 * Declares enumerations for FTP reply categories, individual reply kinds, transfer modes and
 * commands, named after the FTP protocol's replies and commands. No member is given an explicit
 * value, so each one's integer is its position in declaration order, not a protocol number.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Enumerations
{
    /// <summary>
    /// Values run from 0 for PositivePreliminaryReply to 5 for ProtectedReply; they are positions,
    /// not the leading digit of an FTP reply.
    /// </summary>
    public enum ReturnCodeTypeEnum : int
    {
        PositivePreliminaryReply,
        PositiveCompletionReply,
        PositiveIntermediateReply,
        TransientNegativeCompletionReply,
        PermanentNegativeCompletionReply,
        ProtectedReply
    }

    /// <summary>
    /// Integer values are positions, not three-digit reply numbers. For example, Series is 0 and
    /// TransferStarting is 3, so CommandOkay is 5. Inserting or reordering a member shifts the
    /// value of every member after it.
    /// </summary>
    public enum ReturnCodeEnum : int
    {
        Series,
        RestartMarkerReplay,
        ServiceReadyInMinutes,
        TransferStarting,
        AboutToOpenDataConnection,
        CommandOkay,
        SuperfluousAtThisSite,
        SystemStatus,
        DirectoryStatus,
        FileStatus,
        HelpMessage,
        SystemType,
        ServiceReadyForNewUser,
        ServiceClosingControlConnection,
        NoTransferInProgress,
        FileActionSuccessful,
        EnteringPassiveMode,
        EnteringLongPassiveMode,
        EnteringExtendedPassiveMode,
        UserLoggedIn,
        UserLoggedOut,
        LogoutCommandNoted,
        SecurityDataExchangeComplete,
        RequestedFileActionOkay,
        PathCreated,
        UserNameOkay,
        NeedAccount,
        FileActionPending,
        ServiceNotAvailable,
        CanNotOpenDataConnection,
        ConnectionClosed,
        InvalidCredentials,
        HostUnavailable,
        FileActionNotTaken,
        ActionAborted,
        InsufficientStorageSpace,
        SyntaxError,
        ParameterSyntaxError,
        CommandNotImplemented,
        BadSequenceOfCommands,
        CommandNotImplementedForParameter,
        NotLoggedIn,
        NeedAccountForStoringFiles,
        FileUnavailable,
        PageTypeUnknown,
        ExceededStorageAllocation,
        FileNameNotAllowed,
        IntegrityProtectedReply,
        ConfidentialityAndIntegrityProtectedReply,
        ConfidentialityProtectedReply,
    }

    /// <summary>
    /// Binary is 0 and Text is 1, the reverse of Modes.TransferMode. Converting between the two
    /// enums through their integer values swaps their meaning.
    /// </summary>
    public enum TransferModeEnum : int
    {
        Binary,
        Text
    }

    /// <summary>
    /// Each member's value is its declaration index, with AbortActiveFileTransfer at 0. The names
    /// describe commands and do not hold the command text sent on the wire.
    /// </summary>
    public enum CommandEnum : int
    {
        AbortActiveFileTransfer,
        GetAccountInformation,
        AuthenticationData,
        AllocateSufficientDiskSpace,
        Append,
        AuthenticationMechanism,
        ClearCommandChannel,
        Client,
        ChangeToParentDirectory,
        ConfidentialityProtectionCommand,
        ChangeWorkingDirectory,
        DeleteFile,
        PrivacyProtectedChannel,
        ExtendedDataPort,
        EnterExtendedPassiveMode,
        GetFeatures,
        Help,
        LanguageNegotiation,
        GetDirectoryListing,
        SpecifyLongAddressAndPort,
        EnterLongPassiveMode,
        ReturnLastModifiedTime,
        IntegrityProtectedCommand,
        MakeDirectory,
        ListDirectoryContent,
        ProvideObjectData,
        SetTransferMode,
        GetFileNames,
        KeepAlive,
        SelectOptionsForFeature,
        AuthenticationPassword,
        EnterPassiveMode,
        ProtectionBufferSize,
        SpecifyAddressAndPort,
        DataChannelProtectionLevel,
        PrintWorkingDirectory,
        Disconnect,
        ReinitializeConnection,
        RestartTransfer,
        TransferCopyOfFile,
        RemoveDirectory,
        RenameFrom,
        RenameTo,
        SendSiteSpecificCommands,
        GetFileSize,
        MountFileStructure,
        GetCurrentStatus,
        AcceptAndStoreDataAsFile,
        StoreFileUniquely,
        SetFileTransferStructure,
        GetSystemType,
        SetTransferModeToASCIIOrBinary,
        AuthenticationUsername,
        XChangeToParentDirectory,
        XMakeDirectory,
        XPrintCurrentWorkingDirectory,
        XRCP,
        XRemoveDirectory,
        XRSQ,
        XSendMailIfCannot,
        XSendToTerminal
    }
}
