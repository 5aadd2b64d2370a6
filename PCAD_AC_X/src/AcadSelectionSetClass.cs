/*
 * Wraps a COM selection set of drawing entities. Its members fill the set by selection mode,
 * point, polygon or on-screen picking; add or remove objects; and highlight, erase or update its
 * contents. Items come back as PCAD_DB_X.AcadEntity, which ties this wrapper to that assembly.
 * Each member is an extern forwarded by the runtime to the COM object.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace PCAD_AC_X
{
	[ComImport]
	[Guid("A644053B-0C85-45FF-9A29-C5B15C42CCA1")]
	[DefaultMember("Item")]
	[ClassInterface(ClassInterfaceType.None)]
	public class AcadSelectionSetClass : IAcadSelectionSet, AcadSelectionSet, IEnumerable
	{
		/// <summary>
		/// This is the default member (DispId 0). It returns an entity type from PCAD_DB_X, not a
		/// type from this namespace.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(0)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern PCAD_DB_X.AcadEntity Item([In][MarshalAs(UnmanagedType.Struct)] object Index);

		/// <summary>
		/// The enumerator custom marshaler wraps the COM IEnumVARIANT, so foreach works over the
		/// set.
		/// </summary>
		[DispId(-4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public virtual extern IEnumerator GetEnumerator();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		public virtual extern void Highlight([In] bool bFlag);

		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Erase();

		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Update();

		/// <summary>
		/// AddItems takes one VARIANT argument, and the COM object decides how to read its
		/// contents.
		/// </summary>
		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void AddItems([In][MarshalAs(UnmanagedType.Struct)] object pSelSet);

		[DispId(8)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void RemoveItems([In][MarshalAs(UnmanagedType.Struct)] object Objects);

		[DispId(9)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Clear();

		/// <summary>
		/// Point1, Point2, FilterType and FilterData are optional object parameters. A C# caller
		/// that leaves them out passes Type.Missing, which COM interop sends as a not-supplied
		/// VARIANT.
		/// </summary>
		[DispId(10)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Select([In] PCAD_DB_X.AcSelect Mode, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Point1, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Point2, [In][Optional][MarshalAs(UnmanagedType.Struct)] object FilterType, [In][Optional][MarshalAs(UnmanagedType.Struct)] object FilterData);

		/// <summary>
		/// Point is required here, while both filter arguments stay optional.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(11)]
		public virtual extern void SelectAtPoint([In][MarshalAs(UnmanagedType.Struct)] object Point, [In][Optional][MarshalAs(UnmanagedType.Struct)] object FilterType, [In][Optional][MarshalAs(UnmanagedType.Struct)] object FilterData);

		/// <summary>
		/// PointsList carries all polygon vertices in a single VARIANT, and Mode is sent as the
		/// integer value of the PCAD_DB_X enum.
		/// </summary>
		[DispId(12)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SelectByPolygon([In] PCAD_DB_X.AcSelect Mode, [In][MarshalAs(UnmanagedType.Struct)] object PointsList, [In][Optional][MarshalAs(UnmanagedType.Struct)] object FilterType, [In][Optional][MarshalAs(UnmanagedType.Struct)] object FilterData);

		[DispId(13)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SelectOnScreen([In][Optional][MarshalAs(UnmanagedType.Struct)] object FilterType, [In][Optional][MarshalAs(UnmanagedType.Struct)] object FilterData);

		[DispId(14)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Delete();
	}
}
