/*
 * Writes and reads work segment data through DbHelper and DAO classes, together with a
 * length-prefixed binary file parsed by CPmArchiveBase. NewWorkSegment and CopyFloor each create
 * component and BasementEnt_X rows inside one transaction. SaveDivideWorkSegmentResult and
 * SavePreProcResult both read beforecalbasement.dat from the application directory as blocks, each
 * a 4-byte length followed by a body. Every body holds floors, and every floor holds components.
 * The first method inserts or updates per-floor work segment rows, using MD5 to detect changes.
 * The second writes rows to a slave database and then deletes the file, so a later read of that
 * file fails and is only logged. GenEntAndWSegRes attaches the model and slave databases to a
 * business connection and builds result tables from component types loaded from
 * Config/ComType.xml.
 */
using VeldeVo.TORMEZO.Old.HoopsShow.Common;
using VeldeVo.TORMEZO.Old.HoopsShow.WinMessages;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.IO;
using VeldeVo.Log;
using VeldeVo.Common.MFCDll;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Model
{
    using VeldeVo.TORMEZO.Old.Data;

    public class WorkSegmentService
    {
        /// <summary>
        /// Model database helper, used by most methods here.
        /// </summary>
        protected DbHelper _modelDbHelper = null;

        /// <summary>
        /// Business database helper, used only by GenEntAndWSegRes.
        /// </summary>
        protected DbHelper _businessDbHelper = null;

        /// <summary>
        /// Config folder and file name, joined to the application base directory by LoadComTypes.
        /// </summary>
        private static readonly string CONFIG_DIR_NAME = "Config";

        private static readonly string COMTYPE_FILE_NAME = "ComType.xml";

        /// <summary>
        /// Progress callback that SavePreProcResult calls with the body bytes consumed so far and
        /// the total file length.
        /// </summary>
        public delegate void SetSaveProgress(long state, long total);

        /// <summary>
        /// Stores both helpers without checking them, so a null helper fails only when a method
        /// uses it.
        /// </summary>
        public WorkSegmentService(DbHelper modelHelper, DbHelper businessHelper)
        {
            _modelDbHelper = modelHelper;
            _businessDbHelper = businessHelper;
        }

        /// <summary>
        /// 新建施工段
        /// </summary>
        public bool NewWorkSegment(int floorId, string name,MajorType majorType,string entInfo)
        {
            // Opens a model connection and a transaction, and gives that transaction to both DAOs
            // so both inserts commit or fail together.
            using (DbConnection conn = _modelDbHelper.CreateConnection())
            {
                if (conn.State == System.Data.ConnectionState.Closed)
                    conn.Open();
                using (DbTransaction trans = conn.BeginTransaction())
                {
                    DaoComponents compDao = new DaoComponents(_modelDbHelper);
                    compDao.DbTrans = trans;
                    var binDao = new DaoBasementEntX(_modelDbHelper);
                    binDao.DbTrans = trans;
                    try
                    {
                        var com = new ModelComponents();
                        // The new ID is the current maximum components.id plus one. For example, a
                        // maximum of 41 gives 42, which is also used as ShowID and as the
                        // BasementEnt_X ComID.
                        int tmpId = compDao.GetMaxNum("id", "components");
                        tmpId++;
                        com.ID = tmpId;
                        com.ComName = name;
                        // Installation maps to type 5001 and every other major type maps to 818;
                        // GetWorkSegments turns these two codes back into parent groups 3 and 1.
                        com.ComType = majorType == MajorType.Installation ? 5001 : 818;
                        com.FloorID = floorId;
                        com.ShowID = tmpId;
                        com.EditMode = 0;
                        compDao.Add(com);
                        var bndModel = new ModelBasementEntX();
                        // The BasementEnt_X row gets its own max-plus-one ID, separate from the
                        // component ID.
                        int binTmpId = compDao.GetMaxNum("id", "BasementEnt_X");
                        binTmpId++;
                        bndModel.ID = binTmpId;
                        bndModel.ComID = tmpId;
                        bndModel.FloorID = floorId;
                        bndModel.EntInfo = entInfo;
                        bndModel.ComName = name;
                        binDao.Add(bndModel);
                        // The commit happens only after both inserts, so a failure in either one
                        // leaves neither row.
                        trans.Commit();
                        return true;
                    }
                    catch(Exception ex)
                    {
                        // A failure is rolled back and logged, and the caller gets false instead
                        // of an exception.
                        trans.Rollback();
                        PmLog.Instance.Error(typeof(WorkSegmentService), ex);
                    }
                    return false;
                    
                }
                
            }
        }

        /// <summary>
        /// On each target floor, replaces the components of the given type with copies of those on
        /// the current floor, along with their BasementEnt_X rows, all in one transaction. Errors
        /// are logged and rethrown, so the method either returns true or throws.
        /// </summary>
        public bool CopyFloor(int curfloorid, int ComType, List<int> targetFloorIDs)
        {
            try
            {
                using (DbConnection conn = _modelDbHelper.CreateConnection())
                {
                    if (conn.State == System.Data.ConnectionState.Closed)
                        conn.Open();
                    using (DbTransaction trans = conn.BeginTransaction())
                    {
                        DaoComponents compdao = new DaoComponents(_modelDbHelper);
                        DaoBasementEntX ents = new DaoBasementEntX(_modelDbHelper);
                        compdao.DbTrans = trans;
                        ents.DbTrans = trans;

                        // The source components are read once, before any target floor is cleared.
                        List<ModelComponents> segcoms = compdao.GetSegmentComponents(curfloorid, ComType);
                        foreach (var newfloorid in targetFloorIDs)
                        {
                            // Each target floor is cleared first: its components of this type, and
                            // its BasementEnt_X rows selected only by FloorID.
                            compdao.DelComponent(newfloorid, ComType);
                            ents.DelByField("FloorID", newfloorid);
                            foreach (var curcom in segcoms)//复制构件到其他楼层
                            {
                                var curcomid = curcom.ID;
                                // The byte array fields are cloned so the copy has its own
                                // buffers. ID and FloorID still hold the source values, and the
                                // target floor is passed to CopyFloorCom separately, which returns
                                // the new component ID.
                                ModelComponents newcom = new ModelComponents()
                                {
                                    Bz = curcom.Bz,
                                    ComName = curcom.ComName,
                                    ComParms = curcom.ComParms?.Clone() as byte[],
                                    ComType = curcom.ComType,
                                    EditMode = curcom.EditMode,
                                    FloorID = curcom.FloorID,
                                    ID = curcom.ID,
                                    NewID = curcom.NewID,
                                    QddeData = curcom.QddeData?.Clone() as byte[],
                                    ShowID = curcom.ShowID,
                                    VctorParms = curcom.VctorParms?.Clone() as byte[],
                                    Volume = curcom.Volume
                                };
                                int newcomid = compdao.CopyFloorCom(newcom, newfloorid);
                                // Copies the BasementEnt_X data from the old component to the new
                                // one, using the old and new IDs and floors.
                                ents.CopyFloorBasementEntX(curfloorid, curcomid, newcomid, newfloorid);
                            }
                        }
                        trans.Commit();
                        return true;
                    }
                }
            }
            catch(Exception ex)
            {
                PmLog.Instance.Error(typeof(WorkSegmentService), ex);
                throw;
            }

        }
        /// <summary>
        /// Returns the ObjIDs of sim floor components that match the given floors and types, as
        /// strings. A null result from the DAO becomes an empty list.
        /// </summary>
        public List<string> GetComponents(List<int> FloorIDs, List<int> ComTypes)
        {
            DaoSimFloorX daoSimFloor = new DaoSimFloorX(_modelDbHelper);

            List<ModelSimFloorX> comObjIDs = daoSimFloor.GetSimFloorCompent(FloorIDs, ComTypes);

            if (comObjIDs == null)
            {
                return new List<string>();
            }
            return comObjIDs.Select(item => item.ObjID.ToString()).ToList();
        }

        /// <summary>
        /// 保存切分施工段的结果
        /// </summary>
        public void SaveDivideWorkSegmentResult(List<ItemObject> floorIDs)
        {
            // Maps each key "ObjID_WorkSegmentID" to its stored MD5 across all the given floors. A
            // key repeated on two floors makes Add throw outside the try block, so the exception
            // reaches the caller.
            Dictionary<string, string> dicObj = new Dictionary<string, string>();
            // Starts at 1 and rises to the highest existing row ID. New rows are then numbered
            // from maxId + 1.
            int maxId = 1;
            DaoSimFloorEntWorkSegment daoFloorEnt = new DaoSimFloorEntWorkSegment(_modelDbHelper);

            foreach (ItemObject itemObj in floorIDs)
            {
                string tableName = string.Format("SimFloorEnt_WorkSegment_{0}", itemObj.ItemID);
                // A floor with no table gets one created and adds no existing keys.
                if (!_modelDbHelper.IsExist(tableName))
                {
                    daoFloorEnt.CreateTable(itemObj.ItemID);
                    continue;
                }

                List<ModelSimFloorEntWorkSegment> compIDs = daoFloorEnt.GetAllItem(itemObj.ItemID);
                foreach (var item in compIDs)
                {
                    dicObj.Add(string.Format("{0}_{1}", item.ObjID,item.WorkSegmentID), item.MD5);
                    maxId = Math.Max(maxId, item.ID);
                }
            }

            byte[] buf = null;

            try
            {
                string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                       "beforecalbasement.dat");

                // Each block is a 4-byte length followed by that many bytes. The length is decoded
                // through CPmArchiveBase, the same reader used for the body.
                using (FileStream fs = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    byte[] sizeBuffer = new byte[4];
                    while (fs.Read(sizeBuffer, 0, 4) == 4)
                    {
                        CPmArchiveBase archive = new CPmArchiveBase();
                        archive.AddData(sizeBuffer, sizeBuffer.Length);
                        archive.SeekToStart();
                        int totalBufSize = 0;
                        archive.ReadData(ref totalBufSize);
                        archive.Dispose();

                        buf = new byte[totalBufSize];
                        // A block whose body is shorter than its declared length is skipped, and
                        // the next header read at the end of the file stops the loop.
                        if (fs.Read(buf, 0, totalBufSize) == totalBufSize)
                        {
                            // maxId is passed by ref so IDs keep rising from one block to the
                            // next.
                            CommitDivideWorkSegmentResult(buf, dicObj, ref maxId);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Every error, including a missing file, is logged and swallowed. Blocks committed
                // earlier stay in place.
                PmLog.Instance.Error(typeof(WorkSegmentService), "SaveDivideWorkSegmentResult");
                PmLog.Instance.Error(typeof(WorkSegmentService), ex);
            }
        }

        /// <summary>
        /// Builds a System.Data.SQLite helper by adding the file path directly to "Data source=".
        /// </summary>
        private DbHelper GetDbHelper(string modelDbFile)
        {
            //获取连接字符串
            string connStr = "Data source=" + modelDbFile;

            return new DbHelper("System.Data.SQLite", connStr);
        }

        /// <summary>
        /// Parses one block. The header is a short, an int, a GB2312 string and a floor count. Then
        /// each floor gives its ID, component count, type and GB2312 label, and each component
        /// gives a tag, a segment ID, a byte length and that many bytes. Every field must be read
        /// in this order, or all later reads are misaligned.
        /// </summary>
        private void CommitDivideWorkSegmentResult(byte[] buf,Dictionary<string,string> dicObj, ref int maxId)
        {
            var msgHelper = MessageHelper.GetInstance();
            CPmArchiveBase archive = new CPmArchiveBase(10000);

            try
            {
                archive.AddData(buf, buf.Length);
                archive.SeekToStart();

                short projParam = 0;
                int pipeNum = 0;
                string basePt0 = string.Empty;
                archive.ReadData(ref projParam);
                archive.ReadData(ref pipeNum);
                msgHelper.GetGb2312Data(archive, ref basePt0);

                int nfloorNum = 0;
                archive.ReadData(ref nfloorNum);

                using (DbConnection conn = _modelDbHelper.CreateConnection())
                {
                    if (conn.State == System.Data.ConnectionState.Closed)
                        conn.Open();

                    DaoSimFloorEntWorkSegment daoSimFloorEnt = new DaoSimFloorEntWorkSegment(_modelDbHelper);
                    // One model object is reused and overwritten for every row.
                    ModelSimFloorEntWorkSegment model = new ModelSimFloorEntWorkSegment();

                    using (DbTransaction trans = conn.BeginTransaction())
                    {
                        daoSimFloorEnt.DbTrans = trans;
                        try
                        {
                            int floorID = 0;
                            int numComs = 0;
                            int comType = 0;
                            string labelStr = string.Empty;
                            int tag = 0;
                            int workSegmentID = 0;
                            int entBufLen = 0;

                            for (int i = 0; i < nfloorNum; i++)//依次处理楼层
                            {
                                archive.ReadData(ref floorID);
                                archive.ReadData(ref numComs);
                                archive.ReadData(ref comType);    //组件类型ID

                                msgHelper.GetGb2312Data(archive, ref labelStr);

                                for (int j = 0; j < numComs; j++)//依次处理楼层下的所有组件
                                {
                                    archive.ReadData(ref tag);
                                    archive.ReadData(ref workSegmentID);
                                    archive.ReadData(ref entBufLen);

                                    byte[] buf2 = new byte[entBufLen];
                                    archive.ReadData(buf2, (uint)entBufLen);

                                    // Builds the same key format as dicObj. For example, label
                                    // "1205" with segment 3 gives "1205_3".
                                    string subObjID = string.Format("{0}_{1}", labelStr, workSegmentID);

                                    string md5 = GetMD5(buf2);

                                    // The label must be integer text. Otherwise Convert throws,
                                    // and the whole block's transaction is rolled back.
                                    model.ObjID = Convert.ToInt32(labelStr);
                                    model.WorkSegmentID = workSegmentID;
                                    model.SubObjID = subObjID;
                                    model.Tag = tag;
                                    model.EntInfo = buf2;
                                    model.MD5 = md5;

                                    // A known key is updated only when its MD5 changed, and is
                                    // skipped otherwise. An unknown key is inserted with the next
                                    // ID.
                                    if (dicObj.ContainsKey(subObjID))
                                    {

                                        string newMd5 = dicObj[subObjID];
                                        if (!md5.Equals(newMd5))
                                        {
                                            daoSimFloorEnt.UpdateData(model, floorID);
                                        }
                                        continue;
                                    }
                                    maxId += 1;
                                    model.ID = maxId;
                                    daoSimFloorEnt.Add(model, floorID);
                                }
                            }

                            trans.Commit();
                            PmLog.Instance.Debug(typeof(WorkSegmentService), string.Format("保存施工段切分数据成功！{0}", maxId));
                        }
                        catch (Exception)
                        {
                            // Rolls back, logs and rethrows. maxId keeps the increments made for
                            // the rolled-back rows, so later blocks continue numbering after them.
                            trans.Rollback();
                            PmLog.Instance.Error(typeof(WorkSegmentService), string.Format("保存施工段切分数据失败！{0}", maxId));
                            throw;
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The archive is disposed whether parsing succeeded or failed.
                archive.Dispose();
            }


        }

        /// <summary>
        /// 切分施工段完成回调
        /// 生成本次切分的构件表
        /// </summary>
        public DbHelper SavePreProcResult(string slavePath, string modelPath, IEnumerable<ItemObject> floors, bool isNeedProcessWorkseg, SetSaveProgress setSaveProgress)
        {
            // A single counter is shared by every block through ref. Each row takes the current
            // value, which then goes up by one.
            int maxid = 1;
            // The slave helper is the one returned to the caller when the method succeeds.
            var slaveHelper = GetDbHelper(slavePath);
            bool result = true;
            DaoSimFloorEntSlave daoSlave = new DaoSimFloorEntSlave(slaveHelper);
            // The model database is used here only to check which SimFloorEnt tables exist.
            DaoSimFloorEntX daoSimFloorEnt = new DaoSimFloorEntX(GetDbHelper(modelPath));
            string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "beforecalbasement.dat");
            try
            {
                foreach (ItemObject itemObj in floors)
                {
                    // Creates a slave table for each floor that has a model table but no slave
                    // table yet. "AllFloor" is handled the same way just below.
                    if (daoSimFloorEnt.IsExistSimFloorEnt(itemObj.ItemID.ToString()) && !daoSlave.IsExistSimFloorSlaveEnt(itemObj.ItemID.ToString()))
                    {
                        daoSlave.CreateSimFloorEntTable(itemObj.ItemID.ToString());
                    }
                }

                if (daoSimFloorEnt.IsExistSimFloorEnt("AllFloor") && !daoSlave.IsExistSimFloorSlaveEnt("AllFloor"))
                {
                    daoSlave.CreateSimFloorEntTable("AllFloor");
                }

                using (FileStream fs = File.Open(filePath, FileMode.Open, FileAccess.Read))
                {
                    byte[] sizeBuffer = new byte[4];
                    long currentBufSize = 0;
                    // The total is the whole file length, including the 4-byte headers, while the
                    // progress counts only bodies. For example, two 100-byte blocks make a
                    // 208-byte file, and progress ends at 200/208.
                    long totalSize = fs.Length;
                    while (fs.Read(sizeBuffer, 0, 4) == 4)
                    {
                        CPmArchiveBase archive = new CPmArchiveBase();
                        archive.AddData(sizeBuffer, sizeBuffer.Length);
                        archive.SeekToStart();
                        int totalBufSize = 0;
                        archive.ReadData(ref totalBufSize);
                        archive.Dispose();

                        byte[] buf = new byte[totalBufSize];

                        currentBufSize += totalBufSize;
                        // Progress is reported before the body is read, so it already counts a
                        // block that might still be skipped.
                        setSaveProgress(currentBufSize, totalSize);
                        if (fs.Read(buf, 0, totalBufSize) == totalBufSize)
                        {
                            // Each block is saved in its own transaction, so blocks before a
                            // failing one stay committed.
                            SaveResultRecords(slaveHelper, buf, isNeedProcessWorkseg, ref maxid);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Logs and rethrows. The finally block still deletes the input file.
                result = false;
                PmLog.Instance.Error(typeof(WorkSegmentService), ex);
                throw;
            }
            finally
            {
                // The input file is deleted on success and on failure alike, so it can be consumed
                // only once.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }

            return result ? slaveHelper : null;
        }

        /// <summary>
        /// Parses one block, in the same field order as CommitDivideWorkSegmentResult, into the
        /// slave database inside one transaction.
        /// </summary>
        private void SaveResultRecords(DbHelper dbSlaveHelper, byte[] buf, bool isNeedProcessWorkseg, ref int maxid)
        {
            DaoSimFloorEntSlave daoFloorEntSlave = new DaoSimFloorEntSlave(dbSlaveHelper);
            MessageHelper msgHelper = MessageHelper.GetInstance();
            CPmArchiveBase archive = new CPmArchiveBase(10000);
            DbTransaction trans = null;

            using (DbConnection slaveConn = dbSlaveHelper.CreateConnection())
            {
                if (!(slaveConn.State == System.Data.ConnectionState.Open))
                    slaveConn.Open();

                using (trans = slaveConn.BeginTransaction())
                {
                    try
                    {
                        daoFloorEntSlave.DbTrans = trans;

                        archive.AddData(buf, buf.Length);
                        archive.SeekToStart();

                        short projParam = 0;
                        int pipeNum = 0;
                        string basePt0 = string.Empty;
                        archive.ReadData(ref projParam);
                        archive.ReadData(ref pipeNum);
                        msgHelper.GetGb2312Data(archive, ref basePt0);

                        int nfloorNum = 0;
                        archive.ReadData(ref nfloorNum);

                        ModelSimFloorEntX model = new ModelSimFloorEntX();
                        int floorID = 0;
                        int numComs = 0;
                        int comType = 0;
                        string labelStr = string.Empty;
                        int tag = 0;
                        int workSegmentID = 0;
                        int entBufLen = 0;

                        //系统坐标转换基点
                        model.BasePoint = basePt0;
                        // Defaults are rev 1, delRev 0 and majorType 0. They are not reset between
                        // floors, so a label that does not split into five parts keeps the
                        // previous floor's values.
                        int rev = 1;
                        int delRev = 0;
                        int majorType = 0;
                        for (int i = 0; i < nfloorNum; i++)
                        {
                            archive.ReadData(ref floorID);
                            archive.ReadData(ref numComs);
                            archive.ReadData(ref comType);

                            msgHelper.GetGb2312Data(archive, ref labelStr);

                            // A floor with an empty label has its components read and discarded,
                            // so the archive position still lines up with the following data.
                            if (string.IsNullOrEmpty(labelStr))
                            {
                                for (int j = 0; j < numComs; j++)
                                {
                                    archive.ReadData(ref tag);
                                    archive.ReadData(ref workSegmentID);
                                    archive.ReadData(ref entBufLen);
                                    archive.ReadData(new byte[entBufLen], (uint)entBufLen);
                                }
                                continue;
                            }

                            // The label is split on '_'. For example, "a_12_0_2_1" gives ObjID 12,
                            // DelRev 0, Rev 2 and MajorType 1, and its first part is not used.
                            string[] labelStrs = labelStr.Split('_');
                            if (labelStrs.Length == 5)
                            {
                                rev = Convert.ToInt32(labelStrs[3]);
                                delRev = Convert.ToInt32(labelStrs[2]);
                                majorType = Convert.ToInt32(labelStrs[4]);
                            }

                            for (int j = 0; j < numComs; j++)
                            {
                                archive.ReadData(ref tag);
                                archive.ReadData(ref workSegmentID);
                                archive.ReadData(ref entBufLen);

                                byte[] buf2 = new byte[entBufLen];
                                archive.ReadData(buf2, (uint)entBufLen);

                                // Part 1 is read even when the label does not have five parts. A
                                // label with no '_' throws here and rolls back the block.
                                model.ObjID = Convert.ToInt32(labelStrs[1]);
                                model.Tag = tag;
                                model.EntInfo = buf2;
                                model.FloorID = floorID;
                                model.ComType = comType;
                                // Unlike CommitDivideWorkSegmentResult, this starts from maxid
                                // itself. Starting at 1 with three components gives IDs 1, 2 and
                                // 3, and the next block starts at 4.
                                model.ID = maxid;
                                // Segment IDs of zero or below are stored as 0.
                                model.WorkSegmentID = workSegmentID <= 0 ? 0 : workSegmentID;
                                model.DelRev = delRev;
                                model.Rev = rev;
                                model.MajorType = majorType;
                                daoFloorEntSlave.SavePreProcResult(isNeedProcessWorkseg, model);
                                maxid += 1;
                            }
                        }
                        trans.Commit();
                    }
                    catch (Exception ex)
                    {
                        // Rolls back, logs and rethrows. The finally block still disposes the
                        // archive.
                        trans.Rollback();
                        PmLog.Instance.Error(typeof(WorkSegmentService), ex);
                        throw ex;
                    }
                    finally
                    {
                        archive.Dispose();
                    }
                }
            }

        }

        /// <summary>
        /// Returns an empty list when BasementEnt_X does not exist. Otherwise it returns two fixed
        /// roots, IDs 1 and 3, followed by one child for each 818 row under parent 1 and each 5001
        /// row under parent 3.
        /// </summary>
        public List<ItemObject> GetWorkSegments()
        {
            int id;
            DaoBasementEntX daoBasementEntX = new DaoBasementEntX(_modelDbHelper);

            List<ItemObject> entities = new List<ItemObject>();

            if (!_modelDbHelper.IsExist("BasementEnt_X"))
            {
                return entities;
            }

            var basements = daoBasementEntX.GetBasementEntXList();

            // Generated IDs start at 4, after the fixed IDs, and follow list order. For example,
            // rows of types 818, 999 and 5001 give ID 4 with parent 1, then a skip, then ID 5 with
            // parent 3.
            id = 3;
            entities.Add(new ItemObject { ItemID = 1, ItemName = "土建", ParentType = 0, Checked = true });
            entities.Add(new ItemObject { ItemID = 3, ItemName = "安装", ParentType = 0, Checked = true });

            basements.ForEach(item =>
            {
                var entity = new ItemObject();
                switch (item.ComType)
                {
                    case 818:
                        {
                            entity.ItemName = item.ComName;
                            entity.ItemID = ++id;
                            entity.ParentType = 1;
                            entity.Checked = true;
                            break;
                        }


                    case 5001:
                        {
                            entity.ItemName = item.ComName;
                            entity.ItemID = ++id;
                            entity.ParentType = 3;
                            entity.Checked = true;
                            break;
                        }
                    default:
                        // Returning from the lambda skips this row, like continue.
                        return;
                }
                entities.Add(entity);
            });

            return entities;
        }

        /// <summary>
        /// 创建施工段切分结果表，计算施工段相关属性
        /// </summary>
        public void GenEntAndWSegRes(int subProjSeq, string modelPath, string slavePath)
        {
            // Runs on a business connection and uses no transaction, so steps that finish before a
            // failure are not undone.
            using (var conn = _businessDbHelper.CreateConnection())
            {
                try
                {
                    if (!(conn.State == System.Data.ConnectionState.Open))
                        conn.Open();

                    DaoBasementEntX daoBasementEntX = new DaoBasementEntX(_businessDbHelper);
                    // The DAO is bound to this same connection so its SQL runs where the attached
                    // aliases exist.
                    daoBasementEntX.DbConnection = conn;

                    // Attaches the model and slave databases under the aliases "model" and
                    // "slave". This must happen before the table steps below.
                    _businessDbHelper.AttachDatabase(conn, modelPath, "model");
                    _businessDbHelper.AttachDatabase(conn, slavePath, "slave");

                    // Returns an empty list when the config file is missing, and a partial list
                    // when it cannot be fully read.
                    var tmpCompTypes = LoadComTypes();

                    // The steps run in this order: component type temp table, result table, result
                    // generation for the given sub-project, then the index on the generated data.
                    daoBasementEntX.CreateCompnonentTmpTable(tmpCompTypes);

                    daoBasementEntX.CreateEntAndWSegsRes();

                    daoBasementEntX.GenEntAndWorksegmentRes(subProjSeq);

                    daoBasementEntX.CreatEntAntWorksegTabkeIndex(subProjSeq);
                }
                catch (Exception)
                {
                    // Closes the connection and rethrows.
                    conn.Close();
                    throw;
                }

            }

        }

        private List<ModelComponentTmpType> LoadComTypes()
        {
            List<ModelComponentTmpType> comtypes = new List<ModelComponentTmpType>();
            string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_DIR_NAME, COMTYPE_FILE_NAME);
            if (!File.Exists(filePath))
            {
                PmLog.Instance.Error(typeof(WorkSegmentService), "配置文件不存在：" + filePath);
                return comtypes;
            }
            System.Xml.XmlTextReader xmlReader = new System.Xml.XmlTextReader(filePath);
            // A null resolver means external resources referenced by the XML are not fetched.
            xmlReader.XmlResolver = null;
            try
            {
                while (xmlReader.Read())
                {
                    string category = xmlReader.Name;

                    // This is read on every node. A node without the attribute gives null, and
                    // Convert.ToInt32(null) returns 0.
                    int majorType = Convert.ToInt32(xmlReader.GetAttribute("MajorType"));
                    if (category == "ComponentCategory")
                    {
                        // Each ComponentType child takes its category's MajorType. A missing
                        // TypeID becomes 0.
                        if (xmlReader.ReadToDescendant("ComponentType"))
                        {
                            do
                            {
                                int id = Convert.ToInt32(xmlReader.GetAttribute("TypeID"));
                                string name = xmlReader.GetAttribute("TypeName");

                                string defaultCalcItem = xmlReader.GetAttribute("DefaultCalcItem");
                                string defaultCalcItemID = xmlReader.GetAttribute("DefaultCalcItemID");

                                comtypes.Add(new ModelComponentTmpType
                                {
                                    MajorType = majorType,
                                    ComName = name,
                                    ComType = id,
                                    DefaultCalcItem = defaultCalcItem,
                                    DefaultCalcItemID = defaultCalcItemID

                                });
                            } while (xmlReader.ReadToNextSibling("ComponentType"));
                        }
                    }
                }
                return comtypes;
            }
            catch (Exception ex)
            {
                // A parse error is logged, and the types read so far are returned.
                PmLog.Instance.Error(typeof(ComponentService), "读取配置文件失败：{0}", ex);
                return comtypes;
            }
            finally
            {
                xmlReader.Close();
            }
        }

        /// <summary>
        /// 导出贴图信息
        /// </summary>
        /// <param name="modelPath"></param>
        public void ExportTextrueInfo(string modelPath)
        {
            // Reads textures from the model database and writes them under the model file's
            // directory.
            DbHelper dbHelper = this.GetDbHelper(modelPath);
            DaoTextrue daoTextrue = new DaoTextrue(dbHelper);
            string dir = Path.GetDirectoryName(modelPath);
            if (daoTextrue.IsExitTextrue())
            {
                using (DbConnection dbConn = dbHelper.CreateConnection())
                {
                    if (!(dbConn.State == System.Data.ConnectionState.Open))
                        dbConn.Open();

                    using (DbDataReader dbDataReader = daoTextrue.GetTexturs(dbConn))
                    {
                        while (dbDataReader.Read())
                        {
                            // The stored path is joined by plain concatenation with no separator
                            // added. For example, "D:\proj" and "\tex\a.png" give
                            // "D:\proj\tex\a.png".
                            string filePath = dbDataReader["filePath"].ToString();
                            string fileName = dbDataReader["filePath"].ToString();
                            string path = dir + filePath;
                            // Entries that resolve outside the model directory, for example
                            // through "..", are skipped.
                            if (!IsUnderDirectory(dir, path))
                            {
                                continue;
                            }
                            string textDir = Path.GetDirectoryName(path);

                            if (!Directory.Exists(textDir))
                            {
                                Directory.CreateDirectory(textDir);
                            }

                            // Create truncates any existing file, so no trailing bytes of an older
                            // file remain.
                            using (FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite))
                            {
                                long lastPosition = 0;
                                int startIndex = 0;
                                byte[] bytes = new byte[0x8000];
                                // Copies column 3 in 32 KB chunks, reading at the running offset
                                // until GetBytes returns 0. For example, a 70000-byte value is
                                // read as 32768, 32768 and 4464 bytes.
                                while ((lastPosition = dbDataReader.GetBytes(3, startIndex, bytes, 0, bytes.Length)) > 0L)
                                {
                                    startIndex += (int)lastPosition;
                                    fileStream.Write(bytes, 0, (int)lastPosition);
                                }
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns the base into a full path ending in exactly one separator, then compares prefixes
        /// without regard to case. The trailing separator stops "C:\models2\x" from matching the
        /// base "C:\models", and the base directory itself does not match.
        /// </summary>
        private static bool IsUnderDirectory(string baseDir, string path)
        {
            string root = Path.GetFullPath(baseDir + Path.DirectorySeparatorChar)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns the MD5 hash as a 24-character Base64 string, the same form as the stored MD5
        /// values compared in CommitDivideWorkSegmentResult.
        /// </summary>
        private string GetMD5(byte[] buf)
        {
            System.Security.Cryptography.MD5CryptoServiceProvider md5CryptoService =
                                new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] retVal = md5CryptoService.ComputeHash(buf);

            return Convert.ToBase64String(retVal);
        }
    }
}
