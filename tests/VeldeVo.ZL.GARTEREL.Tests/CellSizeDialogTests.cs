using DevExpress.Xpf.Editors;
using VeldeVo.ZL.GARTEREL.ViewModels;
using VeldeVo.ZL.Library.StaticModelFactory;
using Xunit;

// The row height / column width dialog's editor event derives from this WPF type; PresentationCore
// resolves to this assembly under Mono (see TestDb).
namespace System.Windows
{
    public class RoutedEventArgs : EventArgs { }
}

namespace VeldeVo.ZL.GARTEREL.Tests
{
    public class CellSizeDialogTests
    {
        static CellSizeDialogTests()
        {
            TestApp.Start();
        }

        /// <summary>
        /// The row height / column width dialog (右键 单元格行高设置): a fractional value typed into
        /// the millimetre editor is kept as its whole part, and shows again after switching the
        /// unit to pixels and back.
        /// </summary>
        [Fact]
        public void FractionalValue_IsKeptAsItsWholePart()
        {
            var vm = new SetCellAlginViewModel();
            vm.SetPixelMMValue(40, 10);
            vm.EditValueChanging.Execute(new EditValueChangingEventArgs(10m, 12.5m));
            vm.SetEditUnit = vm.EditUnitList[1];
            Assert.Equal(40m, vm.SetAlginEdit);
            vm.SetEditUnit = SetCellAlginModelFactory.Default;
            Assert.Equal(12m, vm.SetAlginEdit);
        }
    }
}
