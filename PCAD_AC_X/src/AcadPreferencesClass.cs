/*
 * Binds one COM preferences object that serves several preference interfaces through a single
 * runtime-created instance. Three of those interfaces each declare an Application getter, so the
 * class implements each one explicitly to keep the three declarations apart.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace PCAD_AC_X
{
	[ComImport]
	[Guid("12430EFD-F033-449C-9048-4CC9B7523781")]
	[ClassInterface(ClassInterfaceType.None)]
	[DefaultMember("SupportPath")]
	public class AcadPreferencesClass : IAcadPreferences, AcadPreferences, IAcadPreferencesFiles, IAcadPreferencesDisplay, IAcadPreferencesOpenSave
	{
		/// <summary>
		/// Because this is an explicit implementation, callers reach this getter only through an
		/// IAcadPreferencesFiles reference, never through the class type.
		/// </summary>
		extern AcadApplication IAcadPreferencesFiles.Application
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetProjectFilePath([In][MarshalAs(UnmanagedType.BStr)] string ProjectName, [In][MarshalAs(UnmanagedType.BStr)] string ProjectFilePath);

		/// <summary>
		/// Both project path methods pass the project name as a BSTR, and this one returns its
		/// result as a BSTR.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetProjectFilePath([In][MarshalAs(UnmanagedType.BStr)] string ProjectName);

		extern AcadApplication IAcadPreferencesDisplay.Application
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		extern AcadApplication IAcadPreferencesOpenSave.Application
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
}
