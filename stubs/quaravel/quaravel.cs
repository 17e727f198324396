// Stand-in for quaravel, the vendor's server-time and user-centre client, whose server can't be
// had here. The user-centre login is the product's licence (paid accounts that expire): this
// stand-in always refuses it.
using System;

namespace quaravel
{
    public static class quaravel
    {
        /// <summary>
        /// The stand-in server's clock is this machine's.
        /// </summary>
        public static DateTime GetServerTime()
        {
            return DateTime.Now;
        }
    }
}

namespace quaravel.UserCenter
{
    public class TUserInfo
    {
        public string UserName { get; set; }
    }

    public static class TUserCenter
    {
        /// <summary>
        /// Always refuses: no account can be checked without the vendor's user centre.
        /// </summary>
        public static bool Login(string userName, string password, ref TUserInfo userInfo, out string message)
        {
            message = "无法连接用户中心，账号 " + userName + " 未能通过验证";
            return false;
        }
    }
}
