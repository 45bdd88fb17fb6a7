/*
 * Plain data holder for an IP string with Country and Local text.
 */
namespace VeldeVo.Common
{
    public class IPLocation
    {
        public string IP { get; set; }
        public string Country { get; set; }
        public string Local { get; set; }
    }
}
