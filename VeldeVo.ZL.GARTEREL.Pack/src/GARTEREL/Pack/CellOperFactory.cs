/*
 * Resolves the IPMCell registered under "ZL", derives a data path from the database file and cell
 * path, and returns a CellOper already opened on that path.
 */
using System.Runtime.CompilerServices;

using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Core.AOP;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.Library;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.Service;

namespace VeldeVo.ZL.GARTEREL.Pack
{
	public class CellOperFactory
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ICellOper GetCellOper(string dbFile, string cellPath)
		{
			IPMCell container = AopClassBuilder.GetInstance().ResolveNamed<IPMCell>("ZL");
			string dataPath = ProjectOper.GetDataPath(dbFile, cellPath);
			ICellOper cellOper = new CellOper(container);
			cellOper.Open(dataPath);
			return cellOper;
		}
	}
}
