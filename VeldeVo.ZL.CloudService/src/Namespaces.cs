// Namespaces that files of this part name in using directives but that hold no type here.
namespace VeldeVo.ZL.CloudService.pmJ2NgxAVYvuWZJ1bO { }
namespace VeldeVo.ZL.CloudService.Utility { }
namespace VeldeVo.ZL.CloudService.DBOperater.StorageInfos.Table { }
namespace VeldeVo.ZL.CloudService.Model.CloudObj { }
namespace VeldeVo.ZL.CloudService.Model.Request { }
namespace VeldeVo.ZL.CloudService.Services.NetRequest { }
namespace VeldeVo.ZL.CloudService.Services.NotDegree { }
namespace VeldeVo.ZL.CloudService.Services.WebReq.Interface { }
namespace VeldeVo.ZL.Common { }
namespace VeldeVo.ZL.Core.Utilities { }
namespace VeldeVo.ZL.DBSqlite.Cache { }
namespace VeldeVo.ZL.DBSqlite.Extension { }
namespace VeldeVo.ZL.DBSqlite.Utility { }
namespace VeldeVo.ZL.Entity.EntityFrameworkBase.Attribute { }
namespace VeldeVo.ZL.Entity.EntityFrameworkBase.Utilities { }
namespace VeldeVo.ZL.Entity.Servers { }
