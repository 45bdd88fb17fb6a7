using System.Collections.Generic;
using System.IO;

// The managed helpers of the module (moved out of Module1.cs, whose native declarations can't compile).
internal partial class Module1
{
	/// <summary>
	/// Shifts a point from the file's own coordinates into shared coordinates by adding the file's
	/// offset. For example, with OffSetX 1000 and OffSetY -250, the point (5, 7) becomes (1005,
	/// -243).
	/// </summary>
	internal static void AddOffset(VeldeVo.MainModel.CADCal.FileRange fileRang, ref double dXValue, ref double dYValue)
	{
		// A null range, or one whose HasOffSet is false, leaves both values unchanged. The offset
		// fields are then never read, even if they are nonzero.
		if (fileRang != null && fileRang.HasOffSet)
		{
			// Both axes are updated together. Calling this twice on the same values adds the
			// offset twice.
			dXValue = fileRang.OffSetX + dXValue;
			dYValue = fileRang.OffSetY + dYValue;
		}
	}

	/// <summary>
	/// This is the inverse of AddOffset and writes through pointers. Continuing the example, (1005,
	/// -243) returns to (5, 7). Both pointers must be valid when an offset applies.
	/// </summary>
	internal static unsafe void RemoveOffset(VeldeVo.MainModel.CADCal.FileRange fileRang, double* dXValue, double* dYValue)
	{
		// The guard is the same as in AddOffset, so the add and the remove always pair up for a
		// given range.
		if (fileRang != null && fileRang.HasOffSet)
		{
			*dXValue = *dXValue - fileRang.OffSetX;
			*dYValue = *dYValue - fileRang.OffSetY;
		}
	}

	/// <summary>
	/// Returns the first range whose DWGFile equals fileName exactly, or whose file-name part does.
	/// A bare name such as "a.dwg" can therefore match a full path stored in the list. Returns null
	/// for a null list or when nothing matches.
	/// </summary>
	internal static VeldeVo.MainModel.CADCal.FileRange FindFileRange(List<VeldeVo.MainModel.CADCal.FileRange> dwgFiles, string fileName)
	{
		if (dwgFiles == null)
		{
			return null;
		}
		foreach (VeldeVo.MainModel.CADCal.FileRange range in dwgFiles)
		{
			// The == comparison is ordinal and case-sensitive, so "A.dwg" does not match "a.dwg".
			// A null element in the list throws a NullReferenceException. On .NET Framework,
			// Path.GetFileName throws if DWGFile holds invalid path characters.
			if (range.DWGFile == fileName || Path.GetFileName(range.DWGFile) == fileName)
			{
				// List order decides the result, so if two files share a name, the earlier one is
				// returned.
				return range;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the first table whose UUID equals uuid, or null if the list is null or no table
	/// matches. Duplicate ids resolve to the earliest entry.
	/// </summary>
	internal static VeldeVo.MepProject.CADCal.EquipTable FindEquipTable(List<VeldeVo.MepProject.CADCal.EquipTable> netDatas, int uuid)
	{
		if (netDatas == null)
		{
			return null;
		}
		// The count is read once, so the list must not shrink during the search. A null entry
		// throws on the UUID read.
		int count = netDatas.Count;
		for (int index = 0; index < count; index++)
		{
			VeldeVo.MepProject.CADCal.EquipTable table = netDatas[index];
			if (table.UUID == uuid)
			{
				return table;
			}
		}
		return null;
	}
}
