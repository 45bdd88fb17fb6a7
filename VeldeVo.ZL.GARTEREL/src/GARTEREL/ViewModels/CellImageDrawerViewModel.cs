/*
 * Lets the user draw straight lines over a screen capture of a cell, zoom the capture and save the
 * lines as a WMF file. LoadData must run after View and ImageFormsHostChild are set: it captures
 * the cell, wires the panel's mouse events and the window's wheel event, and sizes and centres the
 * drawing rectangle. Line endpoints are stored as fractions of the displayed rectangle, so Zoom
 * and DrawLine can redraw them at any scale. Mouse handlers build a preview line while dragging
 * and commit it on release, and OnSaveCommand turns the stored fractions into pixels of the
 * unzoomed cell before writing the file.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using VeldeVo.ZL.Bussiness.DrawerCellImage;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Input;
using VeldeVo.ZL.GARTEREL.Bussiness;
using DevExpress.Xpf.Editors.Settings;
using System.Reflection;
using System.Linq;
using VeldeVo.ZL.Bussiness.AutoCADEdit;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class CellImageDrawerViewModel : ViewModelBase
    {
        /// <summary>
        /// Window whose MouseWheel event LoadData subscribes to, so it must be assigned before
        /// LoadData is called.
        /// </summary>
        public System.Windows.Window View;
        /// <summary>
        /// 宽度
        /// </summary>
        private double _rectangleWidth;
        public double RectangleWidth
        {
            get
            {
                return _rectangleWidth;
            }
            set
            {
                Set(ref _rectangleWidth, value);
            }
        }

        /// <summary>
        /// 高度
        /// </summary>
        private double _rectangleHeight;
        public double RectangleHeight
        {
            get
            {
                return _rectangleHeight;
            }
            set
            {
                Set(ref _rectangleHeight, value);
            }
        }

        /// <summary>
        /// 起始左
        /// </summary>
        private double _rectangleLeft;
        public double RectangleLeft
        {
            get
            {
                return _rectangleLeft;
            }
            set
            {
                Set(ref _rectangleLeft, value);
            }
        }

        /// <summary>
        /// 起始上
        /// </summary>
        private double _rectangleTop;
        public double RectangleTop
        {
            get
            {
                return _rectangleTop;
            }
            set
            {
                Set(ref _rectangleTop, value);
            }
        }

        /// <summary>
        /// ToolBar起始上
        /// </summary>
        private double _toolBarTop;
        public double ToolBarTop
        {
            get
            {
                return _toolBarTop;
            }
            set
            {
                Set(ref _toolBarTop, value);
            }
        }

        /// <summary>
        /// ToolBar起始左
        /// </summary>
        private double _toolBarLeft;
        public double ToolBarLeft
        {
            get
            {
                return _toolBarLeft;
            }
            set
            {
                Set(ref _toolBarLeft, value);
            }
        }

        /// <summary>
        /// Output path handed to ImageOper.DrawWMF on save; set at the end of LoadData.
        /// </summary>
        private string tempPath;

        /// <summary>
        /// Screen rectangle that was captured; its size is the 100% size of the drawing rectangle
        /// and the pixel size used on save.
        /// </summary>
        private Rectangle mCellRect;
        /// <summary>
        /// Current zoom factor, starting at 1 and kept between 0.5 and 2 by ZoomIn and ZoomOut.
        /// </summary>
        private float mZoomTimes;
        /// <summary>
        /// Committed lines, with coordinates stored as fractions of the displayed width and height
        /// until OnSaveCommand converts them in place.
        /// </summary>
        private List<Line> mLines;
        /// <summary>
        /// True from a left-button press until the matching release; enables the drag preview and
        /// blocks wheel zooming.
        /// </summary>
        private bool mIsDrawing;
        /// <summary>
        /// Unmodified capture of mCellRect, redrawn scaled under the lines on every DrawLine call.
        /// </summary>
        private Bitmap mOrigCellImage;
        private Panel mPanel;
        /// <summary>
        /// Press position as fractions of the displayed rectangle, shared by the preview and
        /// committed line.
        /// </summary>
        private PointF mStartPos;

        private bool? _dialogResult;
        public bool? DialogResultValue
        {
            get { return _dialogResult; }
            set
            {
                Set(ref _dialogResult, value);
            }
        }

        private BorderThicknessModel _borderThicknessModel;
        public BorderThicknessModel BorderThicknessModel
        {
            get
            {
                return _borderThicknessModel;
            }
            set
            {
                Set(ref _borderThicknessModel, value);
            }
        }
        private List<BorderThicknessModel> _borderThicknessModels;
        /// <summary>
        /// The setter raises no change notification, unlike the other bound properties.
        /// </summary>
        public List<BorderThicknessModel> BorderThicknessModels
        {
            get { return _borderThicknessModels; }
            set { _borderThicknessModels = value; }
        }

        /// <summary>
        /// Selected pen colour, one of the PropertyInfo items in the pen combo box; its Name is
        /// parsed as a colour name by GetPenColor.
        /// </summary>
        private PropertyInfo _curColor;
        public PropertyInfo CurColor
        {
            get { return _curColor; }
            set
            {
                Set(ref _curColor, value);
            }
        }

        private Control mControl;

        /// <summary>
        /// Must hold a WinForms Panel when LoadData runs, since LoadData casts it with 'as' and
        /// then uses the result directly.
        /// </summary>
        public Control ImageFormsHostChild
        {
            set { mControl = value; }
            get { return mControl; }
        }


        private ComboBoxEditSettings mPenSettings;

        public ComboBoxEditSettings BoxEditSettings
        {
            get { return mPenSettings; }
            set { mPenSettings = value; }
        }

        private ICommand _contentRenderedCommand;
        /// <summary>
        /// 加载Command
        /// </summary>
        public ICommand ContentRenderedCommand
        {
            get
            {
                return _contentRenderedCommand;
            }
            set
            {
                _contentRenderedCommand = value;
            }
        }

        private ICommand _keyDownCommand;
        /// <summary>
        /// KeyDownCommand
        /// </summary>
        public ICommand KeyDownCommand
        {
            get
            {
                return _keyDownCommand;
            }
            set
            {
                _keyDownCommand = value;
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        private ICommand _saveCommand;
        public ICommand SaveCommand
        {
            get
            {
                return _saveCommand;
            }
            set
            {
                _saveCommand = value;
            }
        }


        /// <summary>
        /// 取消
        /// </summary>
        private ICommand _cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                return _cancelCommand;
            }
            set
            {
                _cancelCommand = value;
            }
        }

        /// <summary>
        /// Commands are created here, and the thickness list is filled so that BorderThicknessModel
        /// is never null once construction ends.
        /// </summary>
        public CellImageDrawerViewModel()
        {
            ContentRenderedCommand = new RelayCommand<EventArgs>(OnContentRenderedCommand);
            KeyDownCommand = new RelayCommand<System.Windows.Input.KeyEventArgs>(OnKeyDownCommand);
            CancelCommand = new RelayCommand(OnCancelCommand);
            SaveCommand = new RelayCommand(OnSaveCommand);

            CreateBorderThickness();
        }


        private void OnKeyDownCommand(System.Windows.Input.KeyEventArgs obj)
        {
            // Escape closes the dialog the same way as the cancel command does.
            if (obj.Key == Key.Escape)
            {
                DialogResultValue = false;
            }
        }

        private void OnContentRenderedCommand(EventArgs obj)
        {
            // The combo box items are expected to be a PropertyInfo array; the entry named "Red"
            // becomes the starting colour, or null if there is none, in which case GetPenColor
            // falls back to black.
            var penColors = this.mPenSettings.ItemsSource as PropertyInfo[];
            this.CurColor = penColors.FirstOrDefault(m => m.Name == "Red");
        }

        /// <summary>
        /// 添加边框粗细下拉框数据
        /// </summary>
        private void CreateBorderThickness()
        {
            // Three thickness choices, 1, 2 and 3, with the first selected by default.
            _borderThicknessModels = new List<BorderThicknessModel>();
            _borderThicknessModels.Add(new BorderThicknessModel("标准", "/Pack/BorderThickness/Standard.png", 1));
            _borderThicknessModels.Add(new BorderThicknessModel("中", "/Pack/BorderThickness/Medium.png", 2));
            _borderThicknessModels.Add(new BorderThicknessModel("强", "/Pack/BorderThickness/Height.png", 3));

            this.BorderThicknessModel = _borderThicknessModels[0];
        }


        /// <summary>
        /// Example of centring: a window width of 800 and a rectangle width of 200 at zoom 1 give
        /// RectangleLeft = 300. Zoom runs first so that RectangleWidth and RectangleHeight are
        /// known before the centre is computed.
        /// </summary>
        public void LoadData(int width, int height, Rectangle cellRect, string tempPath)
        {
            mCellRect = cellRect;
            mZoomTimes = 1;
            mIsDrawing = false;
            mStartPos = new PointF();
            mLines = new List<Line>();
            mPanel = this.ImageFormsHostChild as Panel;
            mOrigCellImage = ImageOper.CopyScreenToBitmap(cellRect);
            // The panel receives a separate bitmap built from the capture, so the disposal of the
            // old background in DrawLine never disposes mOrigCellImage.
            mPanel.BackgroundImage = Bitmap.FromHbitmap(mOrigCellImage.GetHbitmap());
            mPanel.Cursor = System.Windows.Forms.Cursors.Cross;
            View.MouseWheel += OnMouseWheel;
            mPanel.MouseDown += OnMouseDown;
            mPanel.MouseMove += OnMouseMove;
            mPanel.MouseUp += OnMouseUp;
            Zoom();
            RectangleLeft = (width - RectangleWidth) / 2.0f;
            RectangleTop = (height - RectangleHeight) / 2.0f;
            // Zoom already set ToolBarTop from the old RectangleTop, so it is recomputed here to
            // sit 10 units below the centred rectangle.
            ToolBarTop = RectangleTop + RectangleHeight + 10;
            ToolBarLeft = RectangleLeft;

            this.tempPath = tempPath;
        }

        private void OnMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            // Zooming is ignored mid-stroke because the stored start fraction would then map to a
            // different pixel.
            if (mIsDrawing)
                return;
            if (e.Delta > 0)
                ZoomIn(0.1f);
            else if (e.Delta < 0)
                ZoomOut(0.1f);
        }

        /// <summary>
        /// Each wheel notch changes the zoom by 0.1, floored at 0.5; a Delta of zero changes
        /// nothing.
        /// </summary>
        private void ZoomOut(float DecNum)
        {
            mZoomTimes -= DecNum;
            if (mZoomTimes < 0.5f)
                mZoomTimes = 0.5f;
            Zoom();
        }

        private void ZoomIn(float IncNum)
        {
            mZoomTimes += IncNum;
            if (mZoomTimes > 2)
                mZoomTimes = 2.0f;
            Zoom();
        }

        /// <summary>
        /// Resizes the rectangle from the cell size times the zoom. Above 1 it rounds down,
        /// otherwise up: for a width of 101, zoom 1.5 gives 151.5, which becomes 151, and zoom 0.5
        /// gives 50.5, which becomes 51. Only width, height and ToolBarTop change, so the rectangle
        /// grows from its fixed top-left corner.
        /// </summary>
        private void Zoom()
        {
            RectangleWidth = mCellRect.Right - mCellRect.Left;
            RectangleHeight = mCellRect.Bottom - mCellRect.Top;
            if (mZoomTimes > 1)
            {
                RectangleWidth = (int)Math.Floor(RectangleWidth * mZoomTimes);
                RectangleHeight = (int)Math.Floor(RectangleHeight * mZoomTimes);

                ToolBarTop = RectangleTop + RectangleHeight + 10;
            }
            else
            {
                RectangleWidth = (int)Math.Ceiling(RectangleWidth * mZoomTimes);
                RectangleHeight = (int)Math.Ceiling(RectangleHeight * mZoomTimes);

                ToolBarTop = RectangleTop + RectangleHeight + 10;
            }
            DrawLine(mLines);
        }

        /// <summary>
        /// Rebuilds the whole image: it draws the original capture scaled to the current rectangle,
        /// then each line converted from fractions to pixels with the line's own colour and width.
        /// The pen's starting colour and thickness are overwritten by each line before drawing.
        /// </summary>
        private void DrawLine(List<Line> Lines)
        {
            Bitmap bmp = new Bitmap((int)RectangleWidth, (int)RectangleHeight);
            Graphics g = Graphics.FromImage(bmp);
            g.Clear(System.Drawing.Color.Transparent);
            g.CompositingQuality = CompositingQuality.HighQuality;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(mOrigCellImage, 0, 0, (int)RectangleWidth, (int)RectangleHeight);
            g.SmoothingMode = SmoothingMode.AntiAlias;

            Pen p = new Pen(this.GetPenColor(), (float)this.BorderThicknessModel.Thickness);
            try
            {
                foreach (Line lineT in Lines)
                {
                    var line = new Line
                    {
                        StartPos = new PointF(GetRealPos(lineT.StartPos.X, (int)RectangleWidth),
                            GetRealPos(lineT.StartPos.Y, (int)RectangleHeight)),
                        EndPos = new PointF(GetRealPos(lineT.EndPos.X, (int)RectangleWidth),
                            GetRealPos(lineT.EndPos.Y, (int)RectangleHeight))

                    };
                    p.Color = lineT.PenColor;
                    p.Width = lineT.PenSize;
                    // A line is drawn only when ImageOper.PrInRect accepts both rounded endpoints
                    // against the panel's client rectangle; otherwise it is skipped.
                    if (!ImageOper.PrInRect(mPanel.ClientRectangle, Point.Round(line.EndPos)) ||//终点在区域内
                        !ImageOper.PrInRect(mPanel.ClientRectangle, Point.Round(line.StartPos)))//起点在区域内
                        continue;
                    else
                        g.DrawLine(p, line.StartPos, line.EndPos);
                }
                // The panel shows bmp itself, and the image it showed before is disposed.
                System.Drawing.Image oldImage = mPanel.BackgroundImage;
                mPanel.BackgroundImage = bmp;
                if (oldImage != null)
                    oldImage.Dispose();
            }
            finally
            {
                g.Dispose();
                p.Dispose();
            }
        }

        /// <summary>
        /// Turns a fraction into pixels: 0.25 with a size of 200 gives 50.
        /// </summary>
        private float GetRealPos(float XorY, int nWidth)
        {
            return XorY * nWidth;
        }

        /// <summary>
        /// Turns a pixel position into a fraction of the size: 50 in a width of 200 gives 0.25,
        /// which keeps the point in place when the zoom changes.
        /// </summary>
        private float GetRealOffset(int XorY, int nWidth)
        {
            return XorY / (float)nWidth;
        }

        /// <summary>
        /// Converts every stored line to pixels of the unzoomed cell, overwriting its fractions in
        /// place. Example: 0.25 in a 120-pixel-wide cell becomes 30.
        /// </summary>
        private void OnSaveCommand()
        {
            int realWidth = mCellRect.Right - mCellRect.Left;
            int realHeight = (mCellRect.Bottom - mCellRect.Top);
            foreach (Line lineT in mLines)
            {
                lineT.StartPos.X = GetRealPos(lineT.StartPos.X, realWidth);
                lineT.StartPos.Y = GetRealPos(lineT.StartPos.Y, realHeight);
                lineT.EndPos.X = GetRealPos(lineT.EndPos.X, realWidth);
                lineT.EndPos.Y = GetRealPos(lineT.EndPos.Y, realHeight);
            }
            // On success the dialog result is set to true; on failure an error box is shown and
            // the dialog stays open.
            if (ImageOper.DrawWMF(mLines, realWidth, realHeight, this.tempPath))
            {
                DialogResultValue = true;
            }
            else
            {
                PmShowBox.ShowConfirmBox(Entity.Enum.MessageBoxType.Error, "打印图片失败，请联系开发人员");
            }
        }

        private void OnCancelCommand()
        {
            DialogResultValue = false;
        }

        private void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only the left button starts a line; the press is stored as fractions of the current
            // rectangle.
            if (e.Button != System.Windows.Forms.MouseButtons.Left) return;

            mIsDrawing = true;
            mStartPos.X = GetRealOffset(e.Location.X, (int)RectangleWidth);
            mStartPos.Y = GetRealOffset(e.Location.Y, (int)RectangleHeight);
        }

        private void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Point pos = e.Location;
            if (mIsDrawing)
            {
                // Copies the committed lines and adds a preview line, so the preview is drawn
                // without ever entering mLines.
                List<Line> line = new List<Line>();
                for (int i = 0; i < mLines.Count; i++)
                {
                    line.Add(mLines[i]);
                }
                Line l = new Line
                {
                    StartPos = mStartPos,
                    EndPos = new PointF(GetRealOffset(pos.X, (int)RectangleWidth), GetRealOffset(pos.Y, (int)RectangleHeight)),
                    PenColor = this.GetPenColor(),
                    PenSize = this.BorderThicknessModel.Thickness

                };
                // With Ctrl held and the line neither horizontal nor vertical, the endpoint snaps
                // to the dominant axis by its fractional offsets. From (0.1, 0.1) to (0.5, 0.2),
                // dx 0.4 is larger than dy 0.1, so the end becomes (0.5, 0.1). Equal offsets leave
                // the line unchanged.
                if (ImageOper.IsKeyDown(Keys.ControlKey)
                    && l.StartPos.X != l.EndPos.X && l.StartPos.Y != l.EndPos.Y)
                {
                    if (Math.Abs(l.EndPos.Y - l.StartPos.Y) < Math.Abs(l.EndPos.X - l.StartPos.X))
                        l.EndPos.Y = l.StartPos.Y;
                    else if (Math.Abs(l.EndPos.Y - l.StartPos.Y) > Math.Abs(l.EndPos.X - l.StartPos.X))
                        l.EndPos.X = l.StartPos.X;
                }
                line.Add(l);
                DrawLine(line);
            }
        }

        /// <summary>
        /// Builds the final line the same way as the preview, including the Ctrl snapping, then
        /// commits it to mLines and redraws.
        /// </summary>
        private void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (mIsDrawing)
            {
                mIsDrawing = false;
                Point pos = e.Location;
                Line l = new Line
                {
                    StartPos = mStartPos,
                    EndPos = new PointF(GetRealOffset(pos.X, (int)RectangleWidth), GetRealOffset(pos.Y, (int)RectangleHeight)),
                    PenColor = this.GetPenColor(),
                    PenSize = this.BorderThicknessModel.Thickness
                };
                if (ImageOper.IsKeyDown(Keys.ControlKey)
                    && l.StartPos.X != l.EndPos.X && l.StartPos.Y != l.EndPos.Y)
                {
                    if (Math.Abs(l.EndPos.Y - l.StartPos.Y) < Math.Abs(l.EndPos.X - l.StartPos.X))
                        l.EndPos.Y = l.StartPos.Y;
                    else if (Math.Abs(l.EndPos.Y - l.StartPos.Y) > Math.Abs(l.EndPos.X - l.StartPos.X))
                        l.EndPos.X = l.StartPos.X;
                }
                mLines.Add(l);
                DrawLine(mLines);
            }            
        }

        /// <summary>
        /// Parses the selected entry's name with the WPF ColorConverter, for example "Red" gives
        /// A=255, R=255, G=0, B=0, and copies the channels into a System.Drawing colour; with no
        /// selection or an empty name it returns black.
        /// </summary>
        private Color GetPenColor()
        {
            if (this.CurColor != null && !string.IsNullOrEmpty(this.CurColor.Name))
            {
                System.Windows.Media.Color color = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(this.CurColor.Name);
                return Color.FromArgb(color.A, color.R, color.G, color.B);
            }
            else
            {
                return Color.Black;
            }
               
        }
    }
}
