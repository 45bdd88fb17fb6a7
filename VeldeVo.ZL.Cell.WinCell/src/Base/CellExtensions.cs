 namespace VeldeVo.ZL.Cell.WinCell.Base
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// 单元格式
    /// </summary>
    public class CellPrintInfo
    {
        /// <summary>
        /// Header and footer start empty, not null; every numeric layout code and margin starts at
        /// 0, which selects the first listed option for each.
        /// </summary>
        public CellPrintInfo()
        {
            Header = string.Empty;
            Footer = string.Empty;
        }

        /// <summary>
        /// 页眉
        /// </summary>
        public string Header { get; set; }

        /// <summary>
        /// 页脚
        /// </summary>
        public string Footer { get; set; }

        /// <summary>
        /// 字体
        /// 0 : 宋体
        /// 1 : 黑体
        /// </summary>
        public int Font { get; set; }

        /// <summary>
        /// 字号
        /// 0 : 小二
        /// 1 : 三号
        /// 2 : 四号
        /// 3 : 五号(中)
        /// 4 : 小五
        /// 5 : 六号
        /// 6 : 小六
        /// 7 : 七号
        /// 8 : 八号
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// 风格
        /// 0 : 标准风格
        /// 2 : 加宽风格
        /// </summary>
        public int Style { get; set; }

        /// <summary>
        /// 颜色
        /// 0 : 黑色
        /// 1 : 红色
        /// </summary>
        public int Color { get; set; }

        /// <summary>
        /// 左打印边距
        /// </summary>
        public int LMargin { get; set; }

        /// <summary>
        /// 右打印边距
        /// </summary>
        public int RMargin { get; set; }

        /// <summary>
        /// 顶部打印边距
        /// </summary>
        public int TMargin { get; set; }

        /// <summary>
        /// 底部打印边距
        /// </summary>
        public int BMargin { get; set; }

        /// <summary>
        /// 水平（横向）对齐方式
        /// 0 : 两端对齐
        /// 1 : 左对齐
        /// 2 : 中间对齐
        /// 3 : 右对齐
        /// </summary>
        public int HAlign { get; set; }

        /// <summary>
        /// 垂直（纵向）对齐方式
        /// 0 : 顶部对齐
        /// 1 : 上下居中
        /// 3 : 底部对齐
        /// </summary>
        public int VAlign { get; set; }

        /// <summary>
        /// 打印方向
        /// 0 : 横向
        /// 1 : 纵向
        /// </summary>
        public int Orient { get; set; }
    }

    /// <summary>
    /// 单元格行列
    /// </summary>
    public class CellColRowInfo
    {
        /// <summary>
        /// 获取行列宽度/运动模式
        /// 获取 Get / Set
        /// </summary>
        public int Value { get; set; }

        /// <summary>
        /// 行列、宽度高度,运动模式
        /// </summary>
        public int Type { get; set; }
    }

    /// <summary>
    /// 单元格样式状态
    /// </summary>
    public class CellSelectedState
    {
        /// <summary>
        /// Only FontName is initialised; FontSize is 0 and every flag is false until the state is
        /// read from a cell.
        /// </summary>
        public CellSelectedState()
        {
            FontName = string.Empty;
        }

        /// <summary>
        /// 字体名称
        /// </summary>
        public string FontName { get; set; }
        /// <summary>
        /// 字体大小
        /// </summary>
        public float FontSize { get; set; }
        /// <summary>
        /// 是否为粗体
        /// </summary>
        public bool Bold { get; set; }
        /// <summary>
        /// 是否为斜体
        /// </summary>
        public bool Italic { get; set; }
        /// <summary>
        /// 是否为下划线
        /// </summary>
        public bool UnderLine { get; set; }
        /// <summary>
        /// 是否为删除线
        /// </summary>
        public bool Strikeout { get; set; }
        /// <summary>
        /// 对齐状态
        /// 0 : 左对齐
        /// 1 : 居中对齐
        /// 2 : 右对齐
        /// 3 : 整体居中 
        /// </summary>
        public int Align { get; set; }
        /// <summary>
        /// 是否自适应
        /// </summary>
        public bool AutoZoom { get; set; }
        /// <summary>
        /// 是否自动换行
        /// </summary>
        public bool MultiLine { get; set; }
        /// <summary>
        /// 是否加锁
        /// </summary>
        public bool Locked { get; set; }
        /// <summary>
        /// 是否绑定了数据集
        /// </summary>
        public bool DataSet { get; set; }
    }

    /// <summary>
    /// 单元格扩展数据
    /// </summary>
    public class CellDataExt
    {
        /// <summary>
        /// 数据ID
        /// </summary>
        public int CellId { get; set; }
        /// <summary>
        /// 数据类型ID
        /// </summary>
        public int TypeId { get; set; }
        /// <summary>
        /// 数据值
        /// </summary>
        public string Value { get; set; }
    }

    /// <summary>
    /// 单元格数据
    /// </summary>
    public class CellData
    {
        /// <summary>
        /// 单元格值
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Unlike CellImageExportRec.Pos, this position is not created by a constructor and stays
        /// null until it is assigned.
        /// </summary>
        public CellSign cellPos { get; set; } 
    }

    
    /// <summary>
    /// 浮动图片位置参数
    /// </summary>
    public class FloatImageExportRec : ImageExportRec
    {
        /// <summary>
        /// Plain public fields with no defaults: the name is null and every number is 0 until
        /// filled, so a zero width or height is possible.
        /// </summary>
        public string FloatImageName;
        public int Sheet;
        public int X;
        public int Y;
        public int Height;
        public int Width;
        public bool IsShow;
        public bool IsPrint;
        /// <summary>
        /// IsPrintEx is a separate flag from IsPrint and is stored independently; setting one never
        /// changes the other.
        /// </summary>
        public bool IsPrintEx;
        public bool AllowEditByMouse;
    }

    /// <summary>
    /// 单元格图片导出记录数据加载
    /// </summary>
    public class CellImageExportRec : ImageExportRec
    {
        /// <summary>
        /// 图片单元格位置
        /// </summary>
        public CellSign Pos;
        /// <summary>
        /// Style, Halign and Valign are raw integer codes with no range check; their meaning is
        /// left to whoever consumes the record.
        /// </summary>
        public int Style;
        public int Halign;
        public int Valign;

        /// <summary>
        /// Pos is created up front so code filling a loaded record can assign its fields directly
        /// without a null check.
        /// </summary>
        public CellImageExportRec()
        {
            Pos = new CellSign();
        }
    }

    /// <summary>
    /// 图片导出记录数据加载
    /// </summary>
    public class ImageExportRec
    {
        /// <summary>
        /// 图片编号
        /// </summary>
        public int ImageIndex;

        /// <summary>
        /// 文件导出路径
        /// </summary>
        public string ExportFile;
    }

    /// <summary>
    /// 背影图片的参数
    /// </summary>
    public class BackImageExportRec : ImageExportRec
    {
        /// <summary>
        /// 背景图片
        /// 0：平铺
        /// 1：拉伸
        /// </summary>
        public int Option;
        /// <summary>
        /// 工作簿
        /// </summary>
        public int Sheet;
    }

    public class SetPageEndLinePara
    {
        public string Text { get; set; }
        public int LineHeight { get; set; }
        public bool Bold { get; set; }
        public int Align { get; set; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SetPageEndLinePara()
        {
            // The closing line starts with empty text, not null, so its text can be read or
            // concatenated without a null check.
            Text = "";
            // Bold is on by default, so callers that want a plain closing line must clear it
            // explicitly.
            Bold = true;
            // The default alignment code is 3; any caller that maps codes to alignments must
            // accept this value without setting Align first.
            Align = 3;
            // The default line height is 32, in whatever units the consumer of this holder uses; a
            // zero or negative value is never rejected here.
            LineHeight = 32;
        }
    }

    /// <summary>
    /// 单元格查找
    /// </summary>
    public class CellFind
    {
        #region 实例构造器
        /// <summary>
        /// Defaults give a find-only search (ShouldReplace false) with direction 1 and every other
        /// mode, range and option code at 0, so callers only set what differs.
        /// </summary>
        public CellFind()
        {
            // Both texts start empty, not null, so string operations work before the user types
            // anything.
            SearchContent = string.Empty;
            ReplaceContent = string.Empty;
            ShouldReplace = false;
            SearchDir = 1;
            SearchMode = 0;
            SearchRange = 0;
            SearchOption = 0;
        }
        #endregion
        /// <summary>
        /// 查找内容
        /// </summary>
        public string SearchContent;
        /// <summary>
        /// 替换内容
        /// </summary>
        public string ReplaceContent;
        /// <summary>
        /// 是否替换
        /// </summary>
        public bool ShouldReplace;
        /// <summary>
        /// 查找方向
        /// </summary>
        public int SearchDir;
        /// <summary>
        /// 查找模式
        /// </summary>
        public int SearchMode;
        /// <summary>
        /// 查找范围
        /// </summary>
        public int SearchRange;
        /// <summary>
        /// 查找选项
        /// </summary>
        public int SearchOption;
    }
}
