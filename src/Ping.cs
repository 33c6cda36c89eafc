/*
 * Tests network reachability by sending one ICMP echo to a fixed public host through a shared
 * static Ping instance. It returns true only for a Success reply.
 */
using System;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using System.Windows.Forms;
using Common;

namespace peldetra
{
    public  class Ping
    {

        private static System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping();
        public static bool checknetwork()
        {
            try
            {
                PingReply ret = ping.Send("www.baidu.com");
                if (ret.Status == IPStatus.Success)
                {
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                // An exception, such as a failed name lookup, is logged under "PingException" and
                // counts as no network.
                Log.WriteLog("PingException", ex.Message);
                return false;
            }
        }
    }
}
