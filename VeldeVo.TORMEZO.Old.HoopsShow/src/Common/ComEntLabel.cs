/*
 * Holds a label's handle, colour, integer type and text content as plain get/set properties, with
 * no validation and no defaults beyond null strings and a zero type.
 */
namespace VeldeVo.TORMEZO.Old.HoopsShow.Common
{
    public class ComEntLabel
    {
        private string handle;
        private string color;
        private int type;
        private string content;

        public string Handle
        {
            get { return handle; }
            set { handle = value; }
        }

        public string Color
        {
            get { return color; }
            set { color = value; }
        }

        public int Type
        {
            get { return type; }
            set { type = value; }
        }

        public string Content
        {
            get { return content; }
            set { content = value; }
        }
    }
}
