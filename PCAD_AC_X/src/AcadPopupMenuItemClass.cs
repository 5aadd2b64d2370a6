/*
 * Binds a popup menu item to its COM object, and the runtime forwards its one declared member,
 * Delete, to that object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace PCAD_AC_X
{
	[ComImport]
	[Guid("5AE64E18-2D3E-4A9A-A4C5-6982B301EAE0")]
	[ClassInterface(ClassInterfaceType.None)]
	public class AcadPopupMenuItemClass : IAcadPopupMenuItem, AcadPopupMenuItem
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743826)]
		public virtual extern void Delete();
	}
}
