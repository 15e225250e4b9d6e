using System;

namespace TigerAuthUtils.Interfaces
{
    /*! \brief CryptographyMethod enumerates the different cryptography methods available*/
    public enum CryptographyMethod { DES }

    /// <summary>
    /// String encryption and decryption with debug text reported through the event.
    /// </summary>
    public interface ICryptographyUtils
    {
        event DebugInfoEventHandler DebugInfoEvent;

        /*!
         Encryption functionality implentation.*/
        String Encrypt(String s);
        /*!
         Decryption functionality implentation.*/
        String Decrypt(String s);
    }
}
