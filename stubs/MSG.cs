// Stand-in for System.Windows.Interop.MSG of WindowsBase, whose Mono version throws on every member:
// compiled into LanlaZa.ApplicationServices in its place, with only the members called.
using System;

namespace System.Windows.Interop
{
    public struct MSG
    {
        public int message { get; set; }
        public IntPtr wParam { get; set; }
    }
}
