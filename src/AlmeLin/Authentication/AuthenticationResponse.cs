/*
 * Holds an authentication outcome: a nullable result, days-left text and an exception.
 */
using System;

namespace AlmeLin.Authentication
{
    public class AuthenticationResponse
    {
        public AuthenticationResponse() { }

        public Boolean? Result { get; set; }

        public String DaysLeft { get; set; }

        public Exception Exception { get; set; }
    }
}
