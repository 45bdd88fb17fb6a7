-- Run once when a new system database is created (DbContextInitializerBase): the rows the
-- program reads at start. Addresses point at this machine; numbers are stored as numbers.
INSERT INTO "SoftInfo" ("Id", "Key", "Value") VALUES
 (1, 'SoftName', 'VeldeVo ZL'),
 (2, 'SoftId', '1'),
 (3, 'SoftVersion', '1.0.0'),
 (4, 'CopyRights', 'VeldeVo'),
 (5, 'LicenseWarning', ''),
 (6, 'Telephone', ''),
 (7, 'Address', ''),
 (8, 'HomePage', 'http://127.0.0.1/'),
 (9, 'CompanyName', 'VeldeVo'),
 (10, 'SupportUrl', 'http://127.0.0.1/'),
 (11, 'StudyVideoUrl', 'http://127.0.0.1/'),
 (12, 'AreaId', '0'),
 (13, 'SecretUrl', 'http://127.0.0.1/'),
 (14, 'CloudUrl', 'http://127.0.0.1/'),
 (15, 'CloudApiGroup', ''),
 (16, 'SoftStartUrl', 'http://127.0.0.1/'),
 (17, 'BarometerUrl', 'http://127.0.0.1/'),
 (18, 'ShowNewsUrl', 'http://127.0.0.1/');
-- Defaults of ConfigInfomation, one row per property.
INSERT INTO "Config" ("Id", "Value") VALUES
 ('AutoFillDate', 'False'),
 ('AutoFillPart', 'True'),
 ('IsNumberBoxWhenAutoFillNumber', 'False'),
 ('IsShowInputBoxWhenClickTemplateCell', 'True'),
 ('AutoRelativeReport', 'True'),
 ('OriginalRecordDataType', '1');
-- Node types of Constant.NodeType; ParentTypeId is the type a node of this type sits under.
INSERT INTO "NodeType" ("Id", "TypeId", "ParentTypeId", "NodeName") VALUES
 (1, 1, 0, '主工程'),
 (2, 2, 1, '工程'),
 (3, 3, 2, '子工程'),
 (4, 11, 0, '主模板'),
 (5, 12, 11, '模板包'),
 (6, 14, 0, '文件夹'),
 (7, 30, 2, '分部工程'),
 (8, 31, 30, '子分部工程'),
 (9, 33, 31, '分项工程'),
 (10, 34, 33, '分项工程施工表格'),
 (11, 51, 33, '分项工程报审表格'),
 (12, 52, 51, '分项工程报审表格'),
 (13, 60, 2, '工程评定'),
 (14, 61, 60, '分部工程评定'),
 (15, 62, 61, '子分部工程评定'),
 (16, 63, 62, '分项工程评定'),
 (17, 74, 0, 'WORD'),
 (18, 88, 0, 'PDF'),
 (19, 113, 0, 'EXCEL'),
 (20, 516, 0, '附件');
