namespace AlmeLin.IO
{
    /// <summary>
    /// Defines the MAPI Errors.
    /// </summary>
    internal enum MAPIERRORS
    {
        /// <summary>
        /// MAPIERRORS enumeration.
        /// </summary>
        SUCCESS_SUCCESS = 0,

        /// <summary>
        /// MAPI_E_USER_ABORT.
        /// </summary>
        MAPI_E_USER_ABORT = 1,

        /// <summary>
        /// MAPI_E_FAILURE.
        /// </summary>
        MAPI_E_FAILURE = 2,

        /// <summary>
        /// MAPI_E_LOGIN_FAILURE.
        /// </summary>
        MAPI_E_LOGIN_FAILURE = 3,

        /// <summary>
        /// MAPI_E_DISK_FULL.
        /// </summary>
        MAPI_E_DISK_FULL = 4,

        /// <summary>
        /// MAPI_E_INSUFFICIENT_MEMORY.
        /// </summary>
        MAPI_E_INSUFFICIENT_MEMORY = 5,

        /// <summary>
        /// MAPI_E_BLK_TOO_SMALL.
        /// </summary>
        MAPI_E_BLK_TOO_SMALL = 6,

        /// <summary>
        /// MAPI_E_TOO_MANY_SESSIONS.
        /// </summary>
        MAPI_E_TOO_MANY_SESSIONS = 8,

        /// <summary>
        /// MAPI_E_TOO_MANY_FILES.
        /// </summary>
        MAPI_E_TOO_MANY_FILES = 9,

        /// <summary>
        /// MAPI_E_TOO_MANY_RECIPIENTS.
        /// </summary>
        MAPI_E_TOO_MANY_RECIPIENTS = 10,

        /// <summary>
        /// MAPI_E_ATTACHMENT_NOT_FOUND.
        /// </summary>
        MAPI_E_ATTACHMENT_NOT_FOUND = 11,
        
        /// <summary>
        /// MAPI_E_ATTACHMENT_OPEN_FAILURE.
        /// </summary>
        MAPI_E_ATTACHMENT_OPEN_FAILURE = 12,
        
        /// <summary>
        /// MAPI_E_ATTACHMENT_WRITE_FAILURE.
        /// </summary>
        MAPI_E_ATTACHMENT_WRITE_FAILURE = 13,
        
        /// <summary>
        /// MAPI_E_UNKNOWN_RECIPIENT.
        /// </summary>
        MAPI_E_UNKNOWN_RECIPIENT = 14,

        /// <summary>
        /// MAPI_E_BAD_RECIPTYPE.
        /// </summary>
        MAPI_E_BAD_RECIPTYPE = 15,

        /// <summary>
        /// MAPI_E_NO_MESSAGES.
        /// </summary>
        MAPI_E_NO_MESSAGES = 16,

        /// <summary>
        /// MAPI_E_INVALID_MESSAGE.
        /// </summary>
        MAPI_E_INVALID_MESSAGE = 17,

        /// <summary>
        /// MAPI_E_TEXT_TOO_LARGE.
        /// </summary>
        MAPI_E_TEXT_TOO_LARGE = 18,

        /// <summary>
        /// MAPI_E_INVALID_SESSION.
        /// </summary>
        MAPI_E_INVALID_SESSION = 19,

        /// <summary>
        /// MAPI_E_TYPE_NOT_SUPPORTED.
        /// </summary>
        MAPI_E_TYPE_NOT_SUPPORTED = 20,

        /// <summary>
        /// MAPI_E_AMBIGUOUS_RECIPIENT.
        /// </summary>
        MAPI_E_AMBIGUOUS_RECIPIENT = 21,
        
        /// <summary>
        /// MAPI_E_MESSAGE_IN_USE.
        /// </summary>
        MAPI_E_MESSAGE_IN_USE = 22,
        
        /// <summary>
        /// MAPI_E_NETWORK_FAILURE.
        /// </summary>
        MAPI_E_NETWORK_FAILURE = 23,
        
        /// <summary>
        /// MAPI_E_INVALID_EDITFIELDS.
        /// </summary>
        MAPI_E_INVALID_EDITFIELDS = 24,

        /// <summary>
        /// MAPI_E_INVALID_RECIPS.
        /// </summary>
        MAPI_E_INVALID_RECIPS = 25,

        /// <summary>
        /// MAPI_E_NOT_SUPPORTED.
        /// </summary>
        MAPI_E_NOT_SUPPORTED = 26
    }
}
