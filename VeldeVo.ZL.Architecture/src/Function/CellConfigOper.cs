/*
 * Opens a cell package database through CellPack, using the "WinCell" IPMCell implementation
 * resolved from the AOP container, and reads capacity formula groups from its assessment configs.
 * One overload deserializes each config's CapacityEXP as a JSON list of AssFormulaDto. The other
 * treats CapacityEXP as semicolon-separated ids and looks them up among the template formulas for
 * a pack id. Both drop formulas named "" or "0" and keep only the first formula seen for each
 * name. Dispose the instance when done so the pack is released.
 */
using VeldeVo.ZL.Entity.Entities.CellConfig;
using VeldeVo.ZL.Objects.Convert;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.GARTEREL.Pack;
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeVo.ZL.GARTEREL.Pack.TreeListOper;
using VeldeVo.ZL.IModule;
using VeldeVo.ZL.Core.AOP;
using VeldeVo.ZL.Cell.WinCell.Base;

namespace VeldeVo.ZL.Architecture.Function
{
    public class CellConfigOper : IDisposable
    {
        private CellPack _cellPack;

        public CellConfigOper(string dbfile)
        {
            _cellPack = new CellPack();
            IPMCell resolveNamed = AopClassBuilder.GetInstance().ResolveNamed<IPMCell>("WinCell");
            _cellPack.Open(dbfile, resolveNamed, true,true);
        }

        /// <summary>
        /// Disposes the pack, which deletes the working copy it unpacked beside the database file.
        /// </summary>
        public void Dispose()
        {
            _cellPack?.Dispose();
        }

        public List<AssFormulaDto> GetCapacityGroupFormulas()
        {
            List<AssFormulaDto> listFormulas = new List<AssFormulaDto>();
            // "0" marks a config without a capacity group and is filtered out here; empty strings
            // pass this filter and are skipped by the IsNullOrEmpty check below.
            List<string> csGroupList = _cellPack?.CellConfig?.GetAssConfigs()?.Where(m => m.CapacityEXP != "0" )?.Select(m => m.CapacityEXP)?.ToList();
            if (csGroupList == null)
            {
                csGroupList = new List<string>();
            }

            foreach (string item in csGroupList)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    List<AssFormulaDto> dtoItemList = Converter<List<AssFormulaDto>>.JsonDeserialize(item);
                    foreach (AssFormulaDto dto in dtoItemList)
                    {
                        if (dto.FormulaName.Equals("") || dto.FormulaName.Equals("0"))
                        {
                            continue;
                        }
                        else
                        {
                            // Deduplication is by FormulaName only. When two configs carry
                            // formulas with the same name, the one from the earlier config is kept
                            // and later ones are dropped, even if their Formula differs.
                            if (!listFormulas.Exists(m => m.FormulaName.Equals(dto.FormulaName)))
                            {
                                listFormulas.Add(dto);
                            }
                        }
                    }
                }
            }
            return listFormulas;
        }

        public List<AssFormulaDto> GetCapacityGroupFormulas(string packId)
        {
            List<AssFormulaDto> listFormulas = new List<AssFormulaDto>();
            List<string> dbCsGroupList = _cellPack?.CellConfig?.GetAssConfigs()?.Where(m => m.CapacityEXP != "0" && m.CapacityEXP != "")?.Select(m => m.CapacityEXP)?.ToList();
            if (dbCsGroupList == null)
            {
                dbCsGroupList = new List<string>();
            }

            // The template list is read once per call and reused for every config.
            var tempCsGroupList =
                VeldeVo.ZL.GARTEREL.Pack.TreeListOper.TemplateFormulaManager.GetTemplateFormulaByPackId(packId).ToList();
            foreach (string item in dbCsGroupList)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    // Example: CapacityEXP "id1;id2" gives the ids id1 and id2, and each template
                    // formula whose Id is one of them is taken, in template order and not in the
                    // order listed here.
                    List<string> listGids = item.Split(';').ToList();
                    var listTemp = tempCsGroupList.Where(m => listGids.Contains(m.Id)).ToList();
                    foreach (var tempFormula in listTemp)
                    {
                        if (tempFormula.FormulaName.Equals("") || tempFormula.FormulaName.Equals("0"))
                        {
                            continue;
                        }
                        else
                        {
                            if (!listFormulas.Exists(m => m.FormulaName.Equals(tempFormula.FormulaName)))
                            {
                                listFormulas.Add(new AssFormulaDto()
                                {
                                    Criterion = tempFormula.Criterion,
                                    Formula = tempFormula.Formula,
                                    FormulaId = new Guid(tempFormula.Id),
                                    FormulaName = tempFormula.FormulaName,
                                    GroupId = tempFormula.GroupId,
                                    OrderId = tempFormula.OrderId,
                                    Tag = tempFormula.Tag,
                                    TypeId = tempFormula.TypeId,
                                });
                            }
                        }
                    }
                }
            }
            return listFormulas;
        }
    }
}
