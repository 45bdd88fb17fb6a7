-- Run once when a new project database is created (DbContextInitializerBase).
-- Change counters per table, kept by the sync triggers of ProjectNodesMge.
CREATE TABLE "DataVersions" ("TableName" nvarchar(255) NOT NULL PRIMARY KEY, "Version" int NOT NULL);
