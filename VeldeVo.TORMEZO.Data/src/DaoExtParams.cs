/*
 * Keeps named text settings in the SimExtParams table, one row per name: CreateSimExtParamsTable
 * makes the table, SetParamValue writes a value and GetParamValue reads it back, all through the
 * DbHelper given to the constructor.
 */
namespace VeldeVo.TORMEZO.Data
{
    public class DaoExtParams : DaoBasic
    {
        public DaoExtParams(DbHelper dbhepler)
        {
            _dbHelper = dbhepler;
        }

        public void CreateSimExtParamsTable()
        {
            string sql = @"
                                CREATE TABLE SimExtParams (
                                      parmName  TEXT PRIMARY KEY NOT NULL,
                                      parmvalue TEXT
                                );";

            ExecuteNonQuery(sql);
        }

        public string GetParamValue(string paramName)
        {
            // parmName is the table's primary key, so at most one row can match the lookup.
            string sql = @"select parmvalue from SimExtParams where parmName=@parmName";
            var dParams = new System.Data.Common.DbParameter[]
            {
                _dbHelper.GetParam2("@parmName", paramName)
            };
            return ExecuteStringScalar(sql, dParams);
        }

        public void SetParamValue(string paramName,string value)
        {
            // Deleting and then inserting keeps exactly one row per name; both statements sit in
            // one command text and share the same bound @parmName.
            string sql = @"delete from SimExtParams where parmName=@parmName;
                          insert into SimExtParams(parmName,parmvalue) values(@parmName,@parmvalue)";
            var dParams = new System.Data.Common.DbParameter[]
            {
                _dbHelper.GetParam2("@parmName", paramName),
                    _dbHelper.GetParam2("@parmvalue", value)
            };
            ExecuteNonQuery(sql, dParams);
        }
    }
}
