using VeldeVo.ZL.DBSqlite.DbContexts.CellConfig;
namespace VeldeVo.ZL.GARTEREL.Pack
{
    public interface ICellConfig
    {
        /// <summary>
        /// open a sqlite dbfile
        /// </summary>
        /// <param name="dbname">
        /// dbfilename
        /// </param>
        void Open(string dbname);

        /// <summary>
        /// Releases the store; Open must run again before DbMge or DbFile can be used.
        /// </summary>
        void Dispose();

        void Close();

        /// <summary>
        /// 当前工作文件
        /// </summary>
        string DbFile { get; }

        ICellConfigMge DbMge { get; set; }

    }
}
