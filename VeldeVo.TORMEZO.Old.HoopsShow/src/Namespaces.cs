// The old viewer reads the model through the data layer's DbHelper, DaoBasic and DAOs.
global using VeldeVo.TORMEZO.Data;

// Namespaces that the old viewer's files import; the types they held are not used there.
// (An empty namespace is seen only inside its own assembly, so they stand here.)
namespace VeldeVo.TORMEZO.Old.HoopsShow.Commands { }
namespace VeldeVo.TORMEZO.Old.HoopsShow.Models { }
namespace VeldeVo.TORMEZO.Old.HoopsShow.Utils { }
namespace VeldeVo.TORMEZO.Old.HoopsShow.Demo { }
namespace VeldeVo.TORMEZO.Old.HoopsShow.Projection { }
namespace VeldeVo.TORMEZO.Old.HoopsShow.Operators { }
namespace VeldeVo.TORMEZO.Old.Controls { }
