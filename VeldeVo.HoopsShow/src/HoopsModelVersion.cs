using VeldeVo.TORMEZO.Data;

namespace VeldeVo.TORMEZO.HoopsShow
{
    /// <summary>
    /// The version that picks a model's viewer in HoopViewProxy: below 2 the legacy viewer, 2 or
    /// above the current one.
    /// </summary>
    public static class HoopsModelVersion
    {
        public static double Get(DbHelper db)
        {
            DaoProjectCode dao = new DaoProjectCode(db);
            // A recorded version below 2 is upgraded when the file has the showenttable table; for
            // example, a file stored as version 1 that contains it opens in the current viewer.
            double ver = dao.GetModelVersion();
            if (ver < 2)
            {
                if (db.IsExist("showenttable"))
                {
                    ver = 2;
                }
            }
            return ver;
        }
    }
}
