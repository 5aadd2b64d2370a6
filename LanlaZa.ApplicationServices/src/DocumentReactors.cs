/*
 * Declares two opaque value types that reserve fixed-size memory for native C++ classes. Each
 * declares only one private long field, so StructLayout's Size, not the field, sets how many bytes
 * an instance takes.
 */
namespace LanlaZa.ApplicationServices
{
    using LanlaZa.Colors;
    using LanlaZa.DatabaseServices;
    using LanlaZa.Geometry;
    using LanlaZa.Runtime;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Runtime.ConstrainedExecution;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Windows;
    using System.Windows.Interop;
    /// <summary>
    /// Size 0x60 makes each instance 96 bytes, though the declared field covers only the first 8.
    /// The holder below reserves 16 bytes the same way.
    /// </summary>
    [NativeCppClass, UnsafeValueType, StructLayout(LayoutKind.Sequential, Size = 0x60)]
    internal struct DocumentReactors
    {
        // Embedded members
        private long data;
    }

    /// <summary>Structure containing data for unmanaged access to a native SDK class: DocumentReactorsHolder</summary>
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 0x10)]
    internal struct DocumentReactorsHolder
    {
        // Embedded members
        private long data;
    }
}
