/*
 * Main window for a logged-in user, titled from the OEM "Title" setting and labelled with the
 * user's name; userInfo must not be null.
 */
using System.Windows.Forms;
using QQGroup.AppObject;
using quaravel.UserCenter;

namespace QQGroup.AppMain
{
    public partial class TMainForm : Form
    {
        public TMainForm(TUserInfo userInfo)
        {
            InitializeComponent();
            this.Text = PubilcValue.RENSATRACom.GetOEM("Title");
            this.lblUser.Text = "当前用户：" + userInfo.UserName;
        }
    }
}
