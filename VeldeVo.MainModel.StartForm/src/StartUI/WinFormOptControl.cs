// NewMainWindow imports this namespace but uses nothing from it.
namespace VeldeVo.Optimization.WinFormOptControl
{
}
