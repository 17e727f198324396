/*
 * Holds the version file's text in a shared static field, empty until something sets it.
 */
namespace QQGroup.AppObject
{
    public class Constant
    {
        /// <summary>
        /// 版本文件（Data\OEM2）的内容
        /// </summary>
        public static string OEM2 = "";
    }
}
