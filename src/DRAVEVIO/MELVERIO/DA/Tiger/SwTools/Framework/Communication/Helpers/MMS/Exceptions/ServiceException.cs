/*
 * Exception for failed MMS service calls. Every constructor requires the integer returnCode and
 * hands it, with the Type and any message or inner exception, to the generic MmsException base.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.MMS.Exceptions
{
    public class ServiceException : MmsException<ServiceException.Type>
    {
        #region Types

        /// <summary>
        /// Member names mirror the Service entry points they report on, such as
        /// Association_Conclude, VMD_GetNameList and NamedVariableWrite.
        /// </summary>
        public enum Type
        {
            Association_Conclude_Failed,
            Association_Initiate_Auth_Failed,
            VMD_GetNameList_Failed,
            NamedVariableRead,
            NamedVariableWrite
        }

        #endregion Types

        #region Constructors

        public ServiceException(Type type, int returnCode)
            : base(type, returnCode)
        {
        }

        public ServiceException(Type type, string message, int returnCode)
            : base(type, message, returnCode)
        {
        }

        public ServiceException(Type type, string message, System.Exception innerException, int returnCode)
            : base(type, message, innerException, returnCode)
        {
        }

        #endregion Constructors

    }
}
