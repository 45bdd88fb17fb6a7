/*
 * Carries two display toggles, for axis and for work segment, that are set together in the
 * constructor and stay writable afterwards.
 */
namespace VeldeVo.TORMEZO.Old.HoopsShow.Message
{
    public class HoopsDisplaySettingMessage
    {
        public bool CheckAxis { get; set; }

        public bool CheckWorksegment { get; set; }

        public HoopsDisplaySettingMessage(bool checkAxis, bool checkWorksegment)
        {
            this.CheckAxis = checkAxis;
            this.CheckWorksegment = checkWorksegment;
        }
    }
}
