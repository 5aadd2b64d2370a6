// Stand-in for Teigha.Runtime of the Teigha library: the command and LISP attributes, the
// extension-application interface and the library's exception.
using System;

namespace Teigha.Runtime
{
    [Flags]
    public enum CommandFlags
    {
        Modal = 0,
        NoPaperSpace = 0x200
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName)
            : this(null, globalName, null, CommandFlags.Modal)
        {
        }

        public CommandMethodAttribute(string globalName, CommandFlags flags)
            : this(null, globalName, null, flags)
        {
        }

        /// <summary>
        /// This stub ignores groupName and flags and has no GroupName or Flags properties, while
        /// Teigha's attribute keeps both.
        /// </summary>
        public CommandMethodAttribute(string groupName, string globalName, string localizedNameId, CommandFlags flags)
        {
            GlobalName = globalName;
            LocalizedNameId = localizedNameId;
        }

        public string GlobalName { get; }
        public string LocalizedNameId { get; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class LispFunctionAttribute : Attribute
    {
        public LispFunctionAttribute(string globalName)
        {
            GlobalName = globalName;
        }

        public string GlobalName { get; }
    }

    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    public class Exception : System.Exception
    {
        public Exception(string message)
            : base(message)
        {
        }
    }
}
