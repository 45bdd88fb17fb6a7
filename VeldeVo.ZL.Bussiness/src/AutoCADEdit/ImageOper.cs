/*
 * Static image utilities for a CAD capture flow. They grab a screen region into a GDI+ bitmap,
 * shift its brightness in place, load or convert images into WPF BitmapImage objects, and write
 * Windows metafiles from either a raster image or a list of line records. Line records are
 * filtered with the same half-open rectangle test that is exposed for hit testing, and a key-state
 * check reads the live keyboard. No state is shared between the methods; each works only on its
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Media.Imaging;
using System.Runtime.InteropServices;
using VeldeVo.ZL.Win32;
using VeldeVo.ZL.Bussiness.DrawerCellImage;

namespace VeldeVo.ZL.Bussiness.AutoCADEdit
{
    /// <summary>
    /// 图形辅助类
    /// </summary>
    public class ImageOper
    {
        #region Method

        /// <summary>
        /// 修改图像亮度
        /// </summary>
        /// <param name="curBitmap"></param>
        /// <param name="changepixel"></param>
        /// <returns></returns>
        public static System.Drawing.Bitmap ChangeBrightness(System.Drawing.Bitmap curBitmap, int changepixel)
        {
            int w = curBitmap.Width;                                              //图像垂直长度
            int h = curBitmap.Height;                                             //图像横向长度
            int bytes = h * 3 * w;                                                // bytes = 图片长 * Bgr * 图片宽
            byte[] rgbValues = new byte[bytes];                                   //rgbValues用来存储源图像扫描内存的字节
            var bmpData = curBitmap.LockBits(new Rectangle(0, 0, w, h),
                ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            //获取扫描线的首地址
            IntPtr ptr = bmpData.Scan0;
            // The first buffer size is replaced once the stride is known, because each row is
            // padded to a multiple of four bytes. A 5-pixel row holds 15 data bytes but has a
            // stride of 16, and copying stride*h bytes covers that padding. Abs handles the
            // negative stride of bottom-up bitmaps.
            int stride = Math.Abs(bmpData.Stride);
            bytes = stride * h;
            rgbValues = new byte[bytes];
            System.Runtime.InteropServices.Marshal.Copy(ptr, rgbValues, 0, bytes);
            //修改rgb中的值，从而修改整幅图像。
            for (int row = 0; row < h; row++)
            for (int i = row * stride; i < row * stride + w * 3; i += 3)
            {
                // Format24bppRgb stores each pixel as blue, green, red, so i+2 is red and i is
                // blue. The inner loop stops w*3 bytes into each row to skip the padding. Each sum
                // is clamped to 0..255 before the cast, so 250 + 10 gives 255 and 5 - 10 gives 0
                // instead of wrapping around.
                rgbValues[i + 2] = (byte)Math.Min(255, Math.Max(0, rgbValues[i + 2] + changepixel));
                rgbValues[i + 1] = (byte)Math.Min(255, Math.Max(0, rgbValues[i + 1] + changepixel));
                rgbValues[i] = (byte)Math.Min(255, Math.Max(0, rgbValues[i] + changepixel));
            }
            // Copying back before UnlockBits is what changes the pixels. The same instance is
            // returned, so the caller's bitmap is modified rather than a copy.
            System.Runtime.InteropServices.Marshal.Copy(rgbValues, 0, ptr, bytes);
            curBitmap.UnlockBits(bmpData);
            return curBitmap;
        }

        /// <summary>
        /// 创建矢量图
        /// </summary>
        /// <param name="pic"></param>
        /// <param name="rect"></param>
        /// <param name="img"></param>
        /// <param name="saveFile"></param>
        public static void CreatedInsertWmf(Rectangle pic, Rectangle rect, System.Drawing.Image img, string saveFile)
        {
            int height = pic.Height, width = pic.Width;
            /*设置插入WMF的大小*/
            rect = new Rectangle(0, 0, rect.Width, rect.Height);
            // The frame keeps the size of rect but is moved to the origin. The bitmap only
            // supplies a reference device context for the metafile.
            Bitmap btm = new Bitmap(rect.Width, rect.Height);
            Graphics gra1 = Graphics.FromImage(btm);
            // The metafile is created directly on disk at saveFile, with a frame measured in
            // pixels.
            Metafile wmf = new Metafile(saveFile, gra1.GetHdc(), rect, MetafileFrameUnit.Pixel);
            // The draw call maps the whole source image onto pic's position and size inside the
            // frame, scaling it whenever pic differs from the image size.
            Graphics gra2 = Graphics.FromImage(wmf);
            /*将图片插入WMF流中*/
            gra2.DrawImage(img, new Rectangle(pic.Left, pic.Top, width, height), 0, 0, img.Width, img.Height, GraphicsUnit.Pixel);
            // Graphics.Save only stores a graphics state and does not write the file. The metafile
            // content is completed when gra2 and then wmf are disposed.
            gra2.Save();
            /*清空资源*/
            gra2.Dispose();
            wmf.Dispose();
        }

        /// <summary>
        /// 读取图片
        /// </summary>
        /// <param name="imagePath"></param>
        /// <returns></returns>
        public static BitmapImage GetImage(string imagePath)
        {
            BitmapImage img = new BitmapImage();
            // When the file is missing, an empty, unfrozen BitmapImage is returned instead of
            // null, so callers get no exception but also no pixels.
            if (System.IO.File.Exists(imagePath))
            {
                img.BeginInit();
                img.CacheOption = BitmapCacheOption.OnLoad;
                // Reading the bytes into memory leaves the file unlocked. OnLoad decodes during
                // EndInit, so the using block can dispose the stream. Freeze then lets the image
                // be used from other threads.
                using (System.IO.Stream streamImage = new System.IO.MemoryStream(System.IO.File.ReadAllBytes(imagePath)))
                {
                    img.StreamSource = streamImage;
                    img.EndInit();
                    img.Freeze();
                }
            }
            return img;
        }

        /// <summary>
        /// 将Bitmap类型图片转换成BitmapImage类型图片
        /// </summary>
        /// <param name="bitmap"></param>
        /// <returns></returns>
        public static BitmapImage ConvertBitmapToBitmapImage(System.Drawing.Bitmap bitmap)
        {
            // The bitmap is re-encoded losslessly as BMP. The stream is left open because, with
            // the default cache option, the BitmapImage may still read from it after EndInit. The
            // result is not frozen.
            System.IO.MemoryStream mStream = new System.IO.MemoryStream();
            bitmap.Save(mStream, System.Drawing.Imaging.ImageFormat.Bmp);
            BitmapImage bmpImage = new BitmapImage();
            bmpImage.BeginInit();
            bmpImage.StreamSource = mStream;
            bmpImage.EndInit();
            return bmpImage;
        }

        /// <summary>
        /// 按指定区域屏幕截图
        /// </summary>
        /// <param name="Rect"></param>
        /// <returns></returns>
        public static System.Drawing.Bitmap CopyScreenToBitmap(System.Drawing.Rectangle Rect)
        {
            int x, y, SCREEN_HEIGHT, SCREEN_WIDTH;
            // CreateDC on the DISPLAY device gives a DC for the screen. HORZRES and VERTRES return
            // its size in pixels, which bounds the copy.
            IntPtr hSrcDC = GDI32.CreateDC("DISPLAY", null, null, 0); //屏幕DC
            IntPtr hMemDC = GDI32.CreateCompatibleDC(hSrcDC);
            SCREEN_WIDTH = GDI32.GetDeviceCaps(hSrcDC, DeviceCapsIndex.HORZRES);//获取分辨率宽度
            SCREEN_HEIGHT = GDI32.GetDeviceCaps(hSrcDC, DeviceCapsIndex.VERTRES);//获取分辨率高度
            // The rectangle is clipped to the screen. On a 1920x1080 screen, Rect(-10, 20, 100,
            // 50) gives x 0, y 20, right 90 and bottom 70, so 90x50 pixels are copied. A rectangle
            // lying wholly off screen gives a width or height of zero or less.
            x = Rect.Left >= 0 ? Rect.Left : 0;
            y = Rect.Top >= 0 ? Rect.Top : 0;
            int xe = Rect.Right <= SCREEN_WIDTH ? Rect.Right : SCREEN_WIDTH; /*此处不需要+1*/
            int ye = Rect.Bottom <= SCREEN_HEIGHT ? Rect.Bottom : SCREEN_HEIGHT;
            int nWidth = xe - x;
            int nHeight = ye - y;
            IntPtr hBitmap = GDI32.CreateCompatibleBitmap(hSrcDC, nWidth, nHeight);//创建兼容位图
            IntPtr hOldBitmap = GDI32.SelectObject(hMemDC, hBitmap);//挑选新对象到DC
            const uint SRCCOPY = 0x00CC0020;//设置拷贝模式
            // SRCCOPY copies the source pixels unchanged into the memory bitmap, starting at its
            // origin.
            GDI32.BitBlt(hMemDC, 0, 0, nWidth, nHeight, hSrcDC, x, y, SRCCOPY);
            // Selecting the old bitmap back also returns the captured bitmap handle. The capture
            // is then no longer held by the memory DC when the DCs are deleted.
            hBitmap = GDI32.SelectObject(hMemDC, hOldBitmap);//回选旧对象到DC
                                                             //清除
            GDI32.DeleteDC(hSrcDC);
            GDI32.DeleteDC(hMemDC);
            // FromHbitmap copies the pixels into a new GDI+ bitmap, so the GDI handle can be freed
            // right after.
            System.Drawing.Bitmap result = Image.FromHbitmap(hBitmap);
            DeleteObject(hBitmap);
            return result;
        }

        /// <summary>
        /// Frees the GDI bitmap created by CreateCompatibleBitmap once its pixels have been copied.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// 判断一个坐标点，是不是在特定范围内
        /// </summary>
        /// <param name="ARect"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public static bool PrInRect(Rectangle ARect, Point p)
        {
            // Left and Top are inclusive, while Right and Bottom are exclusive. In Rect(0, 0, 100,
            // 50), the point (99, 49) is inside and (100, 0) is not.
            return (p.X >= ARect.Left) && (p.X < ARect.Right) && (p.Y >= ARect.Top) && (p.Y < ARect.Bottom);
        }

        /// <summary>
        /// 按键判断
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool IsKeyDown(System.Windows.Forms.Keys key)
        {
            // The high-order bit of GetKeyState is set while the key is held down. The low toggle
            // bit is ignored, so Caps Lock being switched on does not count as pressed.
            if ((VeldeVo.ZL.Win32.User32.GetKeyState((int)key) & 0x8000) == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 创建WMF矢量图形
        /// </summary>
        /// <param name="Lines"></param>
        /// <param name="iWidth"></param>
        /// <param name="iHeight"></param>
        /// <param name="SaveFile"></param>
        /// <returns></returns>
        public static bool DrawWMF(List<Line> Lines, int iWidth, int iHeight, string SaveFile)
        {
            Rectangle r = new Rectangle(0, 0, iWidth, iHeight);
            Bitmap bmp = new Bitmap(iWidth, iHeight);
            Graphics gra1 = Graphics.FromImage(bmp);
            // The metafile frame is iWidth x iHeight pixels from the origin. The same rectangle r
            // is reused below as the test that decides which lines are drawn.
            Image wmf = new Metafile(SaveFile, gra1.GetHdc(), r, MetafileFrameUnit.Pixel);

            //画线
            Graphics g = Graphics.FromImage(wmf);
            // Width 0 is only a starting value; the colour and width are taken from each line
            // before it is drawn.
            Pen pen = new Pen(Color.Black, 0);

            g.Clear(Color.Transparent);

            //设置成高质量的合成图像
            g.CompositingQuality = CompositingQuality.HighQuality;
            //使用高质量双三次插值
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            //消除锯齿
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            foreach (Line l in Lines)
            {
                pen.Color = l.PenColor;
                pen.Width = l.PenSize;

                // A line is drawn only if both endpoints, rounded to whole pixels, fall inside r;
                // lines are skipped, not clipped. With iWidth 100, an end at (100.4, 20) rounds to
                // (100, 20), fails X < 100, and the whole line is dropped. Lines that pass are
                // drawn with their unrounded coordinates.
                if (PrInRect(r, Point.Round(l.StartPos)) && PrInRect(r, Point.Round(l.EndPos)))
                {
                    g.DrawLine(pen, l.StartPos, l.EndPos);
                }
            }

            // The file is completed when g and wmf are disposed. The method returns true whenever
            // no exception is thrown.
            g.Save();
            //资源清空
            g.Dispose();
            wmf.Dispose();
            gra1.Dispose();
            bmp.Dispose();
            pen.Dispose();
            return true;
        }

        #endregion Method
    }
}
