/*
 * Edits a part's capacity text and the JSON list of formula notes stored beside it. SelectCapacity
 * builds one row per capacity-group formula of a pack, marks the rows recorded in a saved note
 * JSON, and shows a dialog. It then turns the chosen rows into display text and fresh note JSON.
 * CapacitySamplingOper takes typed capacity text and writes Capacity and CapacityJson on a Part,
 * using GetCapacityContent to parse "name：countTag;..." text. Both public methods read the
 * formulas through cellConfigOper.GetCapacityGroupFormulas(packId).
 */
using VeldeVo.ZL.Entity.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using VeldeVo.ZL.GARTEREL.Controls.CommonWindow.Views;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Architecture.Model;
using VeldeVo.ZL.Objects.Convert;
using VeldeVo.ZL.GARTEREL.Controls.CommonWindow.Model;
using VeldeVo.ZL.Bussiness;
using AssFormulaListModel = VeldeVo.ZL.GARTEREL.Controls.CommonWindow.Model.AssFormulaListModel;

namespace VeldeVo.ZL.Architecture.Function
{
    /// <summary>
    /// Has no fields, so each call works only on its arguments and on the Part it is given.
    /// </summary>
    public class CapacityOper
    {
        #region 编辑容量
        /// <summary>
        /// 编辑容量
        /// </summary>
        /// <param name="note"></param>
        /// <param name="cellConfigOper"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string SelectCapacity(string note, CellConfigOper cellConfigOper, List<FormulaNoteDto> listNodes, string packId, out string noteJson)
        {
            // The window is created here but only shown after its FormulaList has been filled.
            CapacitySelectView selectView = WindowsLoadManager.CreateWindow<CapacitySelectView>(CommonHelp.CatalogView);
            // Every formula of the capacity group starts as an unselected row with Count 0, so the
            // dialog always offers the full set.
            List<AssFormulaDto> allformulas = cellConfigOper.GetCapacityGroupFormulas(packId);
            List<AssFormulaListModel> assModelList = new List<AssFormulaListModel>();
            noteJson = string.Empty;
            foreach (var item in allformulas)
            {
                AssFormulaListModel ass = new AssFormulaListModel()
                {
                    IsSelected = false,
                    Count = 0,
                    FormulaName = item.FormulaName,
                    Tag = item.Tag,
                    TypeId = item.TypeId,
                };
                assModelList.Add(ass);
            }

            if (!string.IsNullOrEmpty(note))
            {
                // The incoming listNodes value is replaced by the saved note JSON, which decides
                // the starting count and selection of each row.
                listNodes = Converter<List<FormulaNoteDto>>.JsonDeserialize(note);
                if (listNodes != null && listNodes.Count > 0)
                {
                    foreach (var node in listNodes)
                    {
                        //选择公式
                        AssFormulaListModel assFormula = assModelList.Where(m => m.FormulaName == node.Name && m.Tag == node.Tag && m.TypeId == node.TypeId).FirstOrDefault();
                        if (assFormula != null)
                        {
                            assFormula.Count = node.Count;
                            assFormula.IsSelected = node.IsSelect;
                        }
                    }
                }
            }
            selectView.FormulaList = assModelList;
            // Only a true dialog result produces output; on cancel the method returns an empty
            // string and noteJson stays empty.
            if (selectView.ShowDialog() == true)
            {
                // A row counts as chosen only if it is both ticked and has a positive count.
                List<AssFormulaListModel> selectedNodes = selectView.FormulaList.Where(m => m.IsSelected == true && m.Count > 0).ToList();
                List<string> contexts = new List<string>();
                listNodes = new List<FormulaNoteDto>();
                // One chosen row gives just count and tag, e.g. Count 5 and Tag "Ah" give "5Ah".
                // Several give "name：countTag" parts joined by ';', e.g. "A：5Ah;B：3Ah". Note the
                // full-width colon, which GetCapacityContent parses back.
                if (selectedNodes.Count == 1)
                {
                    if (selectedNodes[0].Count > 0)
                    {
                        contexts.Add(string.Format("{0}{1}", selectedNodes[0].Count, selectedNodes[0].Tag));
                    }
                }
                else
                {
                    foreach (var item in selectedNodes)
                    {
                        if (item.Count > 0)
                        {
                            contexts.Add(string.Format("{0}：{1}{2}", item.FormulaName, item.Count, item.Tag));
                        }
                    }
                }
                // Every row goes into the note list, chosen or not, so the JSON keeps the whole
                // formula set. Rows with a zero or negative count are unticked first.
                foreach (var assModel in selectView.FormulaList)
                {
                    if (assModel.Count <= 0)
                    {
                        assModel.IsSelected = false;
                    }
                    listNodes.Add(new FormulaNoteDto() { IsSelect = assModel.IsSelected, Count = assModel.Count, Name = assModel.FormulaName, Tag = assModel.Tag, TypeId = assModel.TypeId });
                }
                // The list is empty only when the pack has no capacity-group formulas, and then
                // noteJson is "".
                noteJson = listNodes.Count > 0 ? Converter<List<FormulaNoteDto>>.JsonSerialize(listNodes) : "";
                return string.Join(";", contexts.ToArray());
            }
            return string.Empty;
        }
        #endregion

        #region 容量抽样
        /// <summary>
        /// 容量抽样
        /// </summary>
        /// <param name="newContent"></param>
        /// <param name="oldContent"></param>
        /// <param name="model"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CapacitySamplingOper(string newContent, string oldContent, Part model, CellConfigOper cellConfigOper, string packId)
        {
            // Every path that reaches the end assigns standardContent again, so this starting
            // value never ends up in model.Capacity.
            string standardContent = oldContent;
            // Returns true when the part was changed and false only when the text is unchanged.
            // Empty text clears both the capacity and its JSON.
            if (string.IsNullOrEmpty(newContent))
            {
                model.Capacity = "";
                model.CapacityJson = "";
                return true;
            }
            else if (newContent.Equals(oldContent))
            {
                return false;
            }
            else
            {
                List<AssFormulaDto> allformulas = cellConfigOper.GetCapacityGroupFormulas(packId);
                string json = model.CapacityJson;
                bool isStandard = false;
                List<FormulaNoteDto> assNotes = new List<FormulaNoteDto>();
                // Saved JSON with no selected note is treated as if there were none, so the
                // plain-number path below is used.
                if (!string.IsNullOrEmpty(json))
                {
                    assNotes = Converter<List<FormulaNoteDto>>.JsonDeserialize(json);
                    if (assNotes.Where(m => m.IsSelect).Count() <= 0)
                    {
                        json = string.Empty;
                    }
                }
                if (!string.IsNullOrEmpty(json))
                {
                    // Text is parsed as formula entries only when the part has saved notes with at
                    // least one selection.
                    List<FormulaNoteDto> result = GetCapacityContent(newContent, out isStandard);
                    if (isStandard)
                    {
                        List<string> strings = new List<string>();
                        if (assNotes != null && assNotes.Count > 0)
                        {
                            foreach (var dto in result)
                            {
                                // Matching here uses name and tag only, not type id. Parsed
                                // entries with no matching note are ignored, and notes the text
                                // does not mention keep their earlier count and selection.
                                FormulaNoteDto assNode = assNotes.Where(m => m.Name.Equals(dto.Name) && m.Tag.Equals(dto.Tag)).FirstOrDefault();
                                if (assNode != null)
                                {
                                    assNode.Count = dto.Count;
                                    if (dto.Count <= 0)
                                    {
                                        assNode.IsSelect = false;
                                    }
                                    else
                                    {
                                        assNode.IsSelect = true;
                                        strings.Add(string.Format("{0}：{1}{2}", dto.Name, dto.Count, dto.Tag));
                                    }
                                }
                            }
                            model.CapacityJson = Converter<List<FormulaNoteDto>>.JsonSerialize(assNotes);
                        }
                        // With no selected match, the capacity falls back to the first number in
                        // the text. One match keeps what follows the full-width colon, e.g.
                        // "A：5Ah" gives "5Ah". Several matches pass the list and ";" to
                        // ExpandAndToString.
                        if (!(strings.Count() > 0))
                        {
                            standardContent = newContent.GetFirstStringNumber();
                        }
                        else if (strings.Count() == 1)
                        {
                            standardContent = strings[0].Substring(strings[0].IndexOf('：') + 1);
                        }
                        else
                        {
                            standardContent = strings.ExpandAndToString<string>(";");
                        }
                    }
                    else
                    {
                        standardContent = newContent.GetFirstStringNumber();
                    }
                }
                else
                {
                    standardContent = newContent.GetFirstStringNumber();
                }
                // Non-standard text becomes a number plus the first formula's tag. For example, if
                // GetFirstStringNumber yields "12" and the tag is "Ah", Capacity is "12Ah" and the
                // note count is 12. A failed parse leaves the count at 0. With no formulas, the
                // bare number is kept.
                if (!isStandard)
                {
                    AssFormulaDto assFormula = allformulas.FirstOrDefault();
                    if (assFormula != null)
                    {
                        double standardCount = 0;
                        double.TryParse(standardContent, out standardCount);
                        standardContent = string.Format("{0}{1}", standardContent, assFormula.Tag);
                        assNotes = new List<FormulaNoteDto>();
                        assNotes.Add(new FormulaNoteDto() { Count = standardCount, Name = assFormula.FormulaName, Tag = assFormula.Tag, IsSelect = true, TypeId = assFormula.TypeId });
                        // The JSON is rewritten only when usable saved JSON existed. It then holds
                        // the first formula selected and every other formula unselected with Count
                        // 0. Otherwise CapacityJson is left as it was.
                        if (!string.IsNullOrEmpty(json))
                        {
                            for (int index = 1; index < allformulas.Count; index++)
                            {
                                FormulaNoteDto assNote = new FormulaNoteDto()
                                {
                                    IsSelect = false,
                                    Count = 0,
                                    Name = allformulas[index].FormulaName,
                                    Tag = allformulas[index].Tag,
                                    TypeId = allformulas[index].TypeId
                                };
                                assNotes.Add(assNote);
                            }
                            model.CapacityJson = Converter<List<FormulaNoteDto>>.JsonSerialize(assNotes);
                        }
                    }
                }
                model.Capacity = standardContent;
                return true;
            }
        }
        #endregion

        #region 获取公式
        /// <summary>
        /// 获取公式。
        /// </summary>
        /// <param name="content">待解析的内容。</param>
        /// <param name="isStandard">结果是否为标准格式。</param>
        /// <returns>解析到的公式。</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<FormulaNoteDto> GetCapacityContent(string content, out bool isStandard)
        {
            isStandard = false;
            List<FormulaNoteDto> listDtos = new List<FormulaNoteDto>();

            // Text counts as standard only if it has both a full-width colon and a ';'. A single
            // "A：5Ah" with no ';' yields an empty list.
            if (content.Contains("："))
            {
                if (content.Contains(";"))
                {
                    string[] items = content.Split(';');
                    for (int i = 0; i < items.Length; i++)
                    {
                        FormulaNoteDto dto = new FormulaNoteDto();
                        string[] temp = items[i].Split('：');
                        // Each ';' piece must split into exactly two parts on the full-width
                        // colon. Otherwise the whole list is discarded, so a trailing ';' (an
                        // empty piece) also fails.
                        if ((temp.Length <= 0) || (temp.Length != 2))
                        {
                            listDtos = new List<FormulaNoteDto>();
                            break;
                        }
                        dto.Name = temp[0];
                        // The tag is whatever remains after the number text is removed. If "5Ah"
                        // yields "5", the count is 5 and the tag is "Ah". Replace removes every
                        // occurrence of that number text.
                        string doubleStr = Functions.GetStringDoubleNumber(temp[1]);
                        if (string.IsNullOrEmpty(doubleStr))
                        {
                            listDtos = new List<FormulaNoteDto>();
                            break;
                        }
                        dto.Count = double.Parse(doubleStr);
                        dto.Tag = temp[1].Replace(doubleStr, "");
                        listDtos.Add(dto);
                    }
                }
            }
            // Any failed piece empties the list, so true here means every piece was parsed.
            if (listDtos.Count > 0)
            {
                isStandard = true;
            }
            return listDtos;
        }
        #endregion
    }
}
