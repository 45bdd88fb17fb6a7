using System;
using System.Windows.Forms;
using Autodesk.Revit.UI;

namespace VeldeVo.Common.Controls.RevitMethod
{
    /// <summary>
    /// 插件工具命令：Run 依次做分析（Analyse）与交互（DoUI），两步都完成才算成功；无论如何最后复位（Reset）
    /// </summary>
    public abstract class CToolCmd
    {
        protected ExternalCommandData m_revit;
        protected UIApplication m_app;

        protected CToolCmd(ExternalCommandData revit)
        {
            m_revit = revit;
            m_app = revit.Application;
        }

        protected abstract bool Analyse();
        protected abstract bool DoUI();
        protected abstract void Reset();

        public Result Run()
        {
            try
            {
                return Analyse() && DoUI() ? Result.Succeeded : Result.Cancelled;
            }
            finally
            {
                Reset();
            }
        }
    }

    /// <summary>
    /// 以窗口句柄（如宿主主窗口）作 WinForms 窗体的所有者
    /// </summary>
    public class RevitHandle : IWin32Window
    {
        public RevitHandle(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; private set; }
    }
}
