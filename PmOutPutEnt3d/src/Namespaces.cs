// Namespaces that files of this part name in using directives but that hold no type they use.
namespace VeldeVo.Common.CADCal { }
namespace VeldeVo.CivilProject.Calc.Common { }
