/*
 * Builds log event objects by reflection. Each overload looks up a public constructor on the given
 * type whose parameters exactly match the supplied arguments, invokes it, and casts the result to
 * ILogEvent.
 */
using System;
using System.Reflection;
using AlmeLin.Logging.Interfaces;

namespace AlmeLin.Logging.Helpers{
    
    // Only used internally
    internal class LogEventFactory {
        
        internal static ILogEvent CreateInstance(Type type, string description) {
            Type[] types = new Type[] {typeof(string)};
            object[] arguments = new object[] {description};
            // GetConstructor with a type array matches only public instance constructors taking
            // exactly one string. It returns null when none exists, which leads to the exception
            // below.
            ConstructorInfo constructor = type.GetConstructor(types);
            if (constructor != null) {
                // Invoke wraps anything the constructor throws in a TargetInvocationException. The
                // cast throws if the created type does not implement ILogEvent.
                return (ILogEvent)constructor.Invoke(arguments);
            } else {
                throw new System.Exception("Cannot access the constructor of type: " + type.FullName + ". Is the required permission granted? Does the constructor take name as string parameter?");
            }
        }
        
        /// <summary>
        /// Same lookup, but for a constructor taking a string and then an Exception, so the
        /// exception is passed on to the new event.
        /// </summary>
        internal static ILogEvent CreateInstance(Type type, string description, Exception exception) {
            Type[] types = new Type[] {typeof(string), typeof(Exception)};
            object[] arguments = new object[] {description, exception};
            ConstructorInfo constructor = type.GetConstructor(types);
            if (constructor != null) {
                return (ILogEvent)constructor.Invoke(arguments);
            } else {
                throw new System.Exception("Cannot access the constructor of type: " + type.FullName + ". Is the required permission granted? Does the constructor take name as string parameter?");
            }
        }
    }
}
