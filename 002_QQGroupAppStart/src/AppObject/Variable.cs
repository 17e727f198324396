/*
 * Gives the Data folder beside the executable with a trailing separator, so callers can append a
 * file name such as OEM2 directly.
 */
using System.IO;
using System.Windows.Forms;

namespace QQGroup.AppObject
{
    public class Variable
    {
        /// <summary>
        /// 程序目录下的Data文件夹（以目录分隔符结尾）
        /// </summary>
        public static string DataDir
        {
            get { return Path.Combine(Application.StartupPath, "Data") + Path.DirectorySeparatorChar; }
        }
    }
}
