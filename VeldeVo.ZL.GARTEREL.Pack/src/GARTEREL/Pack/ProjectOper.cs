/*
 * Removes a data file together with the hidden work directory derived from it.
 */
using System.IO;
using System.Runtime.CompilerServices;

using VeldeVo.ZL.Service;

namespace VeldeVo.ZL.GARTEREL.Pack
{
	public class ProjectOper : ZL.Service.ProjectOper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DeleteDataFile(string dataFile)
		{
			if(File.Exists(dataFile))
			{
				File.Delete(dataFile);
			}

			// GetPackDirectory creates the directory if missing, so DeleteDir always receives it.
			string dataPath = CellPack.GetPackDirectory(dataFile);
			if(Directory.Exists(dataPath))
			{
				ZL.Service.ProjectOper.DeleteDir(dataPath);
			}
		}
	}
}
