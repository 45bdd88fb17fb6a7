/*
 * Carries two flags and two widths for a left and a right side, each exposed through a plain
 * get/set pair. Until set, both flags are false and both widths are 0.0, and no setter checks its
 * range or sign.
 */
namespace VeldeVo.ZL.Bussiness.Message
{
    public class ContrastDisplayExampleMessage
    {
        private bool leftStar;
        private bool rightStar;
        private double leftWidth;
        private double rightWidth;

        /// <summary>
        /// Named in lower camel case unlike the other properties; it reads and writes leftStar
        /// directly.
        /// </summary>
        public bool isLeftStar
        {
            get
            {
                return this.leftStar;
            }
            set
            {
                this.leftStar = value;
            }
        }

        /// <summary>
        /// Mirrors isLeftStar for the right side, backed by rightStar.
        /// </summary>
        public bool isRightStar
        {
            get
            {
                return this.rightStar;
            }
            set
            {
                this.rightStar = value;
            }
        }

        public double LeftWidth
        {
            get
            {
                return this.leftWidth;
            }
            set
            {
                this.leftWidth = value;
            }
        }

        public double RightWidth
        {
            get
            {
                return this.rightWidth;
            }
            set
            {
                this.rightWidth = value;
            }
        }
    }
}
