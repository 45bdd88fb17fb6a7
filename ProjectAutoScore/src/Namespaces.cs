// Namespaces that files of this part name in using directives but that hold no type they use.
namespace VeldeVo.ImportExport.Data.Excel { }
namespace VeldeVo.ImportExport.Data.PBim { }
namespace VeldeVo.ImportExport.Data.ModelProvider { }
namespace VeldeVo.ImportExport.Data.Standard { }
namespace VeldeVo.ImportExport.Data.Rule { }
namespace VeldeVo.ImportExport.Data.Mdb { }
namespace VeldeVo.ImportExport.PmInterface { }
namespace VeldeVo.Optimize.DrawingProcess { }
namespace VeldeVo.Optimize.DrawingProcess.DrawingUtility { }
namespace ProjectAutoScore.CommonMethod { }
