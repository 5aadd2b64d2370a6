/*
 * Wraps the COM collection of toolbars. Item looks up a toolbar through a VARIANT index and is the
 * default member, GetEnumerator supports foreach through the enumerator custom marshaler, and Add
 * takes a BSTR name. No member has a body, because the runtime supplies the COM object and
 * forwards each call to it.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace PCAD_AC_X
{
	[ComImport]
	[DefaultMember("Item")]
	[Guid("B6744CCB-20C9-4444-B917-B6A1678B9735")]
	[ClassInterface(ClassInterfaceType.None)]
	public class AcadToolbarsClass : IAcadToolbars, AcadToolbars, IEnumerable
	{
		[DispId(0)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AcadToolbar Item([In][MarshalAs(UnmanagedType.Struct)] object Index);

		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[DispId(-4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern IEnumerator GetEnumerator();

		/// <summary>
		/// The result comes back as an AcadToolbar interface reference.
		/// </summary>
		[DispId(1610743815)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AcadToolbar Add([In][MarshalAs(UnmanagedType.BStr)] string ToolbarName);
	}
}
