/*
 * Holds a pair of integers, a millimetre key and a pixel-width key, as plain get/set properties
 * with no change notification.
 */
namespace VeldeVo.ZL.Entity.Models
{
    public class CacheMillimetersAndPixelsWidth
    {
        private int keyMillimeters;

        public int KeyMillimeters
        {
            get { return keyMillimeters; }
            set { keyMillimeters = value; }
        }
        private int keyPixelsWidth;

        public int KeyPixelsWidth
        {
            get { return keyPixelsWidth; }
            set { keyPixelsWidth = value; }
        }
    }
}
