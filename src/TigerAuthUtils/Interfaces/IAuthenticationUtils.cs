using System;

namespace TigerAuthUtils.Interfaces
{
    public delegate void DebugInfoEventHandler(String message);
    /// <summary>
    /// Authentication against a device, with debug text raised through DebugInfoEvent.
    /// </summary>
    public interface IAuthenticationUtils
    {
        event DebugInfoEventHandler DebugInfoEvent;

        /*!
         @description Authenticate function establishes the connection between the application and the IED. @n
         @param IAuthenticationParameters parameters - Parameters of the connection to the IED required to establish the connection, Paramters stores UserName, Password
         and Domain - All in String variable type
         @returns IAuthenticationResponse - returns True if the connection is sucessfull, False if the connection is failed and returns Exception where at which point the connection has excatly failed*/
        IAuthenticationResponse Authenticate(IAuthenticationParameters parameters);
    }
}
