/*
 * File kinds whose original members cover each value from 0 to 0x1a exactly once. The aliases
 * after ZIP reuse those numbers, except DbPath, CAO, CADX and Oth, which extend the range to 0x1e.
 */
namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    public enum FileType
    {
        AVI = 0x12,
        BMP = 8,
        Cell = 0,
        DOC = 1,
        DOCX = 6,
        DWG = 15,
        DXF = 0x10,
        GIF = 14,
        JPEG = 10,
        JPG = 9,
        MP3 = 0x15,
        MPEG = 0x11,
        PDF = 3,
        PNG = 7,
        RAR = 0x19,
        RMVB = 0x13,
        RTF = 4,
        SEP = 0x18,
        TIF = 11,
        TIFF = 12,
        TXT = 0x17,
        WAV = 20,
        WMF = 13,
        XLS = 2,
        XLSX = 5,
        XML = 0x16,
        ZIP = 0x1a,
        Doc = DOC,
        Pdf = PDF,
        Drawing = DWG,
        Picture = JPG,
        /// <summary>
        /// 记录数据库路径的数据（延迟加载）
        /// </summary>
        DbPath = 0x1b,
        /// <summary>
        /// CAD and Frm equal Cell (0), and SpecialTemplate and 范例 equal it through Frm. A file
        /// whose kind was never set therefore reads as any of these names.
        /// </summary>
        CAD = Cell,
        CAO = 0x1c,
        CADX = 0x1d,
        ExplainWord = DOC,
        ExplainCell = Cell,
        ExplainPDF = PDF,
        Frm = Cell,
        Oth = 0x1e,
        SpecialTemplate = Frm,
        范例 = Frm,
    }
}
