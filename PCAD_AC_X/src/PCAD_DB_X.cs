using System;
using System.Runtime.InteropServices;

namespace PCAD_DB_X
{
	/// <summary>
	/// An entity of the drawing, as the COM model hands it out.
	/// </summary>
	[ComImport]
	[Guid("80947DCD-C6FE-4FF8-A1A5-2AAD05305DC5")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface AcadEntity
	{
	}

	public enum AcSelect
	{
		acSelectionSetWindow = 0,
		acSelectionSetCrossing = 1,
		acSelectionSetFence = 2,
		acSelectionSetPrevious = 3,
		acSelectionSetLast = 4,
		acSelectionSetAll = 5,
		acSelectionSetWindowPolygon = 6,
		acSelectionSetCrossingPolygon = 7
	}

	public enum AcToolbarDockStatus
	{
		acToolbarDockTop = 0,
		acToolbarDockBottom = 1,
		acToolbarDockLeft = 2,
		acToolbarDockRight = 3,
		acToolbarFloating = 4
	}
}
