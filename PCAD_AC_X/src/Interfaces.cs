using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace PCAD_AC_X
{
	/// <summary>
	/// Interfaces of the CAD program's COM model on which the classes' members stand; each Acad... without I is the coclass interface.
	/// </summary>
	[ComImport]
	[Guid("A020C250-5078-49E6-AA53-5CF7BDF2BE0F")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IAcadToolbars
	{
		/// <summary>
		/// Calls through an imported interface go by vtable slot in declaration order, not by name
		/// or DispId, so members must keep the COM order: inserting one shifts every later call.
		/// DispId 0 marks Item as the default member, and Index as a VARIANT accepts an int or a
		/// string.
		/// </summary>
		[DispId(0)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AcadToolbar Item([In][MarshalAs(UnmanagedType.Struct)] object Index);

		/// <summary>
		/// DispId -4 is the COM enumerator member; the custom marshaler wraps the returned
		/// IEnumVARIANT as an IEnumerator so foreach works over the toolbars.
		/// </summary>
		[DispId(-4)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		IEnumerator GetEnumerator();

		[DispId(1610743815)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AcadToolbar Add([In][MarshalAs(UnmanagedType.BStr)] string ToolbarName);
	}

	/// <summary>
	/// Adds only the CoClass link to IAcadToolbars; it must keep the same GUID so both names mean
	/// one COM interface.
	/// </summary>
	[ComImport]
	[Guid("A020C250-5078-49E6-AA53-5CF7BDF2BE0F")]
	[CoClass(typeof(AcadToolbarsClass))]
	public interface AcadToolbars : IAcadToolbars
	{
	}

	[ComImport]
	[Guid("5E9ADD92-E093-486D-872C-2B30B23E494C")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IAcadToolbar
	{
		[DispId(0)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AcadToolbarItem Item([In][MarshalAs(UnmanagedType.Struct)] object Index);

		[DispId(-4)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		IEnumerator GetEnumerator();

		/// <summary>
		/// FlyoutButton is [Optional], so C# callers may omit it and Type.Missing is sent in its
		/// place.
		/// </summary>
		[DispId(1610743829)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AcadToolbarItem AddToolbarButton([In][MarshalAs(UnmanagedType.Struct)] object Index, [In][MarshalAs(UnmanagedType.BStr)] string Name, [In][MarshalAs(UnmanagedType.BStr)] string HelpString, [In][MarshalAs(UnmanagedType.BStr)] string Macro, [In][Optional][MarshalAs(UnmanagedType.Struct)] object FlyoutButton);

		[DispId(1610743830)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AcadToolbarItem AddSeparator([In][MarshalAs(UnmanagedType.Struct)] object Index);

		/// <summary>
		/// The enum from PCAD_DB_X crosses as its integer value, so its members must keep the
		/// numbers the COM side expects.
		/// </summary>
		[DispId(1610743831)]
		void Dock([In] PCAD_DB_X.AcToolbarDockStatus Side);

		/// <summary>
		/// The order is top, then left, unlike the usual x, y order.
		/// </summary>
		[DispId(1610743832)]
		void Float([In] int top, [In] int left, [In] int NumberFloatRows);

		[DispId(1610743833)]
		void Delete();
	}

	[ComImport]
	[Guid("5E9ADD92-E093-486D-872C-2B30B23E494C")]
	[CoClass(typeof(AcadToolbarClass))]
	public interface AcadToolbar : IAcadToolbar
	{
	}

	[ComImport]
	[Guid("C4D1678A-858A-425C-A06E-337E7732ACBC")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IAcadToolbarItem
	{
		/// <summary>
		/// Both names come back through out BSTRs, which the marshaler turns into .NET strings and
		/// frees.
		/// </summary>
		[DispId(1610743821)]
		void GetBitmaps([MarshalAs(UnmanagedType.BStr)] out string SmallIconName, [MarshalAs(UnmanagedType.BStr)] out string LargeIconName);

		[DispId(1610743822)]
		void SetBitmaps([In][MarshalAs(UnmanagedType.BStr)] string SmallIconName, [In][MarshalAs(UnmanagedType.BStr)] string LargeIconName);

		[DispId(1610743823)]
		void AttachToolbarToFlyout([In][MarshalAs(UnmanagedType.BStr)] string MenuGroupName, [In][MarshalAs(UnmanagedType.BStr)] string ToolbarName);

		[DispId(1610743824)]
		void Delete();
	}

	[ComImport]
	[Guid("C4D1678A-858A-425C-A06E-337E7732ACBC")]
	[CoClass(typeof(AcadToolbarItemClass))]
	public interface AcadToolbarItem : IAcadToolbarItem
	{
	}

	[ComImport]
	[Guid("ED9F3CD1-FDBA-41BC-9A95-009AF2D2907F")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IAcadPopupMenus
	{
		[DispId(0)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AcadPopupMenu Item([In][MarshalAs(UnmanagedType.Struct)] object Index);

		[DispId(-4)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		IEnumerator GetEnumerator();

		[DispId(1610743813)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AcadPopupMenu Add([In][MarshalAs(UnmanagedType.BStr)] string MenuName);

		[DispId(1610743814)]
		void InsertMenuInMenuBar([In][MarshalAs(UnmanagedType.BStr)] string MenuName, [In][MarshalAs(UnmanagedType.Struct)] object Index);

		[DispId(1610743815)]
		void RemoveMenuFromMenuBar([In][MarshalAs(UnmanagedType.Struct)] object Index);
	}

	[ComImport]
	[Guid("ED9F3CD1-FDBA-41BC-9A95-009AF2D2907F")]
	[CoClass(typeof(AcadPopupMenusClass))]
	public interface AcadPopupMenus : IAcadPopupMenus
	{
	}

	/// <summary>
	/// Declares no members and no CoClass: a menu returned by Item or Add can be held and passed
	/// on, but nothing can be called through this type.
	/// </summary>
	[ComImport]
	[Guid("73D09690-CDF0-4E24-99B6-979526297CCD")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface AcadPopupMenu
	{
	}

	[ComImport]
	[Guid("8EB8933E-F5B5-4416-BD76-80D3AB87CFE8")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IAcadPopupMenuItem
	{
		[DispId(1610743826)]
		void Delete();
	}

	[ComImport]
	[Guid("8EB8933E-F5B5-4416-BD76-80D3AB87CFE8")]
	[CoClass(typeof(AcadPopupMenuItemClass))]
	public interface AcadPopupMenuItem : IAcadPopupMenuItem
	{
	}

	[ComImport]
	[Guid("E2463867-9A5E-461F-A4EE-F8FC7D56517C")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IAcadPreferences
	{
	}

	[ComImport]
	[Guid("E2463867-9A5E-461F-A4EE-F8FC7D56517C")]
	[CoClass(typeof(AcadPreferencesClass))]
	public interface AcadPreferences : IAcadPreferences
	{
	}

	[ComImport]
	[Guid("B0B4E27E-8D37-4EC2-9983-C05BED521B80")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IAcadPreferencesFiles
	{
		/// <summary>
		/// These members have no DispId and are reached by vtable slot, so the Application getter
		/// must stay first.
		/// </summary>
		AcadApplication Application
		{
			// The return MarshalAs sits on the getter because the property's value is that
			// accessor's return.
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		void SetProjectFilePath([In][MarshalAs(UnmanagedType.BStr)] string ProjectName, [In][MarshalAs(UnmanagedType.BStr)] string ProjectFilePath);

		/// <summary>
		/// Takes the project name and returns its path as a BSTR, turned into a .NET string.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetProjectFilePath([In][MarshalAs(UnmanagedType.BStr)] string ProjectName);
	}

	[ComImport]
	[Guid("0597555F-40D3-4E14-85C5-2F601CF0D5F7")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IAcadPreferencesDisplay
	{
		AcadApplication Application
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}

	[ComImport]
	[Guid("4A5C6F83-0F53-44B6-BCC0-9797509C7FAC")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IAcadPreferencesOpenSave
	{
		AcadApplication Application
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}

	/// <summary>
	/// Declares no members; the preferences interfaces return it from their Application getters.
	/// </summary>
	[ComImport]
	[Guid("77248495-4CE0-4EB1-AB6D-7A7204FC14A6")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface AcadApplication
	{
	}

	[ComImport]
	[Guid("E0128FD2-CB4C-4963-BC97-A790142D702D")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IAcadSelectionSet
	{
		/// <summary>
		/// Returns entities typed by PCAD_DB_X, so this interface depends on that interop assembly.
		/// </summary>
		[DispId(0)]
		[return: MarshalAs(UnmanagedType.Interface)]
		PCAD_DB_X.AcadEntity Item([In][MarshalAs(UnmanagedType.Struct)] object Index);

		[DispId(-4)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		IEnumerator GetEnumerator();

		/// <summary>
		/// bool crosses as a COM VARIANT_BOOL, which is the default for COM interfaces.
		/// </summary>
		[DispId(3)]
		void Highlight([In] bool bFlag);

		[DispId(4)]
		void Erase();

		[DispId(5)]
		void Update();

		/// <summary>
		/// pSelSet is a VARIANT, so an array of entities is passed boxed in an object.
		/// </summary>
		[DispId(7)]
		void AddItems([In][MarshalAs(UnmanagedType.Struct)] object pSelSet);

		[DispId(8)]
		void RemoveItems([In][MarshalAs(UnmanagedType.Struct)] object Objects);

		[DispId(9)]
		void Clear();

		/// <summary>
		/// Each optional point or filter argument may be left out alone; an omitted one is sent as
		/// Type.Missing.
		/// </summary>
		[DispId(10)]
		void Select([In] PCAD_DB_X.AcSelect Mode, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Point1, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Point2, [In][Optional][MarshalAs(UnmanagedType.Struct)] object FilterType, [In][Optional][MarshalAs(UnmanagedType.Struct)] object FilterData);

		[DispId(11)]
		void SelectAtPoint([In][MarshalAs(UnmanagedType.Struct)] object Point, [In][Optional][MarshalAs(UnmanagedType.Struct)] object FilterType, [In][Optional][MarshalAs(UnmanagedType.Struct)] object FilterData);

		[DispId(12)]
		void SelectByPolygon([In] PCAD_DB_X.AcSelect Mode, [In][MarshalAs(UnmanagedType.Struct)] object PointsList, [In][Optional][MarshalAs(UnmanagedType.Struct)] object FilterType, [In][Optional][MarshalAs(UnmanagedType.Struct)] object FilterData);

		[DispId(13)]
		void SelectOnScreen([In][Optional][MarshalAs(UnmanagedType.Struct)] object FilterType, [In][Optional][MarshalAs(UnmanagedType.Struct)] object FilterData);

		[DispId(14)]
		void Delete();
	}

	/// <summary>
	/// Must keep the GUID of IAcadSelectionSet so a returned set can be cast to either name.
	/// </summary>
	[ComImport]
	[Guid("E0128FD2-CB4C-4963-BC97-A790142D702D")]
	[CoClass(typeof(AcadSelectionSetClass))]
	public interface AcadSelectionSet : IAcadSelectionSet
	{
	}
}
