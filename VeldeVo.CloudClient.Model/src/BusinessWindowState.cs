/*
 * Plain record of a business window's type and its left and top position.
 */
namespace VeldeVo.CloudClient.Model
{
    public class BusinessWindowState
    {
        public eBusinessWindowType WindowType;

        public double Left;

        public double Top;
    }
}
