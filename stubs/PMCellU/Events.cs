// Stand-in for the CELL50 ActiveX interop (AxCELL50LibU): event arguments and handlers of the spreadsheet control.
namespace AxCELL50LibU
{
    public delegate void _DCell2000Events_KeyDown2EventHandler(object sender, _DCell2000Events_KeyDown2Event e);
    public delegate void _DCell2000Events_MouseLClickEventHandler(object sender, _DCell2000Events_MouseLClickEvent e);
    public delegate void _DCell2000Events_MouseRClickEventHandler(object sender, _DCell2000Events_MouseRClickEvent e);
    public delegate void _DCell2000Events_MouseDClickEventHandler(object sender, _DCell2000Events_MouseDClickEvent e);
    public delegate void _DCell2000Events_MenuStartEventHandler(object sender, _DCell2000Events_MenuStartEvent e);
    public delegate void _DCell2000Events_ChangeCellEventHandler(object sender, _DCell2000Events_ChangeCellEvent e);
    public delegate void _DCell2000Events_EndSizeColEventHandler(object sender, _DCell2000Events_EndSizeColEvent e);
    public delegate void _DCell2000Events_EndSizeRowEventHandler(object sender, _DCell2000Events_EndSizeRowEvent e);
    public delegate void _DCell2000Events_CheckCellChangedEventHandler(object sender, _DCell2000Events_CheckCellChangedEvent e);
    public delegate void _DCell2000Events_EditFinishEventHandler(object sender, _DCell2000Events_EditFinishEvent e);
    public delegate void _DCell2000Events_ButtonCellClickedEventHandler(object sender, _DCell2000Events_ButtonCellClickedEvent e);
    public delegate void _DCell2000Events_AllowEditSheetLabelEventHandler(object sender, _DCell2000Events_AllowEditSheetLabelEvent e);

    public class _DCell2000Events_KeyDown2Event { public int keycode; public int shift; public _DCell2000Events_KeyDown2Event(int keycode, int shift) { this.keycode = keycode; this.shift = shift; } }
    public class _DCell2000Events_MouseLClickEvent { public int col; public int row; public int updn; public _DCell2000Events_MouseLClickEvent(int col, int row, int updn) { this.col = col; this.row = row; this.updn = updn; } }
    public class _DCell2000Events_MouseRClickEvent { public int col; public int row; public int updn; public _DCell2000Events_MouseRClickEvent(int col, int row, int updn) { this.col = col; this.row = row; this.updn = updn; } }
    public class _DCell2000Events_MouseDClickEvent { public int col; public int row; public _DCell2000Events_MouseDClickEvent(int col, int row) { this.col = col; this.row = row; } }
    public class _DCell2000Events_MenuStartEvent { public int col; public int row; public int section; public _DCell2000Events_MenuStartEvent(int col, int row, int section) { this.col = col; this.row = row; this.section = section; } }
    public class _DCell2000Events_ChangeCellEvent { public int col; public int row; public _DCell2000Events_ChangeCellEvent(int col, int row) { this.col = col; this.row = row; } }
    public class _DCell2000Events_EndSizeColEvent { public int c1; public int c2; public int width; public _DCell2000Events_EndSizeColEvent(int c1, int c2, int width) { this.c1 = c1; this.c2 = c2; this.width = width; } }
    public class _DCell2000Events_EndSizeRowEvent { public int r1; public int r2; public int height; public _DCell2000Events_EndSizeRowEvent(int r1, int r2, int height) { this.r1 = r1; this.r2 = r2; this.height = height; } }
    public class _DCell2000Events_CheckCellChangedEvent { public int col; public int row; public _DCell2000Events_CheckCellChangedEvent(int col, int row) { this.col = col; this.row = row; } }
    public class _DCell2000Events_EditFinishEvent { public string text; public _DCell2000Events_EditFinishEvent(string text) { this.text = text; } }
    public class _DCell2000Events_ButtonCellClickedEvent { public int col; public int row; public int sheetindex; public _DCell2000Events_ButtonCellClickedEvent(int col, int row, int sheetindex) { this.col = col; this.row = row; this.sheetindex = sheetindex; } }
    public class _DCell2000Events_AllowEditSheetLabelEvent { public int sheetindex; public int approve; public _DCell2000Events_AllowEditSheetLabelEvent(int sheetindex, int approve) { this.sheetindex = sheetindex; this.approve = approve; } }
}
