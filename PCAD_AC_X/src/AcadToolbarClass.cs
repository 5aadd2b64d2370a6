/*
 * Wraps a COM toolbar as an indexable, enumerable collection of toolbar items. Members insert
 * buttons and separators at a position, dock or float the toolbar, and delete it. Every call goes
 * through an extern member straight to the COM object, and Index arguments travel as VARIANTs.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace PCAD_AC_X
{
	[ComImport]
	[Guid("FB9DEF92-0A27-4C7D-B621-D4DEC1B50178")]
	[DefaultMember("Item")]
	[ClassInterface(ClassInterfaceType.None)]
	public class AcadToolbarClass : IAcadToolbar, AcadToolbar, IEnumerable
	{
		[DispId(0)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AcadToolbarItem Item([In][MarshalAs(UnmanagedType.Struct)] object Index);

		[DispId(-4)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern IEnumerator GetEnumerator();

		/// <summary>
		/// Index is a VARIANT position, and Name, HelpString and Macro are BSTRs. FlyoutButton may
		/// be omitted, in which case C# passes Type.Missing.
		/// </summary>
		[DispId(1610743829)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AcadToolbarItem AddToolbarButton([In][MarshalAs(UnmanagedType.Struct)] object Index, [In][MarshalAs(UnmanagedType.BStr)] string Name, [In][MarshalAs(UnmanagedType.BStr)] string HelpString, [In][MarshalAs(UnmanagedType.BStr)] string Macro, [In][Optional][MarshalAs(UnmanagedType.Struct)] object FlyoutButton);

		/// <summary>
		/// AddSeparator takes the same VARIANT position as AddToolbarButton and returns the new
		/// item through its interface.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743830)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AcadToolbarItem AddSeparator([In][MarshalAs(UnmanagedType.Struct)] object Index);

		/// <summary>
		/// Side is an enum from PCAD_DB_X, marshalled as its underlying integer.
		/// </summary>
		[DispId(1610743831)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Dock([In] PCAD_DB_X.AcToolbarDockStatus Side);

		/// <summary>
		/// The top, left and row count values are plain 32-bit integers passed by value, with no
		/// VARIANT wrapping.
		/// </summary>
		[DispId(1610743832)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Float([In] int top, [In] int left, [In] int NumberFloatRows);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743833)]
		public virtual extern void Delete();
	}
}
