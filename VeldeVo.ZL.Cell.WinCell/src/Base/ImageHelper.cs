/*
 * Shrinks an image file into a new file on disk. When the shortcut applies and the source is
 * already small enough, CompressImage copies it unchanged. Otherwise it decodes the source in
 * memory, draws it onto a bitmap half its width and height, and saves that as JPEG at the given
 * quality to a temporary file beside dFile. If the result is still over the limit, the method
 * calls itself on the temporary file with quality lowered by 10 and the shortcut off, so each
 * round halves the pixels again; each temporary file is deleted afterwards. Exceptions are caught
 * and reported as false.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;

namespace VeldeVo.ZL.Cell.WinCell.Base
{
    public static class ImageHelper
    {
        /// <summary>
        /// Used as bytes per kilobyte, so a size of 300 means a limit of 300 * 1024 = 307200 bytes.
        /// </summary>
        public const int MAX_PICTURE_SIZE_KB = 1024;
        public const int COMPRESS_FLAG = 80;
        /// <summary>
        /// flag is the JPEG quality, size is the limit in kilobytes, and sfsc enables the
        /// copy-through when the source is already under the limit. dFile must not already exist,
        /// because FileInfo.CopyTo without overwrite throws, and that ends in a false result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CompressImage(string sFile, string dFile, int flag = 90, int size = 300, bool sfsc = true)
        {
            try
            {
                FileInfo sFileInfo = new FileInfo(sFile);
                if (sfsc == true)
                {
                    // The test is strictly smaller. With size 300, a 307199-byte source is copied
                    // as is, while a 307200-byte one goes through compression.
                    if(sFileInfo.Length < size*MAX_PICTURE_SIZE_KB)
                    {
                        sFileInfo.CopyTo(dFile);

                        return true;
                    }
                }

                // The whole file is read into memory and fs is closed before Image.FromStream, so
                // the decoded image holds no handle on sFile.
                using (FileStream fs = new FileStream(sFile, FileMode.Open, FileAccess.Read))
                {
                    //创建一个int类型的数据存储文件流的字节长度
                    int Length = (int)(fs.Length);
                    byte[] buff = new byte[Length];
                    //读入二进制格式的文件
                    fs.Read(buff, 0, Length);
                    fs.Close();
                    MemoryStream ms = new MemoryStream(buff);
                    Image img = Image.FromStream(ms);
                    buff = null;
                    ImageFormat tFormat = img.RawFormat;
                    int newHeight = 0;
                    // Both target dimensions are half the source, rounded down. An 800 x 600 image
                    // gives higherLength 300 and widthMax 400.
                    int higherLength = img.Height / 2;
                    int widthMax = img.Width / 2;
                    int newWidth = 0;

                    Size tSize = new Size(img.Width, img.Height);
                    if (tSize.Width > higherLength || tSize.Width > widthMax)
                    {
                        // For 800 x 600, 800 * 300 = 240000 is not greater than 800 * 400 =
                        // 320000, so the else branch sets newHeight 300 and newWidth 800 * 300 /
                        // 600 = 400. A 600 x 800 image takes this branch instead and gets 300 x
                        // 400.
                        if (tSize.Width * higherLength > tSize.Width * widthMax)
                        {
                            newWidth = widthMax;
                            newHeight = widthMax * tSize.Height / tSize.Width;
                        }
                        else
                        {
                            newHeight = higherLength;
                            newWidth = tSize.Width * higherLength / tSize.Height;
                        }
                    }
                    else
                    {
                        newWidth = tSize.Width;
                        newHeight = tSize.Height;
                    }

                    //将图像绘制至适合的位置
                    Bitmap bitmap = new Bitmap(widthMax, higherLength);
                    Graphics graphic = Graphics.FromImage(bitmap);
                    try
                    {
                        // The canvas is widthMax x higherLength. Any area the drawn image does not
                        // cover stays WhiteSmoke, and the rectangle is centred by halving the
                        // leftover space on each axis.
                        graphic.Clear(Color.WhiteSmoke);
                        graphic.DrawImage(img, new Rectangle((widthMax - newWidth) / 2, (higherLength - newHeight) / 2, newWidth, newHeight), 0, 0, img.Width, img.Height, GraphicsUnit.Pixel);
                        graphic.Dispose();

                        //以下代码为保存图片时，设置压缩质量
                        EncoderParameters ep = new EncoderParameters();
                        long[] qy = new long[1];
                        qy[0] = flag;//设置压缩的比例1-100
                        EncoderParameter eParam = new EncoderParameter(Encoder.Quality, qy);
                        ep.Param[0] = eParam;

                        ImageCodecInfo[] arrayICI = ImageCodecInfo.GetImageEncoders();
                        ImageCodecInfo jpegICIinfo = null;
                        for (int x = 0; x < arrayICI.Length; x++)
                        {
                            if (arrayICI[x].FormatDescription.Equals("JPEG"))
                            {
                                jpegICIinfo = arrayICI[x];//设置JPEG编码   
                                break;
                            }
                        }

                        if (jpegICIinfo != null)
                        {
                            // The temporary name is a new GUID with dFile's extension in dFile's
                            // folder, so each attempt writes its own file next to dFile.
                            string fTmpFile = string.Format(@"{0}\{1}{2}", Path.GetDirectoryName(dFile), Guid.NewGuid().ToString(), Path.GetExtension(dFile));
                            bitmap.Save(fTmpFile, jpegICIinfo, ep);
                            bool saved = true;

                            FileInfo dFileInfo = new FileInfo(fTmpFile);

                            // Over the limit, quality drops by 10 per round (90, 80, 70 and so
                            // on). The current image and bitmap are released before recursing on
                            // the temporary file, which is halved again in the next round.
                            if (dFileInfo.Length > MAX_PICTURE_SIZE_KB * size)
                            {
                                flag = flag - 10;

                                img?.Dispose();
                                bitmap?.Dispose();

                                // The nested result decides what this call returns.
                                saved = CompressImage(fTmpFile, dFile, flag, size, false);
                            }
                            else
                            {
                                // Under the limit, the temporary file is copied to dFile. In both
                                // branches the temporary file is deleted below, so only dFile
                                // remains.
                                FileInfo tFileInfo = new FileInfo(fTmpFile);
                                tFileInfo.CopyTo(dFile);
                            }
                            if (File.Exists(fTmpFile))
                            {
                                File.Delete(fTmpFile);
                            }
                            if (!saved)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // Without a JPEG encoder, the bitmap is saved once in the source's
                            // original format, with no quality setting and no size check.
                            bitmap.Save(dFile, tFormat);
                        }

                        return true;
                    }
                    catch (System.Exception)
                    {
                        // Any exception after decoding, including an existing dFile, returns
                        // false. The finally block still releases the image, bitmap and graphics.
                        return false;
                    }
                    finally
                    {
                        img?.Dispose();
                        img = null;

                        bitmap?.Dispose();
                        bitmap = null;

                        graphic?.Dispose();
                        graphic = null;

                        // A full collection runs after every attempt, including each nested one.
                        GC.Collect();
                    }
                }
            }
            catch (Exception)
            {
                // Exceptions before decoding, such as a missing source or a failed copy-through,
                // also end here as false.
                GC.Collect();
                return false;
            }
        }
    }
}
