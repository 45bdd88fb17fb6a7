// Stand-in for the CELL50 spreadsheet (PMCellU): the option codes its callers pass as ints.
namespace PMCellU
{
    /// <summary>Alignment bits: one horizontal and one vertical value OR-ed together.</summary>
    public enum CellAlign
    {
        adHLeft = 1, adHRight = 2, adHCenter = 4, adHJustify = 64, adHMask = 71,
        adVTop = 8, adVBottom = 16, adVCenter = 32, adVJustify = 128, adVMask = 184
    }

    public enum CellFontStyle { fsNormal = 0, fsBold = 1, fsItalic = 2, fsUnderline = 4, fsStrikeout = 8 }

    /// <summary>Date formats of a cell; 1 is a plain cell.</summary>
    public enum DateStyle { dsNone = 1, dsDateTime = 12, dsDate = 13 }

    public enum CellTextStyle { tsNone = 0, tsMulitline = 1 }

    /// <summary>Input mode of a cell; ReadOnly (5) is what the callers call locked.</summary>
    public enum CellInput { ReadAndWrite = 0, OnlyPass = 2, ReadOnly = 5 }

    public enum HeightORWidthType { hw_Data = 0 }

    public enum BtnCellStyle { bkFlatSolid = 0, bkRaisedSolidNoCell = 1 }

    public enum VBKeyCode { kcBack = 8, kcDelete = 46 }

    /// <summary>Paper codes of PrintSetPaper (the Windows DMPAPER numbers).</summary>
    public enum PrintPaperSize { A3 = 8, A4 = 9, A5 = 11 }

    /// <summary>Side index of PrintGetMargin.</summary>
    public enum Align { Left = 0, Top = 1, Right = 2, Bottom = 3 }

    public enum PasteParam { copyAll = 0, skipNULLCell = 1 }
}
