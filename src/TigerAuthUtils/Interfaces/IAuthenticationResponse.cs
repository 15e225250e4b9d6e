/*
 * Result is a nullable bool, so it may be true, false or unset.
 */
using System;

namespace TigerAuthUtils.Interfaces
{
    public interface IAuthenticationResponse
    {
        Nullable<bool> Result { get; }
        Exception Exception { get; set; }
    }
}
