-- Run once when a new project database is created (DbContextInitializerBase).
-- Change counters per table, kept by the sync triggers of ProjectNodesMge.
CREATE TABLE "DataVersions" ("TableName" nvarchar(255) NOT NULL PRIMARY KEY, "Version" int NOT NULL);
-- Changed and deleted rows, one per row and table, kept by the sync triggers of DbOperationBase.
CREATE TABLE "tbl_UpdateIndex" ("Id" nvarchar(128) NOT NULL, "Table_N" nvarchar(255) NOT NULL, "Data_Version", "Reserved_1", "Reserved_2", "Reserved_3", "Modification_D" datetime, PRIMARY KEY ("Id", "Table_N"));
-- The row version those triggers write into each table they watch.
ALTER TABLE "DataAttach" ADD COLUMN "DataVersion";
ALTER TABLE "ProjectTree" ADD COLUMN "DataVersion";
ALTER TABLE "ComanyItem" ADD COLUMN "DataVersion";
ALTER TABLE "PreInfoStore" ADD COLUMN "DataVersion";
ALTER TABLE "Companies" ADD COLUMN "DataVersion";
ALTER TABLE "BuildingStruct" ADD COLUMN "DataVersion";
ALTER TABLE "ArchitectureParts" ADD COLUMN "DataVersion";
ALTER TABLE "ArchitectureCatalog" ADD COLUMN "DataVersion";
ALTER TABLE "DataSampType" ADD COLUMN "DataVersion";
ALTER TABLE "DbProjectDatas" ADD COLUMN "DataVersion";
-- The log, extension and parent columns the data triggers of ProjectDatasMge read and write.
ALTER TABLE "DbProjectDatas" ADD COLUMN "FATHERID";
ALTER TABLE "DbProjectDatas" ADD COLUMN "VERSION";
ALTER TABLE "DbProjectDatas" ADD COLUMN "DATASHAPE";
ALTER TABLE "DbProjectDatas" ADD COLUMN "DATASLENGTH";
ALTER TABLE "DbProjectDatas" ADD COLUMN "DATACONTENT";
ALTER TABLE "DbProjectDatas" ADD COLUMN "DATASHA";
ALTER TABLE "DbProjectDatas" ADD COLUMN "FIELDS";
ALTER TABLE "DbProjectDatas" ADD COLUMN "EXTENSIONS";
ALTER TABLE "DbProjectDatas" ADD COLUMN "RELSENITIVE";
ALTER TABLE "DbProjectDatas" ADD COLUMN "STATUS";
ALTER TABLE "DbProjectDatas" ADD COLUMN "PATH";
ALTER TABLE "DbProjectDatas" ADD COLUMN "TAGNAMES";
ALTER TABLE "DbProjectDatas" ADD COLUMN "CREATEDATE";
ALTER TABLE "DbProjectDatas" ADD COLUMN "MODIFYDATE";
CREATE TABLE "DbProjectDatasLOG" ("DTABLENAME", "LOGDATE", "ACTIONTYPE", "RECORDID", "DATASVERSION", "DATASHAPE", "DATASLENGTH", "DATACONTENT", "DATASHA", "FIELDS", "EXTENSIONS", "RELSENITIVE", "STATUS", "PATH", "TAGNAMES", "CREATEDATE", "MODIFYDATE", "FATHERID");
CREATE TABLE "DbProjectDatasEXTENSIONS" ("FATHERID");
-- The node tables that DeleteInforWithNodeId clears with the nodes they belong to.
CREATE TABLE "DbProjectTable" ("NodeIds" nvarchar(36));
