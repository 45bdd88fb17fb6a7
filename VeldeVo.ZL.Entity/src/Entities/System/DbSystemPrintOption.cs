using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.Entity.Entities.System
{
    /// <summary>
    /// PrintOptions
    /// </summary>
    [Table("PrintOptions")]
    public class DbSystemPrintOption : EntityBase<string>
    {
        /// <summary>
        /// 打印机名称
        /// </summary>
        [StringLength(255)]
        public string Printer { get; set; }

        /// <summary>
        /// 打印机纸张方向
        /// </summary>
        public int PageOrient { get; set; }

        /// <summary>
        /// 直线左边距
        /// </summary>
        public int MarginLeft { get; set; }

        /// <summary>
        /// 直线右边距
        /// </summary>
        public int MarginRight { get; set; }

        /// <summary>
        /// 直线上边距
        /// </summary>
        public int MarginTop { get; set; }

        /// <summary>
        /// 直线下边距
        /// </summary>
        public int MarginBottom { get; set; }

        /// <summary>
        /// 字体名称
        /// </summary>
        [StringLength(50)]
        public string FontName { get; set; }

        /// <summary>
        /// 字体大小
        /// </summary>
        public float FontSize { get; set; }

        /// <summary>
        /// FontStyle
        /// </summary>
        public int FontStyle { get; set; }

        /// <summary>
        /// LeftHeader
        /// </summary>
        public string LeftHeader { get; set; }

        /// <summary>
        /// MiddleHeader
        /// </summary>
        public string MiddleHeader { get; set; }

        /// <summary>
        /// RightHeader
        /// </summary>
        public string RightHeader { get; set; }

        /// <summary>
        /// LeftFooter
        /// </summary>
        public string LeftFooter { get; set; }

        /// <summary>
        /// MiddleFooter
        /// </summary>
        public string MiddleFooter { get; set; }

        /// <summary>
        /// RightFooter
        /// </summary>
        public string RightFooter { get; set; }

        /// <summary>
        /// 报表纸张
        /// </summary>
        [StringLength(50)]
        public string PrintPaper { get; set; }

        /// <summary>
        /// PrintPaperWidth
        /// </summary>
        public int PrintPaperWidth { get; set; }
        
        /// <summary>
        /// PrintPaperHeight
        /// </summary>
        public int PrintPaperHeight { get; set; }

        /// <summary>
        /// 打印次序
        /// </summary>
        public int PrintOrder { get; set; }

        /// <summary>
        /// 激活中间的标题
        /// </summary>
        public bool ActivateHeaderAndFooter { get; set; }
        
        /// <summary>
        /// ActivateMargin
        /// </summary>
        public bool ActivateMargin { get; set; }
        
        /// <summary>
        /// PrintEleSign
        /// </summary>
        public bool PrintEleSign { get; set; }
        
        /// <summary>
        /// IsTD
        /// </summary>
        public bool IsTD { get; set; }

        /// <summary>
        /// Defaults for a new row only; rows loaded by Entity Framework have these overwritten with
        /// stored values. Anything not set here keeps its CLR default: margins and paper size 0,
        /// header and footer texts null, and all flags false, so margins and header/footer start
        /// switched off.
        /// </summary>
        public DbSystemPrintOption()
        {
            // Must stay within the 255-character limit on Printer.
            this.Printer = "打印机";
            this.PageOrient = 2;
            // Must stay within the 50-character limit on FontName.
            this.FontName = "微软雅黑";
            this.FontSize = 10F;
            // The paper is chosen by name, and must stay within 50 characters. PrintPaperWidth and
            // PrintPaperHeight stay 0, so nothing here fills them from this name.
            this.PrintPaper = "A4";
        }
    }
}
