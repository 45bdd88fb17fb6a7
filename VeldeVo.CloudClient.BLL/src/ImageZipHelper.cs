/*
 * Makes a 300×200 thumbnail of an image file: the image is shrunk to fit with its aspect ratio
 * kept, centered on a transparent canvas, and saved in the source's folder. ZipImageAsync runs
 * ZipImage on a task with the path as its state object. The task result is the saved path, or an
 * empty string when saving fails.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading.Tasks;
using VeldeVo.Log;

namespace VeldeVo.CloudClient.BLL
{
    public static class ImageZipHelper
    {

        /// <summary>
        /// 异步压缩图片
        /// </summary>
        /// <param name="sFile"></param>
        /// <returns></returns>
        public static Task<string> ZipImageAsync(string sFile)
        {
            
            // The path travels as the task state, which ZipImage turns back into a string through
            // ToString.
            return Task.Factory.StartNew<string>(ZipImage, sFile);
        }

        /// <summary>
        /// 压缩图片
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string ZipImage(object obj)
        {
            string sFile = obj.ToString();

            // The output name is the source file name with a random number from 0 to 14 in front,
            // so C:\p\a.png may become C:\p\7a.png.
            string saveFileName = Path.Combine(Path.GetDirectoryName(sFile),new Random().Next(15) + Path.GetFileName(sFile));
            #region 开始压缩图片
            // Loading and drawing sit outside the try, so their exceptions reach the caller
            // instead of producing an empty string.
            Image originalImage = Image.FromFile(sFile); //获取图片,创建一个Image对象

            int offWidth = 0; //偏移位置
            int offHeight = 0;

            int sourceWidth = originalImage.Width;   //获得原图的宽,原图片不变 
            int sourceHeight = originalImage.Height; //获得原图的高
            // The canvas is always 300 wide by 200 high.
            int canvasHeight = 200;//生成的大图片的高
            int canvasWidth = 300;//生成的大图片的宽

            // Only an image larger than the canvas in either direction is scaled, and comparing
            // cross products picks the side that limits the fit. For a 600×200 image, 120000 >
            // 60000, so width becomes 300 and height 300×200/600 = 100.
            if (sourceHeight > canvasHeight || sourceWidth > canvasWidth)
            { //根据输入参数调整偏移位置
                if ((sourceWidth * canvasHeight) > (sourceHeight * canvasWidth))
                {
                    offWidth = canvasWidth;
                    offHeight = (canvasWidth * sourceHeight) / sourceWidth;
                }
                else
                {
                    offHeight = canvasHeight;
                    offWidth = (sourceWidth * canvasHeight) / sourceHeight;
                }
            }
            else
            {
                // An image that already fits keeps its own size and is not enlarged.
                offWidth = sourceWidth;
                offHeight = sourceHeight;
            }

            ImageFormat tFormat = originalImage.RawFormat;

            //生成的缩略图实际大小
            Bitmap bitmap = new Bitmap(canvasWidth, canvasHeight);
            Graphics g = Graphics.FromImage(bitmap);
            
            g.Clear(Color.Transparent);
            g.CompositingQuality = CompositingQuality.HighQuality;//质量压缩                
            g.SmoothingMode = SmoothingMode.HighQuality;//抗锯齿
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;//高质量双三次插值法。缩放图像时避免锯齿。         
            // The image is drawn centered: the 300×100 case lands at (0, 50), and a 100×50 image
            // at (100, 75).
            g.DrawImage(originalImage, new Rectangle((canvasWidth - offWidth) / 2, (canvasHeight - offHeight) / 2, offWidth, offHeight), 0, 0, originalImage.Width, originalImage.Height, GraphicsUnit.Pixel);
            g.Dispose();

            //以下代码为保存图片时，设置压缩质量 
            EncoderParameters encoderParams = new EncoderParameters();
            long[] picQuality = new long[] { 100 };
            // The single encoder parameter is ColorDepth with value 100, and it is passed only
            // when a JPEG encoder is found.
            EncoderParameter encoderParam = new EncoderParameter(System.Drawing.Imaging.Encoder.ColorDepth, picQuality);
            encoderParams.Param[0] = encoderParam;

            try
            {
                //获得包含有关内置图像编码解码器的信息的ImageCodecInfo 对象。 
                ImageCodecInfo[] arrayICI = ImageCodecInfo.GetImageEncoders();
                ImageCodecInfo jpegICI = null;
                //查找jpege格式
                for (int inx = 0; inx < arrayICI.Length; inx++)
                {
                    // The encoder is picked by its FormatDescription text "JPEG"; when none
                    // matches, the bitmap is saved in the source image's RawFormat.
                    if (arrayICI[inx].FormatDescription.Equals("JPEG"))
                    {
                        jpegICI = arrayICI[inx];
                        break;
                    }
                }

                if (jpegICI != null)
                {
                    bitmap.Save(saveFileName, jpegICI, encoderParams);
                }
                else
                {
                    bitmap.Save(saveFileName, tFormat);
                }
                return saveFileName;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(ImageZipHelper), "Exception in ZipImage,Message:{0}", ex);
                return string.Empty;
            }
            finally
            {
                // The source image and the canvas are both disposed, whether saving succeeds or
                // fails.
                originalImage.Dispose();
                bitmap.Dispose();
            }
            #endregion
        }
    }

}
