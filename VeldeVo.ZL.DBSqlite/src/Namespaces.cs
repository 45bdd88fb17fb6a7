// Namespaces that files of this part name in using directives but that hold no type here.
namespace VeldeVo.ZL.DBSqlite.DbContexts.Basic { }
namespace VeldeVo.ZL.DBSqlite.DbInterface.Template { }
namespace VeldeVo.ZL.DBSqlite.EntityFrameworkBase.ContextMge { }
namespace VeldeVo.ZL.DBSqlite.EntityFrameworkBase.DbContextProperties { }
namespace VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Mge { }
namespace VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Mgr { }
namespace VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Repositories { }
namespace VeldeVo.ZL.DBSqlite.Extensions { }
namespace VeldeVo.ZL.DBSqlite.Mge { }
namespace VeldeVo.ZL.DBSqlite.Services.Project { }
namespace VeldeVo.ZL.DBSqlite.Utils { }
namespace VeldeVo.ZL.Entity.Entities.Basic { }
namespace VeldeVo.ZL.Entity.Entities.BIM { }
namespace VeldeVo.ZL.Entity.EntityFrameworkBase.Implement { }
namespace VeldeVo.ZL.Entity.EntityFrameworkBase.Mge { }
