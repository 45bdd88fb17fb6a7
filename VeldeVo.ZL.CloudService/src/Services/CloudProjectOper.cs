/*
 * Runs one packing or sync pass over a project database as a fixed sequence that subclasses fill
 * in: Execute checks disk space, calls Init, gets the table ranges, packs each one, then calls
 * Finish. Progress goes out on a 0–100 scale through SyncEvent, with the File table spanning 2–82
 * and its attachment companion 82–97. Helpers call the server to take the project lock, keep it
 * alive with a heartbeat and commit the final version, throwing SyncException when a reply is
 * missing or its ret is not 1. Triggers are created or dropped for every listed table through a
 * table DAL resolved by name.
 */
namespace VeldeVo.ZL.CloudService.Services
{
   using System;
   using System.Collections.Generic;
   using System.IO;
   using System.Threading;
   using System.Threading.Tasks;
   using Common;
   using Core.Log;
   using Library;
   using Library.IO;
   using IModule;
   using Intf;
   using DBSqlite.DbContexts.Project;
   using Entity.EntityFrameworkBase.Entity;
   using Services;
   using Model.RespEntity;
   using Model.ReqEntity;
   using Service;
   using TableDal;
   using WebReq;

   /// <summary>
   /// _projectMge, _projectId and _tempProjectVersion are read by packing, the heartbeat and the
   /// server calls but never assigned here, so a subclass must set them before any of those run.
   /// </summary>
   internal abstract class CloudProjectOper
   {
      protected List<PackTable> _packTables;
      /// <summary>
      /// Static, so it is shared by all instances; ProcessTableData only checks whether it is
      /// non-empty to decide that the remote side changed attachments.
      /// </summary>
      public static List<EntityBase<string>> RemoteDataAttachFileList = new List<EntityBase<string>>();
      public event SyncProgressEvent SyncEvent;
      public event SyncResultDelegate SyncResultEvent;
      protected string _tmpProjectPath;
      protected IProjectMge _sourceProjectMge;
      protected IProjectMge _projectMge;
      protected int _projectId;
      protected double _tempProjectVersion;
      protected string _tempDbPath;
      /// <summary>
      /// 当前进度
      /// </summary>
      protected double _currProgress;
      /// <summary>
      /// 总共进度
      /// </summary>
      protected double _totalProgress;
      protected CancellationTokenSource _tokenSource;

      public CloudProjectOper(string tmpProjectPath)
      {
         _tmpProjectPath = tmpProjectPath;
         // Resets the shared TaskStatus singleton whose Token the heartbeat loop watches for
         // cancellation.
         TaskStatus.Instance.Reset();
         // Used only by CreateTrigger and DropTrigger; each TableName is passed to ResolveNamed,
         // so it must match a registered table DAL name.
         _packTables = new List<PackTable>()
         {
             new PackTable(){TableId=-1,TableName="AttachFile",TableType=PackTableType.AttachTable},
             new PackTable(){TableId=0,TableName="File",TableType=PackTableType.FileTable},
             new PackTable(){TableId=1,TableName="ProjectTree",TableType=PackTableType.GeneralTreeTable},
             new PackTable(){TableId=2,TableName="PackInfo",TableType=PackTableType.GeneralTable},
             new PackTable(){TableId=3,TableName="TemplatePacks",TableType=PackTableType.GeneralTable},
             new PackTable(){TableId=4,TableName="InfoStore",TableType=PackTableType.GeneralTable},
             new PackTable(){TableId=5,TableName="PreInfoStore",TableType=PackTableType.GeneralTable},
             new PackTable(){TableId=6,TableName="Companies",TableType=PackTableType.GeneralTable},
             new PackTable(){TableId=7,TableName="ComanyItem",TableType=PackTableType.GeneralTable},
             new PackTable(){TableId=9,TableName="Nodes",TableType=PackTableType.NodeTreeTable},
             new PackTable(){TableId=10,TableName="Datas",TableType=PackTableType.GeneralTable},
             new PackTable(){TableId=11,TableName="DataSampType",TableType=PackTableType.GeneralTable},
             new PackTable(){TableId=12,TableName="BuildingStruct",TableType=PackTableType.GeneralTable},
             new PackTable(){TableId=13,TableName="ArchitectureCatalog",TableType=PackTableType.GeneralTable},
             new PackTable(){TableId=14,TableName="ArchitectureParts",TableType=PackTableType.GeneralTable},
         };
         _totalProgress = 100;
         _currProgress = 0;
      }

      protected abstract void CheckDiskSpace();

      protected virtual void ProcessTableData(List<PackDataOperRange> tables)
      {
         // Packing starts at 2, and tables other than File report this value without advancing it.
         _currProgress = 2;
         foreach (var table in tables)
         {            
            var packer = new PackDataOper(table, _projectMge, _projectId, _tempProjectVersion);
            if (table.TableName == "File")
            {
               packer.PackEvent += (progress, currProgress) =>
               {
                  // The File packer's done count is scaled into an 80-point span, e.g. 50 of 200
                  // gives 2 + 50*80/200 = 22.
                  OnSyncEvent("数据处理", _totalProgress, _currProgress + (currProgress * 80) / progress);
               };
            }
            else
            {
               OnSyncEvent("数据处理", _totalProgress, _currProgress);
            }
            packer.Execute();
            if (table.TableName == "File")
            {
               _currProgress = 82;
               // A deep copy is needed so that renaming it to AttachFile does not change the File
               // range held in the caller's list.
               var attachTable = DeepCopier.Copier.Copy<PackDataOperRange, PackDataOperRange>(table);
               attachTable.TableName = "AttachFile";
               attachTable.TableType = PackTableType.AttachTable;
               //如果是同步操作，要判断附件表是否真的更新了，如果没有更新就不同步
               if (attachTable.OperType == PackDataOperType.Sync)
               {
                  attachTable.RemoteHasUpdate = RemoteDataAttachFileList.Count > 0;
                  var updateTables = _projectMge.GetUpdateTable();
                  attachTable.LocalHasUpdate = updateTables.Exists(x => x == "AttachFile");

                  // When neither side changed attachments the attachment pass is skipped and
                  // progress stays at 82 instead of 97.
                  if (!attachTable.RemoteHasUpdate && !attachTable.LocalHasUpdate)
                     continue;
               }
               var attachPacker = new PackDataOper(attachTable, _projectMge, _projectId, _tempProjectVersion);
               attachPacker.PackEvent += (progress, currProgress) =>
               {//总共进度加上附件大小（100-85也就是15）
                  OnSyncEvent("数据处理", _totalProgress, _currProgress + (currProgress * 15) / progress);
               };
               attachPacker.Execute();
               _currProgress = 97;
            }
         }
      }

      /// <summary>
      /// Does nothing if _projectMge was never set; otherwise it removes the whole temporary
      /// project tree, not just the database file.
      /// </summary>
      public void ClearData()
      {
         if (_projectMge != null)
         {
            //先关闭数据库连接才可以删除
            _projectMge.Close();
            Directory.Delete(_tmpProjectPath, true);
         }
      }

      public void Execute()
      {
         PmLogFactory.Instance.Info("数据处理中...");
         CheckDiskSpace();
         Init();
         var tables = GetPackTable();
         ProcessTableData(tables);
         Finish();
         PmLogFactory.Instance.Info("数据处理完成");
      }

      protected abstract void Init();

      protected long GetFreeSpace()
      {
         // The root of the application folder selects the drive whose free space is measured.
         var root = Directory.GetDirectoryRoot(FileHelper.GetAppPath());
         // Stays 0 when no drive matches the root (C:\ here, / on Linux), so callers see no free
         // space rather than an error.
         long freeSpace = 0;
         foreach (var item in DriveInfo.GetDrives())
         {
            if (string.Equals(item.Name, root, StringComparison.OrdinalIgnoreCase))
            {
               // TotalFreeSpace counts all free bytes on the drive without applying per-user
               // quotas.
               freeSpace = item.TotalFreeSpace;
            }
         }
         return freeSpace;
      }

      /// <summary>
      /// 开启心跳检测
      /// </summary>
      protected void StartHeartMonitor()
      {
         //开了个任务做心跳检测,每分钟做一次心跳
         Task.Factory.StartNew(() =>
         {
            // Ticks are 100-nanosecond units, so dividing the difference by 10,000,000 gives whole
            // seconds.
            var lastTime = DateTime.Now.Ticks;
            while (true)
            {
               Thread.Sleep(1000);
               // Checking the token on every one-second sleep lets the loop exit within about a
               // second of cancellation.
               if (TaskStatus.Instance.Token.IsCancellationRequested)
               {
                  PmLogFactory.Instance.Debug("退出心跳检测线程");
                  return;
               }
               var elapsedSeconds = (DateTime.Now.Ticks - lastTime) / 10000000;
               // Integer division truncates, so 60.9 seconds still counts as 60 and a post is sent
               // only once 61 seconds have passed.
               if (elapsedSeconds > 60)
               {
                  lastTime = DateTime.Now.Ticks;
                  var webReq = new WebReqBehavior();
                  var reqData = new ReqEntityheartMonitor();
                  reqData.pjId = _projectId;
                  reqData.version = _tempProjectVersion;
                  var reqResult = webReq.Post<ReqEntityheartMonitor>("ProLockKeep", reqData);
                  PmLogFactory.Instance.Debug($"心跳检测：{reqResult}");
               }
            }
         }, TaskStatus.Instance.Token).ContinueWith((task) =>
         {
            // A continuation created without options runs however the task ends, including when it
            // was cancelled before starting.
            PmLogFactory.Instance.Debug("心跳检测结束");
         }
               );
      }

      /// <summary>
      /// 开启云端项目锁
      /// </summary>
      protected double GetProjectLock()
      {
         var webReq = new WebReqBehavior();
         // The lock request carries the local pack version and this machine's hardware id; the
         // server answers with its latest data version.
         var reqData = new ReqEntityGetLock()
         {
            pjId = _projectId,
            version = _projectMge.PackInfoMge.GetPackVersion(),
            code = SystemInfo.GetHardwarId()
         };
         var reqResult = webReq.Post<ReqEntityGetLock>("ProLockCheckKeep", reqData);//检测加锁
         var resp = JsonHelper.DeserializeObject<ReqRespData<RespEntityGetLock>>(reqResult);
         if (resp != null && resp.ret == 1)
         {
            PmLogFactory.Instance.Debug($"最新的数据版本为{resp.Content.version}");
            // The server's version is returned to the caller rather than stored here.
            return resp.Content.version;
         }
         else
         {
            PmLogFactory.Instance.Error($"远程检测项目锁失败:{reqResult}");
            throw new SyncException("检测项目锁失败");
         }
      }

      protected int CommitData()
      {
         var webReq = new WebReqBehavior();
         var reqData = new ReqEntityUpdateProjectVersion();
         reqData.pjId = _projectId;
         reqData.version = _tempProjectVersion;
         var reqResult = webReq.Post<ReqEntityUpdateProjectVersion>("ProKeep", reqData);
         var resp = JsonHelper.DeserializeObject<ReqRespData<RespEntityUpdateProjectVersion>>(reqResult);
         if (resp != null && resp.ret == 1)
         {
            // The version is a double on the wire, and the cast drops any fractional part.
            return (int)resp.Content.version;
         }
         else
         {
            PmLogFactory.Instance.Error($"同步打包数据版本回退失败:{reqResult}");
            // If the reply could not be deserialized, resp is null and the exception message is
            // null too.
            throw new SyncException(resp?.msg);
         }
      }

      protected abstract List<PackDataOperRange> GetPackTable();
      protected abstract void Finish();

      protected void CreateTrigger()
      {
         // Triggers are created one table at a time outside any transaction, so an exception stops
         // the loop with earlier tables' triggers already in place.
         this._packTables.ForEach(table =>
         {
            TableDalServiceManager.GetInstance().ResolveNamed<ITableDal>(table.TableName).CreateTrigger(_projectMge);
         });
      }

      protected void DropTrigger()
      {
         // All drops share one transaction, so a failure on any table rolls back the others before
         // the exception is rethrown.
         _projectMge.BeginTransation();
         try
         {
            _packTables.ForEach(table =>
            {
               TableDalServiceManager.GetInstance().ResolveNamed<ITableDal>(table.TableName).DropTrigger(_projectMge);
            });
            _projectMge.Commit();
         }
         catch
         {
            _projectMge.RollBack();
            throw;
         }
      }

      protected string CreateProjectCopy(string sourDbPath, string tempPath)
      {
         Directory.CreateDirectory(tempPath);
         // The whole directory holding the source database is copied, not only the database file.
         ProjectOper.CopyProject(Path.GetDirectoryName(sourDbPath), tempPath, "");
         // Returns the database path inside the copy, e.g. source dir/p.db with tempPath T gives
         // T/p.db.
         return Path.Combine(tempPath, Path.GetFileName(sourDbPath));
      }

      protected virtual void OnSyncEvent(string stage, double totalprogress, double currprogress)
      {
         // Nothing is raised when no handler is subscribed; subclasses may override this to change
         // how progress is reported.
         SyncEvent?.Invoke(stage, totalprogress, currprogress);
      }
   }
}
