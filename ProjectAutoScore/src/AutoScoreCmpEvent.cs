/*
 * Runs AutoScoreCmpCommand.DoCommand as a Revit external event and reports the outcome to another
 * window instead of showing message boxes. The result is 0 on success and 1 otherwise, together
 * with DoCommand's message. It is sent as JSON through Form_Monitor.SendMessage to the handle
 * stored under fatherHWnd in the exam ini.
 */
using Autodesk.Revit.UI;
using Newtonsoft.Json;
using VeldeVo.Common.CommonClass;


namespace ProjectAutoScore
{
    public class AutoScoreCmpEvent : IExternalEventHandler
    {
        #region Override Method

        /// <summary>
        /// 外部事件的执行体
        /// </summary>
        /// <param name="app"> 是使用Revit API调试所需的上下文，可以从此登入口直接使用Revit原生的方法 </param>
        public void Execute(UIApplication app)
        {
            LogClass.GetInstance("").AddLog("执行外部事件 autoCmp", false);
            string hWndStr = "";
            ModelExportUI.GetIniFileValue(ModelExportUI.sProjectIniPath, "AppInfo", "fatherHWnd", out hWndStr);
          
            string message = "";
            AutoScoreCmpCommand comm = new AutoScoreCmpCommand();
            Result cmdResult = comm.DoCommand(app, ref message);
            ClientResult curResult = new ClientResult();
            curResult.message = message;
            if (cmdResult == Result.Succeeded)
            {
                curResult.result = 0;
            }
            else
            {
                curResult.result = 1;
            }
            string curResultStr = JsonConvert.SerializeObject(curResult);
            int iHWnd = 0;
            // A missing or unparsable handle gives 0.
            int.TryParse(hWndStr, out iHWnd);
            Form_Monitor.SendMessage(iHWnd, curResultStr);
            LogClass.GetInstance("").AddLog("结束外部事件 autoCmp",false);
        }
        // 返回这个外部事件的名称
        public string GetName()  
        {
            return "autoCmp";
        }

        #endregion
    }
}
