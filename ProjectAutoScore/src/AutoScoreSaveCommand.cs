/*
 * Exports the open model as a pbim answer file at a path the user picks, then opens a dialog for
 * the scoring factors of that file. The file extension chooses the route: families use the family
 * export and FamilyScoreRatio, and projects use the project export plus project information and
 * GjScoreRatio.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ProjectAutoScore;
using ProjectAutoScore.AutoScore;
using System.Windows.Forms;


namespace ProjectAutoScore
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class AutoScoreSaveCommand : IExternalCommand
    {
        /// <summary>
        /// Returns the chosen path, or an empty string when the dialog is cancelled, which Execute
        /// treats as a request to stop.
        /// </summary>
        public string ReturnFilePath()
        {
            System.Windows.Forms.SaveFileDialog fileDialog = new System.Windows.Forms.SaveFileDialog();
            fileDialog.Filter = "实操结果文件(*.pbim)|*.pbim";
            System.Windows.Forms.DialogResult dlgResult = fileDialog.ShowDialog();
            if (dlgResult == System.Windows.Forms.DialogResult.OK)
            {
                return fileDialog.FileName;
            }
            else
            {
                return "";
            }
        }

        public Result Execute(ExternalCommandData commandData,
            ref string message, ElementSet elements)
        {
            UIApplication uiapp = commandData.Application;

            // 保存文件
            Document dc = uiapp.ActiveUIDocument.Document;
            string sSavePath = dc.PathName;
            // Every early exit returns Succeeded, so Revit shows no failure, and the user sees at
            // most a message box.
            if ("" == sSavePath)
            {
                MessageBox.Show("请先点击保存!");
                return Result.Succeeded;
            }
            string sType = "";
            // The type is the text after the last dot; for example, house.rfa gives rfa, which is
            // upper-cased and compared with RFA below.
            sType = sSavePath.Substring(sSavePath.LastIndexOf(".") + 1, sSavePath.Length - sSavePath.LastIndexOf(".") - 1);
            if ("" == sType)
            {
                return Result.Succeeded;
            }
            sType = sType.ToUpper();
            bool isRfa = false;
            if ("RFA" == sType)
            {
                isRfa = true;
            }

            // 获得保存路径
            string sInfo = ReturnFilePath();
            if ("" == sInfo)
            {
                return Result.Succeeded;
            }

            // 推送pbim
            string sErrorInfo = "";
            PBimAutoOutPut curOutPut = new PBimAutoOutPut();

            if (true == isRfa)
            {
                List<string> strRFA = null;
                // The family export fills strRFA, and the ratio dialog receives that list together
                // with the pbim path.
                curOutPut.ExecuteAutoScoreRfa(uiapp, sInfo, ref strRFA);
                // 显示结果和因子分值占比
                FamilyScoreRatio scoreRatio = new FamilyScoreRatio(sInfo,strRFA);
                scoreRatio.ShowDialog();
                bool bResult = scoreRatio.formIsCancel;
            }
            else
            {
                // The export's return value and error text are not checked; only the project
                // information step can stop the command.
                curOutPut.Execute(uiapp, sInfo, ref sErrorInfo, null);
                // 保存项目信息
                ExportRevitProjectInfo exportRevitProjectInfo = new ExportRevitProjectInfo();
                if (false == exportRevitProjectInfo.DoExport(sInfo, dc))
                {
                    MessageBox.Show("项目信息保存失败。", "提示");
                    return Result.Succeeded;
                }

                // 显示结果和因子分值占比                                
                GjScoreRatio scoreRatio = new GjScoreRatio(sInfo);
                scoreRatio.StartPosition = FormStartPosition.CenterScreen;
                scoreRatio.ShowDialog();
                bool bResult = scoreRatio.formIsCancel;
            }
            return Result.Succeeded;
        }
    }
}
