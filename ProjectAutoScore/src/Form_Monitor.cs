/*
 * Runs a hidden window that receives WM_COPYDATA messages carrying JSON commands from another
 * process. DefWndProc pulls the string out of the message, deserializes it into ClientCommandInfo
 * and passes it to AnaylseCmd. For "autoCmp" it sends Esc to Revit and raises an external event.
 * For "quit" it clears the stored window handle and process id in the ini file and kills the
 * current process. InitExternalEvent has to run before any autoCmp arrives, because externalEvent
 * is null until then.
 */
using Newtonsoft.Json;
using VeldeVo.Common.CommonClass;
using VeldeVo.Common.RevitClass.Keyboard;
using Autodesk.Revit.UI;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace ProjectAutoScore
{
    /// <summary>
    /// 通讯命令
    /// </summary>
    public class ClientCommandInfo
    {
        public string command { get; set; }
        public ClientCommandInfo()
        {

        }
    }
    /// <summary>
    /// 通讯 结果
    /// </summary>
    public class ClientResult
    {
        public int result { get; set; }
        public string message { get; set; }
        public ClientResult()
        {

        }
    }
    public partial class Form_Monitor : Form
    {
        #region 消息发送与接收
        /// <summary>
        /// Windows message id for WM_COPYDATA, matched in DefWndProc and used by the static
        /// SendMessage.
        /// </summary>
        private const int WM_COPYDATA = 0x004A;
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(int hwnd, int msg, int wParam, ref COPYDATASTRUCT IParam);

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="hWnd">窗体句柄</param>
        /// <param name="jsonData">json数据</param>
        public static void SendMessage(int hWnd, string jsonData)
        {
            // A zero handle means no target, so nothing is sent.
            if (hWnd == 0)
            {
                return;
            }
            Byte[] sarr = System.Text.Encoding.Default.GetBytes(jsonData);
            int len = sarr.Length;

            COPYDATASTRUCT cds;
            cds.dwData = (IntPtr)0;
            // cbData is the byte length under Encoding.Default plus one; for {"command":"quit"},
            // 18 single-byte characters, it is 19. lpData carries the string itself.
            cds.cbData = len + 1;
            cds.lpData = jsonData;

            SendMessage(hWnd, WM_COPYDATA, 0, ref cds);
        }
        #endregion 消息发送与接收
        public Form_Monitor()
        {
            InitializeComponent();
            LogClass.GetInstance("").AddLog("autoCmp 消息窗体准备完成");
        }
        private void Form_Monitor_Shown(object sender, EventArgs e)
        {
            // Hidden on first show, so the form serves only as a message receiver with a live
            // handle.
            Visible = false;
        }
        protected ExternalEvent externalEvent;
        public void InitExternalEvent()
        {
            LogClass.GetInstance("").AddLog("autoCmp 初始化外部事件");
            AutoScoreCmpEvent autoScoreCmpEvent = new AutoScoreCmpEvent();
            externalEvent = ExternalEvent.Create(autoScoreCmpEvent);
        }
        /// <summary>
        /// WM_COPYDATA is handled here and not passed on; all other messages go to the base.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_COPYDATA:
                    COPYDATASTRUCT cpData = new COPYDATASTRUCT();
                    Type t = cpData.GetType();
                    cpData = (COPYDATASTRUCT)m.GetLParam(t);
                    LogClass.GetInstance("").AddLog("收到COPYDATA：" + cpData.lpData);
                    // The JSON literal null deserializes to null, which AnaylseCmd rejects.
                    AnaylseCmd(JsonConvert.DeserializeObject<ClientCommandInfo>(cpData.lpData));
                    break;
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }
        /// <summary>
        /// Returns false only for a null command; an unknown command does nothing and still returns
        /// true.
        /// </summary>
        protected bool AnaylseCmd(ClientCommandInfo commandInfo)
        {
            if (commandInfo == null)
            {
                return false;
            }
            switch (commandInfo.command)
            {
                case "autoCmp":
                    LogClass.GetInstance("").AddLog("触发外部事件 autoCmp");
                    RevitKeyboardCommand.PostEscCommand();
                    // Raise only queues the request; Revit runs the AutoScoreCmpEvent handler
                    // later, when it can.
                    externalEvent.Raise();
                    LogClass.GetInstance("").AddLog("触发完成外部事件 autoCmp");
                    break;
                case "quit":
                    // Both ini values are emptied, so they no longer point at this process.
                    ModelExportUI.SetIniFileValue(ModelExportUI.sProjectIniPath, "AppInfo", "hWnd", "");
                    ModelExportUI.SetIniFileValue(ModelExportUI.sProjectIniPath, "AppInfo", "processId", "");
                    //关闭自身
                    Process myProcess = Process.GetCurrentProcess();
                    // Kill ends the process at once, so the break and the return are never
                    // reached.
                    myProcess.Kill();
                    break;
                default:
                    break;
            }
            return true;
        }
    }
}
