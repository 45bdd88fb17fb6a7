// Namespaces that the sync service's files import; the types they held are not used there.
// (An empty namespace is seen only inside its own assembly, so all four stand here.)
namespace VeldeVo.TORMEZO.CloudSynchronous.WebAPI { }
namespace VeldeVo.TORMEZO.CloudCommon.CommonFunction { }
namespace VeldeVo.TORMEZO.CloudCommon.CommonActionMark { }
namespace PmModels { }
