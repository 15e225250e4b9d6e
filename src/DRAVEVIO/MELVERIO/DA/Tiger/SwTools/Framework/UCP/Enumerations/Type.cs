/*
 * Lists UCP kinds: update mode, info through critical levels, then start, started and ready.
 */
using System;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.UCP.Enumerations
{
    public enum Type : int
    {
        UPDATE_MODE,
        INFO,
        PROGRESS,
        WARNING,
        ERROR,
        CRITICAL,
        START,
        STARTED,
        READY
    }
}
