// Stand-in for the host's Autodesk.AutoCAD.Runtime: plug-in start, command attributes, host exceptions.
using System;

namespace Autodesk.AutoCAD.Runtime
{
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    [Flags]
    public enum CommandFlags
    {
        Modal = 0,
        Transparent = 1,
        UsePickSet = 2,
        Redraw = 4,
        Session = 0x200000,
        DocExclusiveLock = 0x4000
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed partial class CommandMethodAttribute : Attribute
    {
        /// <summary>
        /// Unlike AutoCAD's attribute, this stub gives no constructor taking only a global name, so
        /// each command here must also pass its flags.
        /// </summary>
        public CommandMethodAttribute(string globalName, CommandFlags flags)
        {
            GlobalName = globalName;
            Flags = flags;
        }

        public CommandMethodAttribute(string groupName, string globalName, CommandFlags flags) : this(globalName, flags)
        {
            GroupName = groupName;
        }

        public string GroupName { get; }
        public string GlobalName { get; }
        public CommandFlags Flags { get; }
    }

    public enum ErrorStatus
    {
        OK = 0,
        NullObjectId = 5,
        UnknownHandle = 46,
        WasErased = 84,
        InvalidInput = 3,
        KeyNotFound = 37,
        FileNotFound = 87,
        NotApplicable = 4,
        InvalidExtents = 150
    }

    public partial class Exception : System.Exception
    {
        public Exception(ErrorStatus errorStatus) : base("e" + errorStatus)
        {
            ErrorStatus = errorStatus;
        }

        public ErrorStatus ErrorStatus { get; }
    }
}
