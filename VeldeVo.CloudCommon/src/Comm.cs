/*
 * Machine identity helpers. ComputeMd5 hashes text to lowercase hex. GetNetWorkInterfaceMacAddress
 * builds a fingerprint by hashing the physical addresses of Ethernet and Wi-Fi adapters and keeps
 * it for the rest of the process. GetIPList lazily lists one IPv4 address for each such adapter
 * that is up.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;

// ReSharper disable once CheckNamespace
namespace VeldeVo.CloudCommon
{
    public static class Comm
    {
        /// <summary>
        /// Holds the first fingerprint computed; once it is set, adapter changes are not picked up
        /// until the process restarts.
        /// </summary>
        private static string _NetWorkInterfaceMacAddress = null;
        public static string ComputeMd5(string value)
        {
            var sb = new StringBuilder();
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                // Text is encoded as UTF-8 first, so the same string always gives the same 16-byte
                // hash, printed as 32 hex characters.
                var hs = md5.ComputeHash(Encoding.UTF8.GetBytes(value));
                //逐字节变换成16进制字符串
                for (int i = 0; i < hs.Length; i++)
                {
                    sb.Append(hs[i].ToString("x2"));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 获取机器的 NetWork MacAddress
        /// </summary>
        /// <returns></returns>
        public static string GetNetWorkInterfaceMacAddress()
        {
            if (!string.IsNullOrWhiteSpace(_NetWorkInterfaceMacAddress))
                return _NetWorkInterfaceMacAddress;
            IEnumerable<NetworkInterface> networkInterface = NetworkInterface.GetAllNetworkInterfaces().Where(x => x.NetworkInterfaceType == NetworkInterfaceType.Ethernet ||
                                      x.NetworkInterfaceType == NetworkInterfaceType.Wireless80211);
            string MacAddress = string.Empty;
            foreach (var networkInterface1 in networkInterface)
            {
                // Adapters are joined in enumeration order, each followed by a bar; two adapters A
                // and B give A|B|, so a different order or a different set of adapters gives a
                // different hash.
                MacAddress += networkInterface1.GetPhysicalAddress() + "|";
            }

            _NetWorkInterfaceMacAddress = ComputeMd5(MacAddress);
            return _NetWorkInterfaceMacAddress;
        }

        /// <summary>
        /// 获得机器Ip列表
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<string> GetIPList()
        {
            IEnumerable<NetworkInterface> networkInterfaces = NetworkInterface.GetAllNetworkInterfaces().Where(x => x.NetworkInterfaceType == NetworkInterfaceType.Ethernet ||
                                      x.NetworkInterfaceType == NetworkInterfaceType.Wireless80211).Where(x => x.OperationalStatus == OperationalStatus.Up);
            foreach (var networkInterface in networkInterfaces)
            {
                // An adapter with no IPv4 unicast address yields null instead of being skipped, so
                // callers can see null entries; the adapter list is queried again each time the
                // result is enumerated.
                yield return networkInterface?.GetIPProperties()?.UnicastAddresses?.FirstOrDefault(x => x != null && x.Address.AddressFamily == AddressFamily.InterNetwork)?.Address.ToString();
            }
        }
    }
}
