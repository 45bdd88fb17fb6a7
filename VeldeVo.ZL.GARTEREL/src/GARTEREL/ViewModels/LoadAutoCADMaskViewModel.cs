/*
 * Captures a CAD drawing to a temporary WMF file and shows it in a WinForms PictureBox inside a
 * host panel behind a mask rectangle the size of a cell. The user drags the picture with the mouse
 * and zooms it in 5-pixel steps by wheel or buttons. Save and Cancel only set DialogResultValue.
 * The call order matters: ImageFormsHostChild must be a Panel before LoadData, and LoadData
 * creates the picture box that every other handler uses. OnCatchCommand sets the aspect ratio that
 * zooming keeps, and the drag handlers share the start-of-drag cursor and picture positions
 * through fields.
 */
namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.CommandWpf;
    using VeldeVo.ZL.Bussiness.AutoCADEdit;
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using System.Windows.Input;
    /// <summary>
    /// Auto遮罩操作
    /// </summary>
    public class LoadAutoCADMaskViewModel : ViewModelBase
    {
        #region 字段
        /// <summary>
        /// Created in LoadData; it stays null until then, so PicRect and every command need
        /// LoadData first.
        /// </summary>
        private PictureBox pic; //当前图片
        /// <summary>
        /// Width divided by height of the captured image; it stays 0 until a capture succeeds, and
        /// it decides whether height or width drives zooming.
        /// </summary>
        private double proportion; //比例
        /// <summary>
        /// The cursor's screen X and Y at mouse down, reset to 0 on mouse up.
        /// </summary>
        private int mouseX;
        private int mouseY;
        /// <summary>
        /// The picture's Left and Top at mouse down; dragging offsets from them, and a drop outside
        /// the mask restores them.
        /// </summary>
        private int picX;
        private int picY;
        /// <summary>
        /// Folder for capture files, given by LoadData.
        /// </summary>
        private string tempPath;
        /// <summary>
        /// Path of the latest capture; each capture gets a new GUID name, so earlier files are
        /// never overwritten.
        /// </summary>
        private string tempWmfFile;
        private double _toolBarTop;
        private double _rectangleWidth;
        private double _rectangleHeight;
        /// <summary>
        /// Stays null until Save sets true or Cancel sets false.
        /// </summary>
        private bool? _dialogResult;
        #endregion
        #region 构造函数
        public LoadAutoCADMaskViewModel()
        {
            CancelCommand = new RelayCommand(OnCancelCommand);
            SaveCommand = new RelayCommand(OnSaveCommand);
            CatchCommand = new RelayCommand(OnCatchCommand);
            BigMoreCommand = new RelayCommand(OnBigMoreCommand);
            SmallMoreCommand = new RelayCommand(OnSmallMoreCommand);
        }
        #endregion
        #region 属性
        /// <summary>
        /// CAD操作
        /// </summary>
        private AutoCADHelper CadHelper { get; set; }

        /// <summary>
        /// 承载图形
        /// </summary>
        public Control ImageFormsHostChild { get; set; }

        /// <summary>
        /// 显示图片
        /// </summary>
        public Image Img { get; private set; }

        /// <summary>
        /// 显示图片Rectangle
        /// </summary>
        public Rectangle PicRect
        {
            get
            {
                // Built from the picture's current bounds in host-panel coordinates; a
                // NullReferenceException results if read before LoadData.
                Rectangle rect = new Rectangle();
                rect.Height = pic.Height;
                rect.Width = pic.Width;
                rect.Y = pic.Top;
                rect.X = pic.Left;
                return rect;
            }
        }

        /// <summary>
        /// 编辑按钮Top
        /// </summary>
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
        /// 遮罩区域宽度
        /// </summary>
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
        /// 遮罩区域高度
        /// </summary>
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
        /// 对话框值
        /// </summary>
        public bool? DialogResultValue
        {
            get
            {
                return _dialogResult;
            }
            set
            {
                Set(ref _dialogResult, value);
            }
        }
        /// <summary>
        /// 取消命令绑定
        /// </summary>
        public ICommand CancelCommand { get; set; }

        /// <summary>
        /// 保存命令绑定
        /// </summary>
        public ICommand SaveCommand { get; set; }

        /// <summary>
        /// 截图命令绑定
        /// </summary>
        public ICommand CatchCommand { get; set; }

        /// <summary>
        /// 缩小命令绑定
        /// </summary>
        public ICommand SmallMoreCommand { get; set; }
        /// <summary>
        /// 放大命令绑定
        /// </summary>
        public ICommand BigMoreCommand { get; set; }
        #endregion
        #region 方法实现
        #region 公共方法
        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="cellRect">单元格矩形大小</param>
        /// <param name="helper">Cad辅助类</param>
        /// <param name="tempPath">临时图片存储文件夹</param>
        public void LoadData(Rectangle cellRect, AutoCADHelper helper, string tempPath)
        {
            // The mask takes the cell's size; for example, a cell with Left 10 and Right 210 gives
            // a width of 200.
            RectangleWidth = (cellRect.Right - cellRect.Left);
            RectangleHeight = (cellRect.Bottom - cellRect.Top);
            // If the host child is not a Panel, pan is null and the Add below throws.
            Panel pan = this.ImageFormsHostChild as Panel;
            // Puts the toolbar 10 units below the mask; a height of 150 gives 160.
            ToolBarTop = RectangleHeight + 10;
            CadHelper = helper;
            this.tempPath = tempPath;
            pic = new System.Windows.Forms.PictureBox();
            this.pic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pic.Cursor = System.Windows.Forms.Cursors.SizeAll;
            // A PictureBox gets wheel events only while it has focus, which is why the picture is
            // focused after capture, on mouse down and on mouse up.
            this.pic.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.PicMouseWheel);
            this.pic.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PicMouseDown);
            this.pic.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PicMouseUp);
            this.pic.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PicMouseMove);
            pan.Controls.Add(this.pic);
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 图片缩小
        /// </summary>
        private void OnSmallMoreCommand()
        {
            // Wide images zoom from the height and narrow ones from the width. With a ratio of 1.5
            // and a height of 100, the height becomes 95 and the width Math.Ceiling(142.5) = 143.
            if (this.proportion > 1)
            {
                // A side of 5 or less is left alone, so one step cannot make the size zero or
                // negative.
                if (this.pic.Height > 5)
                {
                    this.pic.Height -= 5;
                    this.pic.Width = (int)Math.Ceiling(this.pic.Height * this.proportion);
                }
            }
            else
            {
                if (this.pic.Width > 5)
                {
                    this.pic.Width -= 5;
                    // With a ratio of 0.5 and a width of 100, the width becomes 95 and the height
                    // Math.Ceiling(190) = 190.
                    this.pic.Height = (int)Math.Ceiling(this.pic.Width / this.proportion);
                }
            }
        }

        /// <summary>
        /// 放大
        /// </summary>
        private void OnBigMoreCommand()
        {
            // Zooming in has no upper limit and keeps the same ratio rule as zooming out.
            if (this.proportion > 1)
            {
                this.pic.Height += 5;
                this.pic.Width = (int)Math.Ceiling(this.pic.Height * this.proportion);
            }
            else
            {
                this.pic.Width += 5;
                this.pic.Height = (int)Math.Ceiling(this.pic.Width / this.proportion);
            }
        }

        /// <summary>
        /// 截图操作
        /// </summary>
        private void OnCatchCommand()
        {
            if (null != CadHelper)
            {
                tempWmfFile = Path.Combine(tempPath, Guid.NewGuid().ToString()) + ".wmf";
                // Both the capture result and the file's existence must hold; otherwise the
                // previous image, size and ratio stay unchanged.
                if (CadHelper.OnCatchImage(tempWmfFile) && File.Exists(tempWmfFile))
                {
                    // Image.FromFile keeps the file open while Img is alive, so the file cannot be
                    // deleted until Img is disposed.
                    Img = System.Drawing.Image.FromFile(tempWmfFile);
                    pic.Image = Img;
                    // A 400×200 capture gives a ratio of 2.0.
                    proportion = (double)Img.Width / (double)Img.Height;
                    // Starts from the mask size and then recomputes one side from the ratio. With
                    // a 200×150 mask and a ratio of 2, the width becomes 300 and the height stays
                    // 150. With a ratio of 0.5, the height becomes 400. A ratio of exactly 1 takes
                    // the else branch.
                    pic.Width = (int)RectangleWidth;
                    pic.Height = (int)RectangleHeight;

                    if (proportion > 1)
                    {
                        pic.Width = (int)Math.Ceiling(pic.Height * proportion);
                    }
                    else
                    {
                        pic.Height = (int)Math.Ceiling(pic.Width / proportion);
                    }
                    pic.Focus();
                }
            }
        }

        /// <summary>
        /// 保存命令
        /// </summary>
        private void OnSaveCommand()
        {
            // Only the flag changes; no image or file is written here.
            DialogResultValue = true;
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        private void OnCancelCommand()
        {
            DialogResultValue = false;
        }

        /// <summary>
        /// 鼠标移动中事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PicMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Uses screen coordinates, because e.Location is relative to the picture, which moves
            // during the drag. With mouse down at (500,300), the picture at (20,10) and the cursor
            // now at (530,290), the picture moves to left 50, top 0.
            int top = System.Windows.Forms.Cursor.Position.Y - this.mouseY + this.picY;
            int left = System.Windows.Forms.Cursor.Position.X - this.mouseX + this.picX;
            // The position is computed on every move but applied only while the left button is
            // held.
            if (e.Button == MouseButtons.Left)
            {
                this.pic.Top = top;
                this.pic.Left = left;
            }
        }

        /// <summary>
        /// 鼠标松开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PicMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.pic.Focus();
            // If the picture is dropped fully past the mask's left or right edge, it snaps back to
            // where the drag began. For example, with a width of 200, a left of 210 is restored.
            if (this.pic.Left > RectangleWidth || this.pic.Left + this.pic.Width < 0)
            {
                this.pic.Left = this.picX;
                this.pic.Top = this.picY;
            }
            // The same snap-back applies vertically, against RectangleHeight.
            if (this.pic.Top > RectangleHeight || this.pic.Top + this.pic.Height < 0)
            {
                this.pic.Left = this.picX;
                this.pic.Top = this.picY;
            }
            // The move handler does not read these resets; it relies only on the button state.
            this.mouseX = 0;
            this.mouseY = 0;
        }

        /// <summary>
        /// 鼠标按下时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PicMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.pic.Focus();
            // Screen coordinates are recorded here to match the ones PicMouseMove reads.
            this.mouseX = System.Windows.Forms.Cursor.Position.X;
            this.mouseY = System.Windows.Forms.Cursor.Position.Y;
            this.picX = this.pic.Left;
            this.picY = this.pic.Top;
        }

        /// <summary>
        /// 图片滚轴滚动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PicMouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A delta of zero does nothing, and each event moves one 5-pixel step whatever its
            // size.
            if (e.Delta > 0)
            {
                OnBigMoreCommand();
            }
            else if (e.Delta < 0)
            {
                OnSmallMoreCommand();
            }
        }
        #endregion
        #endregion

    }
}
