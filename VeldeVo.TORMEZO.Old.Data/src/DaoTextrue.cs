using System.Data;
using System.Data.Common;
using VeldeVo.TORMEZO.Data;

namespace VeldeVo.TORMEZO.Old.Data
{
    /// <summary>
    /// 模型中的贴图文件：Textrue(ID, FileName, FilePath, FileData)，FilePath相对于模型所在目录
    /// </summary>
    public class DaoTextrue : DaoBasic
    {
        public DaoTextrue(DbHelper dbHelper)
        {
            this._dbHelper = dbHelper;
            this._tableName = "Textrue";
            this._primaryKey = "ID";
        }

        public bool IsExitTextrue()
        {
            return _dbHelper.IsExist(_tableName);
        }

        /// <summary>
        /// 读取所有贴图，第4列(序号3)为文件内容
        /// </summary>
        public DbDataReader GetTexturs(DbConnection conn)
        {
            return _dbHelper.ExecuteReader(conn, CommandType.Text, "select ID, FileName, FilePath, FileData from Textrue");
        }
    }
}
