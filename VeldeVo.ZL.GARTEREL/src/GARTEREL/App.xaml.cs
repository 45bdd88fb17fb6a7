using System.IO;
using System.Reflection;
using System.Windows;
using DevExpress.Xpf.Core;
using VeldeVo.ZL.Cell.WinCell.AsposeExcel;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Cell.WinCell.Control;
using VeldeVo.ZL.Core.AOP;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.CommonView;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.Pack.TreeListOper;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.Library.IO;

namespace VeldeVo.ZL.GARTEREL
{
    /// <summary>
    /// 程序入口：准备系统缓存目录、对象映射、表格组件与节点图标，显示启动画面后打开主窗口。
    /// 加密锁检查、登录与权限在主窗口加载时进行。
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// 表格组件的注册名：各处按这些名称取 IPMCell
        /// </summary>
        private static readonly string[] CellNames = { "Default", "win", "WinCell", "PMCell", "PmCell", "RedCell", "ZL" };

        private void App_OnStartup(object sender, StartupEventArgs e)
        {
            // The system database (SystemCache\Sys.ccache) is created in this folder on first use,
            // the user config database and the user files (history, backups, settings) in these.
            Directory.CreateDirectory(FileHelper.GetAppPath() + "SystemCache");
            Directory.CreateDirectory(Path.GetDirectoryName(Variable.UserConfigDbFile));
            Directory.CreateDirectory(Path.GetDirectoryName(Variable.OpenProjectHistoryFilePath));
            // The message tokens are static strings the code gives no value; null tokens would let
            // every handler of a message type (e.g. the string handlers) receive each other's
            // messages, so each token takes its own name.
            foreach (var token in typeof(Entity.Constant.Constant.MessageTokens).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (token.FieldType == typeof(string) && token.GetValue(null) == null) token.SetValue(null, token.Name);
            }
            AutoMapperInitialize.Initialize();
            RegisterCells();
            NodeImageManager.Initialize();
            ThemeLoader.ApplyApplicationTheme();
            DXSplashScreen.Show<SplashScreenView>(WindowStartupLocation.CenterScreen, null, SplashScreenClosingMode.Default);
            MainWindow = new MainWindow();
            MainWindow.Show();
        }

        /// <summary>
        /// Every CellControl resolves its cell by name ("Default"), and the document view hosts the
        /// CellControl it resolves as "cell", so the container is built before the first window is
        /// created.
        /// </summary>
        private static void RegisterCells()
        {
            var builder = AopClassBuilder.GetInstance();
            foreach (var name in CellNames)
            {
                builder.RegisterTypeAsImplement<PMCell, IPMCell>(name);
            }
            builder.RegisterTypeAsImplement<CellControl, IPMCell>("cell");
            builder.RegisterTypeAsImplement<PMAsposeExcelCell, IPMCell>(typeof(PMAsposeExcelCell).Name);
            builder.Build();
        }
    }
}
