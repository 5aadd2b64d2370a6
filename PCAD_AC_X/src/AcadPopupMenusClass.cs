/*
 * Wraps a COM collection of popup menus so that .NET code can index it, run foreach over it, add a
 * menu by name, and insert or remove menus in the menu bar. Each member is an extern with no body,
 * and the runtime forwards every call to the COM object. Object parameters travel as VARIANTs and
 * strings as BSTRs.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace PCAD_AC_X
{
	[ComImport]
	[Guid("32D8D18F-8172-483F-B6BD-85739F26C4B5")]
	[DefaultMember("Item")]
	[ClassInterface(ClassInterfaceType.None)]
	public class AcadPopupMenusClass : IAcadPopupMenus, AcadPopupMenus, IEnumerable
	{
		/// <summary>
		/// DispId 0 marks Item as the COM default member, which matches the DefaultMember
		/// attribute. Index is sent as a VARIANT, so what it may hold is settled on the COM side.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(0)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern AcadPopupMenu Item([In][MarshalAs(UnmanagedType.Struct)] object Index);

		/// <summary>
		/// DispId -4 is the standard new-enumerator slot. The custom marshaler turns the
		/// IEnumVARIANT it returns into an IEnumerator, which is what foreach calls.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[DispId(-4)]
		public virtual extern IEnumerator GetEnumerator();

		[DispId(1610743813)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AcadPopupMenu Add([In][MarshalAs(UnmanagedType.BStr)] string MenuName);

		[DispId(1610743814)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void InsertMenuInMenuBar([In][MarshalAs(UnmanagedType.BStr)] string MenuName, [In][MarshalAs(UnmanagedType.Struct)] object Index);

		/// <summary>
		/// Index here is also a VARIANT and is passed through unchanged.
		/// </summary>
		[DispId(1610743815)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void RemoveMenuFromMenuBar([In][MarshalAs(UnmanagedType.Struct)] object Index);
	}
}
