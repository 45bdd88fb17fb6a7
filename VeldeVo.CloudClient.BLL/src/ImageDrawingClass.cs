/*
 * Reads an image file fully into memory and decodes it into a WPF BitmapImage, logging and
 * returning null when the file cannot be read.
 */
using System;
using System.Windows.Media.Imaging;
using VeldeVo.Log;
using System.IO;


namespace VeldeVo.CloudClient.BLL
{
    public class ImageDrawingClass
    {
        /// <summary>
        /// 获取原始图片
        /// </summary>
        /// <param name="FileName">图片路径</param>
        /// <returns></returns>
        public BitmapImage InitImage(string FileName)
        {
            Stream fs = null;
            try
            {
                fs = new FileStream(FileName, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fs);
                // The whole file is read into a byte array, so the image decodes from memory and
                // the file stream can be closed in finally straight after.
                byte[] DataByte = br.ReadBytes((int)fs.Length);
                BitmapImage image = ByteArrayToBitmapImage(DataByte);
                br.Close();
                return image;
            }
            catch (Exception ex)
            {
                VeldeVo.Log.PmLog.Instance.Error(typeof(ImageDrawingClass), "Failed to InitImage with error info: {0}", ex);
                return null;
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
        }






        /// <summary>
        /// 字节转为BitmapImage图片文件
        /// </summary>
        /// <param name="byteArray">字节</param>
        /// <returns></returns>
        private BitmapImage ByteArrayToBitmapImage(byte[] byteArray)
        {
            BitmapImage image = null;
            try
            {
                // A decode failure is swallowed here and gives null without a log entry, unlike a
                // read failure in InitImage.
                image = new BitmapImage();
                image.BeginInit();
                image.StreamSource = new MemoryStream(byteArray);
                image.EndInit();
            }
            catch
            {
                image = null;
            }

            return image;
        }
    }
}
