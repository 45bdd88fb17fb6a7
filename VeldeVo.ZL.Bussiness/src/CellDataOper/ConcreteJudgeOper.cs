/*
 * Loads the cell's preset configs and, when there are any, builds an evaluation summary config
 * from the user ini file if it exists or from system defaults if not. It then passes the configs
 * to one of two creators: the first named item sends them to ConcreteOper with the text of the
 * cell its first sign points to, and otherwise the second named item sends them to MortarOper.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using VeldeVo.ZL.Objects.Convert;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.Objects.ProtoObject;
using VeldeVo.ZL.Entity.Entities.CellConfig;
using VeldeVo.ZL.Service.Configuration.ConfigModel;
using VeldeVo.ZL.Entity.Constant;
using System.IO;

namespace VeldeVo.ZL.Bussiness.CellDataOper
{
    public class ConcreteJudgeOper
    {
        CellPack _cellPack;
        private IPMCell cellOper;
        private ICellConfigOper _configOperation;

        public ConcreteJudgeOper(CellPack cellPack)
        {
            _cellPack = cellPack;
            _configOperation = new CellConfigOper();
            _configOperation._cellPack = _cellPack;
            cellOper = _cellPack.Container;
        }

        public void ConcreteJudge()
        {
            // Re-reads Container on each call instead of relying on the value taken in the
            // constructor.
            cellOper = _cellPack.Container;
            var dbConcretePourings = this._cellPack.CellConfig.GetPreConfigs()?.ToList();
            if (dbConcretePourings != null && dbConcretePourings.Count > 0)
            {
                bool configExsit = File.Exists(Variable.UserConfigIniFile);
                var evaluateSummaryConfig = new EvaluateSummaryConfig();
                // The ini file is read only when it exists, so a first run falls back to the
                // system defaults.
                if (configExsit)
                {
                    evaluateSummaryConfig.SetConfigData();
                }
                else
                {
                    evaluateSummaryConfig.InitSystemConfig();
                }
                
                // The first named item wins, so when both items are present only ConcreteOper
                // runs.
                if (dbConcretePourings.Where(m => m.ItemName == "混凝土浇筑-班组").FirstOrDefault() != null)
                {
                    var cellSigns = dbConcretePourings.Where(m => m.ItemName == "混凝土浇筑-班组").Select(m => m.CellSigns).FirstOrDefault();
                    // Blank signs end the call with nothing created.
                    if (string.IsNullOrEmpty(cellSigns))
                    {
                        return;
                    }
                    var cellSignList = Converter<List<CellSignExt>>.JsonDeserialize(cellSigns);
                    // Only the first sign is used to locate the cell.
                    CellSign safeFlag = cellOper.GetCellPos(cellSignList.FirstOrDefault()?.CellVar);
                    var cellString = cellOper.GetCellString(safeFlag);
                    var protoOper = new ConcreteOper() { _cellOper = cellOper,evaluateSummaryConfig= evaluateSummaryConfig };
                    protoOper.Create(dbConcretePourings, cellString);
                }
                else if (dbConcretePourings.Where(m => m.ItemName == "混凝土浇筑-拌合站").FirstOrDefault() != null)
                {
                    var mortarOper = new MortarOper() { _cellOper = cellOper, evaluateSummaryConfig = evaluateSummaryConfig };
                    mortarOper.Create(dbConcretePourings);
                }
            }
        }

    }
}
