/*
 * Holds the single RENSATRACom instance the app shares, created when the class is first used.
 */
using RENSATRAComLibrary;

namespace QQGroup.AppObject
{
    public class PubilcValue
    {
        /// <summary>
        /// 服务端通讯对象
        /// </summary>
        public static RENSATRACom RENSATRACom = new RENSATRACom();
    }
}
