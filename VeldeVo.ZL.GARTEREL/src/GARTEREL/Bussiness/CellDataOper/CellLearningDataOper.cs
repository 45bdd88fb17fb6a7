/*
 * Links a spreadsheet cell container to learning-data creation. CreateLearnData may first open a
 * modal dialog where the user reviews variable configurations. The dialog's values are seeded from
 * the sheet, and confirmed values are written back to both the configuration store and the cells.
 * It then picks a judge implementation from the current node's trait type, hands it the shared
 * cell pack and asks it to build learning data, optionally evaluating at once. Every cell read and
 * write goes through the pack's Container.
 */
using VeldeVo.ZL.Bussiness.CellDataOper;
using VeldeVo.ZL.Bussiness.CellDataOper.JudgeCellOper;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Library.Helper;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.Service.Configuration.UserConfigService;
using VeldeVo.ZL.Service.TreeListOper;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace VeldeVo.ZL.GARTEREL.Bussiness.CellDataOper
{
    public class CellLearningDataOper
    {
        /// <summary>
        /// Passed on to each helper this class creates, so the config operator and the judge act on
        /// the same workbook as this instance.
        /// </summary>
        VeldeVo.ZL.GARTEREL.Pack.CellPack _cellPack;
        #region 属性
        /// <summary>
        /// 单元格相关操作
        /// </summary>
        IPMCell cellOper
        {
            get
            {
                // Read on every access, so it reflects whatever container the pack holds at that
                // moment.
                return _cellPack.Container;
            }
        }
        #endregion
        #region 构造函数
        public CellLearningDataOper(VeldeVo.ZL.GARTEREL.Pack.CellPack pack)
        {
            _cellPack = pack;
            InitConfig();
        }
        #endregion
        #region 成员方法
        /// <summary>
        /// 初始化配置
        /// </summary>
        private void InitConfig()
        {
        }

        /// <summary>
        /// 实例化变量配置页面,因为特殊原因要改为同步执行
        /// </summary>
        public void ShowSetVarconfigView()
        {
            ICellConfigOper _cellConfigOper = new CellConfigOper();
            // This same operator instance is reused after the dialog closes to save the edited
            // configurations.
            _cellConfigOper._cellPack = this._cellPack;
            var varConfigModels = _cellConfigOper.GetVarConfigs().Select(m => new VarConfigViewModel()
            {
                CellSigns = m.CellSigns,
                Coloum = m.Coloum,
                Descript = m.Descript,
                Id = m.Id,
                OrderNumber = m.OrderNumber,
                Row = m.Row,
                Sheet = m.Sheet,
                VarName = m.VarName,
                ViewColoum = ExcelConvert.ToName(m.Coloum),
                VarValue = m.VarValue
            }).ToList();
            // With no configured variables no dialog is shown and nothing is saved.
            if (varConfigModels.Count > 0)
            {
                SettingVarConfigView varContryWin = VeldeVo.ZL.Core.WindowsLoadManager.CreateWindow<SettingVarConfigView>();
                ObservableCollection<VarConfigViewModel> models = new ObservableCollection<VarConfigViewModel>();
                foreach (var item in varConfigModels)
                {
                    // A -1 sheet, row or column marks a variable with no bound cell. Such entries
                    // are still listed but keep their stored value and column text.
                    if (item.Sheet != -1 && item.Row != -1 && item.Coloum != -1)
                    {
                        string varValue = cellOper.GetCellString(new CellSign(item.Coloum, item.Row, item.Sheet));
                        // Only a non-empty numeric cell overrides the stored value, so a blank or
                        // text cell leaves the configured value in place.
                        if (!string.IsNullOrEmpty(varValue) && CommonHelper.IsStrDouble(varValue))
                        {
                            item.VarValue = varValue;
                        }
                        // A non-positive column is shown as its raw number, for example 0 becomes
                        // "0", instead of a column name.
                        if (item.Coloum > 0)
                        {
                            item.ViewColoum = ExcelConvert.ToName(item.Coloum);
                        }
                        else
                        {
                            item.ViewColoum = item.Coloum.ToString();
                        }
                    }
                    models.Add(item);
                }
                varContryWin.ViewModel.VarConfigModels = models;
                // ShowDialog blocks until the window closes. Only a true result persists the
                // edits, so cancelling discards them.
                if (varContryWin.ShowDialog() == true)
                {
                    var contryConfigModel = varContryWin.ViewModel.VarConfigModels;
                    if (contryConfigModel.Count > 0)
                    {
                        // Every row, bound or not, is saved back to the configuration.
                        _cellConfigOper.UpdateVarConfig(contryConfigModel.Select(m => new VarConfigModel
                        {
                            CellSigns = m.CellSigns,
                            Coloum = m.Coloum,
                            Descript = m.Descript,
                            Id = m.Id,
                            OrderNumber = m.OrderNumber,
                            Row = m.Row,
                            Sheet = m.Sheet,
                            VarName = m.VarName,
                            VarValue = m.VarValue
                        }).ToList());
                        foreach (var item in contryConfigModel.ToList())
                        {
                            // Only numeric values that have a bound cell are written to the sheet.
                            if (CommonHelper.IsStrDouble(item.VarValue) && item.Sheet != -1 && item.Row != -1 && item.Coloum != -1)
                            {
                                double dValue = double.Parse(item.VarValue);
                                // A zero is skipped, so "0" or "0.00" leaves the cell untouched.
                                // Other values are reformatted through double, so "12.50" is
                                // written as "12.5" under a culture using '.' as decimal
                                // separator.
                                if (dValue != 0)
                                {
                                    cellOper.SetCellString(new CellSign(item.Coloum, item.Row, item.Sheet), dValue.ToString());
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                return;
            }
        }

        public void CreateLearnData(JudgeCellMessage msg)
        {
            // The variable dialog runs first and synchronously, so confirmed values are already in
            // the cells before learning data is built. It is skipped for delayed loads.
            if (LearnDataConfigService.Current.Config.PopVariableSet)
            {
                if (!msg.Msg.IsDelayedLoad)
                {
                    ShowSetVarconfigView();
                }
            }
            // Without a current node no learning data is built, even though the dialog may already
            // have run.
            if (msg.CurNode != null)
            {
                IJudgeCell judgeCellOper;
                // TraitId is cast to TraitType. TraitType.国标资产负债表 and 国标资产负债表2 share NewGBJudge,
                // and any unmatched id falls back to DefaultJudge.
                switch ((TraitType)msg.CurNode.TraitId)
                {
                    case TraitType.普通资产负债表:
                        {
                            judgeCellOper = new CommonJudge();
                            break;
                        }
                    case TraitType.国标资产负债表:
                        {
                            judgeCellOper = new NewGBJudge();
                            break;
                        }
                    case TraitType.国标资产负债表2:
                        {
                            judgeCellOper = new NewGBJudge();
                            break;
                        }
                    default:
                        {
                            judgeCellOper = new DefaultJudge();
                            break;
                        }
                }
                // The pack is assigned before CreateLearnData so the judge works on this
                // instance's cells.
                judgeCellOper._cellPack = this._cellPack;
                judgeCellOper.CreateLearnData(msg);
                // When automatic evaluation is enabled, the freshly created data is judged
                // immediately, passing false as the second argument.
                if (LearnDataConfigService.Current.Config.AutoEvaluation)
                {
                    judgeCellOper.JudgeCell(msg, false);
                }
            }
        }
        #endregion
    }
}
