using System;

namespace TigerAuthUtils.Interfaces
{
    //! @brief AuthenticationMethod enumerates the different authentication methods available
    public enum AuthenticationMethod { Http }
    /*!
     @brief IAuthenticationParameters interface provides the general principle
     for Authentication Variables classes
     */
    public interface IAuthenticationParameters
    {
        /*! @return UserName returns the Username string that has been entered by the user.*/
        String UserName { get; }
        /*! @return Password returns the Password string that has been entered by the user.*/
        String Password { get; }
        /*! @return Domain returns the Domain string that has been entered by the user.*/
        String Domain { get; }
    }
}
