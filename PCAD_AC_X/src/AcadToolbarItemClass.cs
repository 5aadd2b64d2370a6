/*
 * Binds a COM toolbar item. Callers can read or set its small and large icon names, attach a
 * toolbar as its flyout by menu group and toolbar name, and delete it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace PCAD_AC_X
{
	[ComImport]
	[Guid("31E9FD94-74DD-4B04-90A9-09AECEC611D2")]
	[ClassInterface(ClassInterfaceType.None)]
	public class AcadToolbarItemClass : IAcadToolbarItem, AcadToolbarItem
	{
		/// <summary>
		/// Both icon names come back through out parameters, so a single COM call returns the two
		/// values, each converted from a BSTR.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743821)]
		public virtual extern void GetBitmaps([MarshalAs(UnmanagedType.BStr)] out string SmallIconName, [MarshalAs(UnmanagedType.BStr)] out string LargeIconName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743822)]
		public virtual extern void SetBitmaps([In][MarshalAs(UnmanagedType.BStr)] string SmallIconName, [In][MarshalAs(UnmanagedType.BStr)] string LargeIconName);

		/// <summary>
		/// Both names are sent as BSTRs.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743823)]
		public virtual extern void AttachToolbarToFlyout([In][MarshalAs(UnmanagedType.BStr)] string MenuGroupName, [In][MarshalAs(UnmanagedType.BStr)] string ToolbarName);

		[DispId(1610743824)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Delete();
	}
}
