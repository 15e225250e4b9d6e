/*
 * Exception for MMS helper failures that carry no native return code. Its nested Type enum names
 * the failure kind, which is passed to the generic MmsException base with an optional message and
 * inner exception.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.MMS.Exceptions
{
    public class GeneralException : MmsException<GeneralException.Type>
    {
        #region Type

        public enum Type
        {
             /// <summary>
             /// This is the enum's only member, so every GeneralException carries this kind.
             /// </summary>
             TechnicalKeyNotFound
        }

        #endregion Type

        #region Constructors

        public GeneralException(Type type)
            : base(type)
        {
        }

        public GeneralException(Type type, string message)
            : base(type, message)
        {
        }

        public GeneralException(Type type, string message, System.Exception innerException)
            : base(type, message, innerException)
        {
        }

        #endregion Constructors
    }
}
