/*
 * Shows a message box titled "提示" with a single OK button; only the 默认 type adds a warning icon,
 * and 仅OK shows no icon.
 */
using System.Windows.Forms;

namespace QQGroup.AppObject
{
    public class MsgBox
    {
        public enum MsgBoxType { 默认, 仅OK }

        /// <summary>
        /// 显示提示框：默认为带警告图标的确定框，仅OK为只有确定按钮的提示框
        /// </summary>
        public static DialogResult Show(MsgBoxType type, IWin32Window owner, string text)
        {
            return MessageBox.Show(owner, text, "提示", MessageBoxButtons.OK, type == MsgBoxType.默认 ? MessageBoxIcon.Warning : MessageBoxIcon.None);
        }
    }
}
