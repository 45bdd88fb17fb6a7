/*
 * Keeps one lazily created viewer per document kind, cached in the browser fields, and hands out
 * the one that matches the selected node or file type. The cell viewer is built once, and its cell
 * operator is sent to other listeners through the MVVM Light messenger. Every later call rebuilds
 * the config, judge, learning and concrete helpers from that operator's pack and the current
 * node's data id. The message handlers use those helpers, so GetCellBrowser must run after
 * _curNode is set and before ConcreteJudge, CreateLearnData or a non-delayed capacity run. The
 * capacity logic reads a capacity text and keeps a JSON list of formula entries in the cell note
 * at the capacity position. It appends a unit when the text is a bare number, then fills main data
 * or replaces the project's sampling types for the data id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using DevExpress.Xpf.Core;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.CellDataOper;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Core.AOP;
using VeldeVo.ZL.DBSqlite.DbContexts;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.IModule;
using VeldeVo.ZL.Objects.Convert;
using VeldeVo.ZL.GARTEREL.Bussiness.CellDataOper;
using VeldeVo.ZL.GARTEREL.Bussiness.ContextMenu;
using VeldeVo.ZL.GARTEREL.Document;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.GARTEREL.Pack.ConfigOper;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Service.Configuration.ConfigModel;
using VeldeVo.ZL.Service.TreeListOper;
using Control = System.Windows.Forms.Control;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public partial class DocumentViewModel : ViewModelBase, IMessageRegistor
    {
        #region 事件



        public event EventHandler ClosedAllMainSubItemMenu;


        #endregion

        #region 属性



        public virtual CADSetConfig Config { get; set; }


        public Window MainView { get; set; }

        public ColumnDefinition CellContentWidth { get; set; }


        public ColumnDefinition ProjectTreeWidth { get; set; }

        /// <summary>
        /// cell的grid
        /// </summary>
        public Grid CellContentGrid { get; set; }

        public DXContentControl ContentControl { get; set; }

        public DXContentControl ContentControl2 { get; set; }
        #endregion



        /// <summary>
        /// Read from the service singleton on every access, so it follows whatever project
        /// operation the service holds at that moment.
        /// </summary>
        private ProjectOperation _projectOperation => ProjectService.Instance.ProjectOpetation;
        #region 受管理文档预览对象
        /// <summary>
        /// 获取当前正在使用的单元格预览对象
        /// </summary>
        /// <returns></returns>
        private IPmDocumentBrowser GetCellBrowser()
        {
            // The viewer, its cell, operator, context menu and right-click view model are created
            // only on the first call. The ShareCellOperMessage is sent just that once, so a
            // listener registered afterwards does not receive the operator.
            if (_cellBrowser == null)
            {
                IPMCell cell = AopClassBuilder.GetInstance().ResolveNamed<IPMCell>("cell");
                cellOper = new CellOper(cell);
                _contextMenu = new CellSheetTabContextMenu();
                // The resolved cell is cast to a WinForms Control for hosting, and the right-click
                // view model shares the same operator and viewer.
                var pmCellViewer = new PmCellViewer(cell as Control, cellOper);
                pmCellViewer.DataContext = new CellRightKeyViewModel(cellOper, pmCellViewer);
                _cellBrowser = pmCellViewer;
                Messenger.Default.Send<ShareCellOperMessage>(new ShareCellOperMessage()
                {
                    ShareCellOper = this.cellOper,
                }, Constant.MessageTokens.ShareCellOperMessageToken);
            }

            // Runs on every call, not only the first. The helpers are rebuilt against the same
            // pack but with the current node's data id, so calling again after a node change
            // retargets them. A null _curNode throws here.
            _configOperation = new CellConfigOperation(cellOper.PmPack, _curNode.DataId.ToString());
            _cellJudgeOper = new CellJudgeOper(cellOper.PmPack);
            _cellLearningDataOper = new CellLearningDataOper(cellOper.PmPack);
            _cellDataOperation = new CellConfigOper();
            _cellDataOperation._cellPack = cellOper.PmPack;

            _concreteJudgeOper = new ConcreteJudgeOper(cellOper.PmPack);
            return _cellBrowser;
        }
        /// <summary>
        /// Operator for the example viewer's own cell instance, kept apart from cellOper so the
        /// example sheet and the main sheet never share an operator.
        /// </summary>
        ICellOper exampleCellOper;
        /// <summary>
        /// 获取当前正在使用的单元格预览对象
        /// </summary>
        /// <returns></returns>
        private IPmDocumentBrowser GetExampleCellBrowser()
        {
            // Resolves a second named cell, distinct from the main one, and wraps it in a visible
            // list view. Later calls return the cached view.
            if (_exampleCellBrowser == null)
            {
                IPMCell cell = AopClassBuilder.GetInstance().ResolveNamed<IPMCell>("cell");
                exampleCellOper = new CellOper(cell);
                _exampleCellBrowser = new PmExampleListView(cell as Control, exampleCellOper)
                {
                    Visibility = Visibility.Visible
                };
            }
            return _exampleCellBrowser;
        }

        private IPmDocumentBrowser GetExplainWordBrowser()
        {
            // Kept apart from _wordBrowser, so an explanation document and a main Word document
            // each have their own viewer instance.
            return _explainWordBrowser ?? (_explainWordBrowser = new PmWordView());
        }

        private IPmDocumentBrowser GetExplainOrDocumentBrowser(FileType type)
        {
            // Frm and Oth both map to the example cell viewer and Doc maps to the explanation Word
            // viewer. Any other FileType value throws.
            switch (type)
            {
                case FileType.Frm:
                    return GetExampleCellBrowser();
                case FileType.Doc:
                    return GetExplainWordBrowser();
                case FileType.Oth:
                    return GetExampleCellBrowser();
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }
        #endregion

        #region 页面加载  和  单元格处理

        public void ConcreteJudge(ConcreteJudgeMessage msg)
        {
            // Uses the helper built in GetCellBrowser, and the field is null until that method has
            // run.
            _concreteJudgeOper.ConcreteJudge();
        }

        public void CreateLearnData(JudgeCellMessage msg)
        {
            // Also depends on GetCellBrowser having created the helper. The message is passed
            // through unchanged.
            _cellLearningDataOper.CreateLearnData(msg);
        }

        /// <summary>
        /// 容量计算
        /// </summary>
        /// <param name="msg"></param>
        private void CapacitySamplingOperFromMsd(CapacitySamplingOperMessage msg)
        {
            // The text is copied into a local for the ref parameter. Passing isDelay as true skips
            // the duplicate-text check and makes the run use the message's pack, data id and trait
            // id instead of the current viewer's.
            string capacityContent = msg.CapacityContent;
            CapacitySamplingOper(ref capacityContent, msg, true);
        }
        /// <summary>
        /// 如果不是来自于MSD计算
        /// </summary>
        /// <param name="content"></param>
        /// <param name="msg"></param>
        /// <param name="isDelay"></param>
        private void CapacitySamplingOper(ref string content, CapacitySamplingOperMessage msg = null, bool isDelay = false)
        {
            // Empty text does nothing. A non-delayed run also stops when the text equals
            // _capacityContent, so the same value is not processed twice.
            if (string.IsNullOrEmpty(content)) return;
            if (content.Equals(_capacityContent) && !isDelay)
                return;
            // The template pack guid is always taken from the current tree node, even for a
            // delayed run, so _curNode must be a ProjectTreeNode here.
            var curNode = _curNode as ProjectTreeNode;

            CellConfigOperation configOper;
            ICellOper curCellOper;
            int curTraitId;
            if (isDelay)
            {
                // The delayed path builds a fresh config and operator from the message's pack and
                // its container, leaving the view model's own helpers untouched.
                configOper = new CellConfigOperation(msg.cellPack, msg.DataId.ToString());//实例化配置类 
                curCellOper = new CellOper(msg.cellPack.Container);
                curTraitId = msg.TraitId;
            }
            else
            {
                configOper = _configOperation;
                curCellOper = cellOper;
                curTraitId = _curNode.TraitId;
            }


            // The first formula of the group supplies the default unit tag and the default entry.
            // An empty group leaves firstFormulaDto null, and no default entry is added.
            List<AssFormulaDto> list = configOper.GetCapacityGroupFormulas(curNode.TemplatePackGuid);
            string note = configOper.GetCapacityNote();
            CellSign cs = configOper.GetCapacityPosition();
            bool isStamdard = false;
            double count = 0;
            List<FormulaNoteDto> cList = new List<FormulaNoteDto>();
            var firstFormulaDto = list.FirstOrDefault();


            // A note that is not a valid JSON formula list is treated as absent and cleared in the
            // cell, so the code below takes the first-time path.
            if (!string.IsNullOrEmpty(note))
            {
                try
                {
                    Converter<List<FormulaNoteDto>>.JsonDeserialize(note);
                }
                catch
                {
                    note = string.Empty;
                    curCellOper.SetCellNote(cs, string.Empty);
                }
            }
            if (!string.IsNullOrEmpty(note))//cell为字符串形式  如果不为12组分增长量答案 那便是 其他两个和分级分布
            {
                // Standard text is the colon-separated form parsed by GetCapacityContent. Each
                // parsed name updates the count of the note entry with the same name. A count of
                // zero or less deselects that entry, and a positive count produces a result line.
                List<FormulaNoteDto> standardContent = GetCapacityContent(content, out isStamdard);
                cList = Converter<List<FormulaNoteDto>>.JsonDeserialize(note);

                if (isStamdard)
                {
                    var resMessage = new List<string>();
                    if (cList != null && cList.Count > 0)
                    {
                        foreach (var item in standardContent)
                        {
                            var dic = cList.Where(t => t.Name.Equals(item.Name)).FirstOrDefault();
                            if (dic != null)
                            {
                                dic.Count = item.Count;
                                if (item.Count <= 0)
                                {
                                    dic.IsSelect = false;
                                }
                                else
                                {
                                    resMessage.Add($"{item.Name}数据个数{item.Count}件。数据合格；该数据来源于{item.Tag}");
                                }
                            }
                        }
                        // The note is written back only when the deserialized list had entries.
                        curCellOper.SetCellNote(cs, Converter<List<FormulaNoteDto>>.JsonSerialize(cList));
                    }

                    // With no result line, a bare number gets the first formula's tag appended:
                    // "12" becomes "12" followed by that tag. Text that holds more than the number
                    // is left as it is.
                    if (resMessage.Count() <= 0)
                    {
                        var county = Functions.GetFirstStringNumber(content);
                        double.TryParse(county, out count);
                        if (county.Equals(content))
                        {
                            content = $"{content}{firstFormulaDto?.Tag}";
                        }
                    }
                    else if (resMessage.Count() == 1)
                    {
                        // IndexOf returns -1 when the line has no full-width colon, so the +1
                        // keeps the whole line.
                        content = resMessage[0].Substring(resMessage[0].IndexOf('：') + 1);
                    }
                    else
                    {
                        content = Functions.ExpandAndToString(resMessage);
                    }
                }
                else
                {
                    // For free text, the first number becomes the count of one entry, which is
                    // marked selected. That entry counts as standard, so no default entry is added
                    // below. The other entries keep their selection state.
                    var countx = Functions.GetFirstStringNumber(content);
                    double.TryParse(countx, out count);
                    if (countx.Equals(content))
                    {
                        content = $"{content}{firstFormulaDto?.Tag}";
                        //查询判断那个 然后调整 
                        var dic = cList.Where(t => t.Name.Equals("增长量")).FirstOrDefault() ?? cList.FirstOrDefault();
                        if (dic != null)
                        {
                            dic.IsSelect = true;
                            isStamdard = true;
                            dic.Count = count;
                            curCellOper.SetCellNote(cs, Converter<List<FormulaNoteDto>>.JsonSerialize(cList));
                        }
                    }
                    else
                    {
                        // Otherwise the first entry that is already selected is updated, or the
                        // first entry when none is selected. With an empty list nothing is
                        // selected, and the default entry is added below.
                        var dic = cList.Where(t => t.IsSelect).FirstOrDefault() ?? cList.FirstOrDefault();
                        if (dic != null)
                        {
                            dic.IsSelect = true;
                            isStamdard = true;
                            dic.Count = count;
                            curCellOper.SetCellNote(cs, Converter<List<FormulaNoteDto>>.JsonSerialize(cList));
                        }
                    }
                }
            }
            else//cell为第一次添加    或者为容量大于0.牌子的00两种 还是下载计算器 算出来的评分 增长   处理-添加单位
            {

                // Without a valid note, only the unit is added to a bare number, and the note list
                // is built next.
                var county = Functions.GetFirstStringNumber(content);
                double.TryParse(county, out count);
                if (county.Equals(content))
                {
                    content = $"{content}{firstFormulaDto?.Tag}";
                }
            }
            // The first formula becomes the selected default entry. When a note existed, the other
            // formulas are appended unselected with count 0 and the note is rewritten. When there
            // was no note, the note is not written here.
            if (!isStamdard && firstFormulaDto != null)
            {
                cList.Add(new FormulaNoteDto()
                {
                    Count = count,
                    Name = firstFormulaDto.FormulaName,
                    Tag = firstFormulaDto.Tag,
                    IsSelect = true,
                    TypeId = firstFormulaDto.TypeId
                });
                if (!string.IsNullOrEmpty(note))
                {
                    for (int i = 1; i < list.Count; i++)
                    {
                        var dto = new FormulaNoteDto
                        {
                            IsSelect = false,
                            Count = 0,
                            Name = list[i].FormulaName,
                            Tag = list[i].Tag,
                            TypeId = list[i].TypeId
                        };
                        cList.Add(dto);
                    }
                    curCellOper.SetCellNote(cs, Converter<List<FormulaNoteDto>>.JsonSerialize(cList));
                }
            }
            List<DbProjectDataSampType> tdTs = new List<DbProjectDataSampType>();


            // Trait 5 fills main data through the aeration helper and writes no sampling types.
            // Every other trait fills sampling types and replaces them in the project.
            if (curTraitId == 5)
            {
                AerationConfigOper oper;

                if (isDelay)
                {
                    oper = new AerationConfigOper(msg.cellPack);
                }
                else
                {
                    oper = new AerationConfigOper(cellOper.PmPack);
                }

                // Without a note, the remaining formulas are appended unselected but with the same
                // count. Only selected entries are passed to FillMainData.
                if (string.IsNullOrEmpty(note))
                {
                    for (int i = 1; i < list.Count; i++)
                    {
                        var dto = new FormulaNoteDto
                        {
                            IsSelect = false,
                            Count = count,
                            Name = list[i].FormulaName,
                            Tag = list[i].Tag,
                            TypeId = list[i].TypeId
                        };
                        cList.Add(dto);
                    }
                }

                oper.FillMainData(curNode.TemplatePackGuid, cList.Where(t => t.IsSelect).ToList(), true);
            }
            else
            {
                // A delayed run with a note passes true for both flags. Otherwise the flags are
                // note-present and note-empty, so exactly one of them is true.
                if (isDelay && !string.IsNullOrEmpty(note))
                {
                    tdTs = configOper.FillSampling(curNode.TemplatePackGuid, cList.Where(t => t.IsSelect).ToList(), true, true);
                }
                else
                {
                    tdTs = configOper.FillSampling(curNode.TemplatePackGuid, cList.Where(t => t.IsSelect).ToList(), !string.IsNullOrEmpty(note), string.IsNullOrEmpty(note));
                }
                // The old sampling types for this data id are deleted before the new ones are
                // added, so repeated runs do not pile up entries. A delayed call writes to the
                // message's project manager. Its data id comes from the message.
                if (!isDelay)
                {
                    var treeNode = _curNode as ProjectTreeNode;
                    if (treeNode != null)
                    {
                        new ProjectOperation(treeNode.ProjectMge).DeleteDataSimpTypes(_curNode.DataId.ToString());
                        treeNode.ProjectMge.ProjectDataSampTypeMge.AddRange(tdTs.ToArray());
                    }
                }
                else
                {
                    new ProjectOperation(msg.ProjectMge).DeleteDataSimpTypes(msg.DataId.ToString());
                    msg.ProjectMge.ProjectDataSampTypeMge.AddRange(tdTs.ToArray());
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="content"></param>
        /// <param name="isStandard">为true表示是这三个的内容 false表示是其他</param>
        /// <returns></returns>
        private List<FormulaNoteDto> GetCapacityContent(string content, out bool isStandard)
        {
            // Returns a non-empty list only when the text contains both markers and every
            // ';'-separated part splits on the full-width colon into exactly two pieces, the
            // second of which holds a number. Any failing part discards all items parsed so far.
            // For example, "增长量：12kg" gives name 增长量, count 12 and tag "kg" when the number text
            // found is "12".
            isStandard = false;

            List<FormulaNoteDto> countDtos = new List<FormulaNoteDto>();
            if (content.Contains("该数据来源于") && content.Contains("数据合格"))
            {
                var strs = content.Split(';');
                for (int i = 0; i < strs.Length; i++)
                {
                    FormulaNoteDto item = new FormulaNoteDto();
                    var iss = strs[i].Split('：');
                    if (iss.Length == 0 || iss.Length != 2)
                    {
                        countDtos = new List<FormulaNoteDto>();
                        break;
                    }
                    item.Name = iss[0];
                    var issCount = Functions.GetStringDoubleNumber(iss[1]);
                    if (string.IsNullOrEmpty(issCount))
                    {
                        countDtos = new List<FormulaNoteDto>();
                        break;
                    }
                    item.Count = double.Parse(issCount);
                    // The tag is the value text with the number removed. Replace removes every
                    // occurrence of that number text, not just the first.
                    item.Tag = iss[1].Replace(issCount, "");
                    countDtos.Add(item);
                }
            }
            if (countDtos.Count > 0)
            {
                isStandard = true;
            }
            return countDtos;
        }

        private void SetCapacityCellAndNote(string content, string note, CellSign pos)
        {
            // Writes through the main cell operator, so it targets the main viewer's sheet and not
            // the example one.
            cellOper.SetCellString(pos, content);
            cellOper.SetCellNote(pos, note);
        }
        #endregion

        #region 其他文档类型预览对象
        /// <summary>
        /// 获取pdf预览对象
        /// </summary>
        /// <returns></returns>
        private IPmDocumentBrowser GetPdfBrowser()
        {
            return _pdfBrowser ?? (_pdfBrowser = new PmPdfViewer());
        }
        /// <summary>
        /// 获取word预览对象
        /// </summary>
        /// <returns></returns>
        private IPmDocumentBrowser GetWordBrowser()
        {
            return _wordBrowser ?? (_wordBrowser = new PmWordView());
        }
        /// <summary>
        /// 获取网页预览对象
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private IPmDocumentBrowser GetWebBrowser(string url)
        {
            // The viewer is created once. The given URL is loaded on every call.
            if (_webBrowser == null)
            {
                _webBrowser = new PmWebBrowserViewer();
            }
            _webBrowser.LoadFile(url, true);
            return _webBrowser;
        }
        /// <summary>
        /// 获取文件预览对象
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="nodeName"></param>
        /// <param name="ext"></param>
        /// <returns></returns>
        private IPmDocumentBrowser GetFileViewer(string filePath, string ext, string nodeName)
        {
            if (_fileBrowser == null)
            {
                _fileBrowser = new PmFileViewer();
            }

            // Like the web viewer, the file viewer loads the given file on every call.
            _fileBrowser.LoadData(filePath, ext, nodeName);

            return _fileBrowser;
        }
        #endregion

        #region 文档预览对象

        /// <summary>
        /// Each viewer field is filled on first use by its getter and then reused for the lifetime
        /// of the view model.
        /// </summary>
        private IPmDocumentBrowser _cellBrowser;
        private IPmDocumentBrowser _pdfBrowser;
        private IPmDocumentBrowser _wordBrowser;
        private IPmDocumentBrowser _fileBrowser;
        private IPmDocumentBrowser _exampleCellBrowser;
        private IPmDocumentBrowser _explainWordBrowser;
        private IPmDocumentBrowser _webBrowser;

        #endregion

        /// <summary>
        /// 当前选择的树节点
        /// </summary>
        private TreeNode _curNode = null;
        /// <summary>
        /// cell管理对象
        /// </summary>
        private CellConfigOperation _configOperation;
        /// <summary>
        /// 单元格操作对象
        /// </summary>
        private ICellOper cellOper;
        /// <summary>
        /// Compared with incoming text to skip repeated non-delayed capacity runs.
        /// </summary>
        private string _capacityContent;
        /// <summary>
        /// Created in GetCellBrowser, with its pack assigned after construction.
        /// </summary>
        private ICellConfigOper _cellDataOperation;
        private CellJudgeOper _cellJudgeOper;
        private CellLearningDataOper _cellLearningDataOper;
        public TableConfig _systemTableConfig;
        private ConcreteJudgeOper _concreteJudgeOper;
        Dictionary<string, double> dicVars = null;


        #region 这一部分是 需要检查的SheetTab页上得右键菜单处理 和 工作簿的处理

        /// <summary>
        /// Created together with the cell viewer when that viewer is first built.
        /// </summary>
        private CellSheetTabContextMenu _contextMenu;

        public bool isCheckExampleOrExplain = false;

        #endregion
    }
}
