/*
 * Manages the project-data table and installs SQLite triggers on it that log changes into a
 * companion table, named by appending LOG to the table name, and remove dependent rows. The public
 * CreateTrigger and DropTrigger pass this table's name to base-class overloads, and the protected
 * overrides build and run the trigger SQL. Each override first drops any trigger of the same name,
 * so the IF NOT EXISTS clause never keeps an outdated definition.
 */
using VeldeVo.ZL.Entity.Entities.Project;
using System.Data.Entity;
using System.Linq;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    public class ProjectDatasMge : DbOperationBase<string, DbProjectDatas>, IProjectDatasMge, ITableOperationBase<string, DbProjectDatas>, IProjectTrigger
    {
        public ProjectDatasMge(IQueryable<DbProjectDatas> datas, DbContext context): base(datas, context)
        { 
        }

        public  void CreateTrigger()
        {
            CreateTrigger(this.TableName);
        }
        public  void DropTrigger()
        {
            DropTrigger(this.TableName);
        }

  
        /// <summary>
        /// Builds a BEFORE INSERT trigger that writes one log row holding the trigger name, the
        /// current timestamp, the action INSERT and the new row's ID; for a table named T the row
        /// goes to TLOG.
        /// </summary>
        protected override void CreateInsertTrigger(string triggerName, string dTableName)
        {
            this.PerformDropTrigger(triggerName);

            // Trigger and table names are spliced into the SQL text rather than bound as
            // parameters, so they must already be valid identifiers.
            var text = string.Format(@"CREATE TRIGGER IF NOT EXISTS {0} BEFORE INSERT ON {1}
                                                BEGIN 
                                                 INSERT INTO {2}LOG(DTABLENAME, LOGDATE, ACTIONTYPE, RECORDID) values ('{0}', current_timestamp, 'INSERT', new.ID);
                                                END;", triggerName, dTableName, dTableName);
            Context.Database.ExecuteSqlCommand(text);
        }

        /// <summary>
        /// Before a row is deleted, this variant removes its rows in the EXTENSIONS companion table
        /// and the rows of this same table whose FATHERID equals the deleted ID, without logging
        /// anything.
        /// </summary>
        protected override void CreateDeleteTriggerForNoData(string triggerName, string dTableName)
        {
            this.PerformDropTrigger(triggerName);

            var text = string.Format(@"CREATE TRIGGER IF NOT EXISTS {0} BEFORE DELETE ON {1}
                                                BEGIN
                                                DELETE from {2}EXTENSIONS where FATHERID=old.ID;
                                                DELETE from {3} Where FATHERID=old.ID;
                                                END;", triggerName, dTableName, dTableName, dTableName);
            Context.Database.ExecuteSqlCommand(text);
        }

        /// <summary>
        /// Works like the variant above, but first copies every listed column of the deleted row
        /// into the LOG table with action DELETE, so the row's content stays in the log after the
        /// cascade.
        /// </summary>
        protected override void CreateDeleteTriggerForExistData(string triggerName, string dTableName)
        {
            this.PerformDropTrigger(triggerName);

            var text = string.Format(@"CREATE TRIGGER IF NOT EXISTS {0} BEFORE DELETE ON {1}
                                                BEGIN 
                                                INSERT INTO {2}LOG(DTABLENAME, LOGDATE, ACTIONTYPE, RECORDID, DATASVERSION, DATASHAPE, DATASLENGTH, DATACONTENT,DATASHA, FIELDS, EXTENSIONS, RELSENITIVE, STATUS, PATH, TAGNAMES, CREATEDATE, MODIFYDATE, FATHERID) values ('{0}', current_timestamp, 'DELETE', old.ID, old.VERSION, old.DATASHAPE, old.DATASLENGTH, old.DATACONTENT,old.DATASHA, old.FIELDS, old.EXTENSIONS, old.RELSENITIVE, old.STATUS, old.PATH, old.TAGNAMES, old.CREATEDATE, old.MODIFYDATE, old.FATHERID);
                                                DELETE from {3}EXTENSIONS where FATHERID=old.ID;
                                                DELETE from {4} Where FATHERID=old.ID;
                                                END;", triggerName, dTableName, dTableName, dTableName, dTableName);
            Context.Database.ExecuteSqlCommand(text);
        }

    }
}
