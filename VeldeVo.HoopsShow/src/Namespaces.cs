// Namespaces that the viewer's files import; the types they held are not used there.
// (An empty namespace is seen only inside its own assembly, so they stand here.)
namespace VeldeVo.TORMEZO.HoopsShow.End { }
namespace VeldeVo.TORMEZO.HoopsShow.StatusManager { }
namespace VeldeVo.TORMEZO.HoopsShow.ContextMenu { }
namespace VeldeVo.TORMEZO.HoopsShow.Data.DataEntity { }
namespace VeldeVo.TORMEZO.HoopsShow.Modle { }
namespace VeldeVo.TORMEZO.HoopsShow.Context { }
namespace VeldeVo.TORMEZO.HoopsShow.Commands { }
namespace VeldeVo.TORMEZO.HoopsShow.Events.HoopsMouseEvents { }
namespace VeldeVo.TORMEZO.HoopsShow.Framework { }
namespace VeldeVo.TORMEZO.HoopsShow.Messages { }
namespace VeldeVo.TORMEZO.HoopsShow.Messages.Measurement { }
namespace VeldeVo.TORMEZO.HoopsShow.Messages.NavCubeMsg { }
namespace VeldeVo.TORMEZO.HoopsShow.ModelService { }
namespace VeldeVo.TORMEZO.HoopsShow.Model { }
namespace VeldeVo.TORMEZO.HoopsShow.Services { }
namespace VeldeVo.TORMEZO.Data.LocalDB.Model { }
