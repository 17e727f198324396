/*
 * Login dialog: the entered name and password go to the user centre through Login. A success
 * closes the dialog with OK and keeps the returned user info; a failure shows the reason and
 * leaves the dialog open. The ShowDialog overloads can prefill the fields and pass the user info
 * back once the dialog closes.
 */
using System;
using System.Windows.Forms;
using QQGroup.AppObject;
using quaravel.UserCenter;

namespace QQGroup.AppLogin
{
    public partial class TLogin : Form
    {
        private TUserInfo userInfo;
        /// <summary>
        /// Set by every Login call to the user centre's message and shown when a click fails.
        /// </summary>
        private string loginMessage;//登录失败的原因

        public TLogin()
        {
            InitializeComponent();
            this.Text = PubilcValue.RENSATRACom.GetOEM("Title") + " - 用户登录";
        }


        public DialogResult ShowDialog(out TUserInfo userInfo)
        {
            DialogResult dr = this.ShowDialog();
            // Holds whatever Login last left in the field, null if no attempt was made, so callers
            // should check the DialogResult first.
            userInfo = this.userInfo;
            return dr;
        }

        public DialogResult ShowDialog(ref TUserInfo userInfo, string userName, string password)
        {
            this.txtUserName.Text = userName;
            this.txtPassword.Text = password;
            return this.ShowDialog(out userInfo);
        }

        /// <summary>
        /// 通过用户中心登录
        /// </summary>
        public bool Login(string userName, string password, ref TUserInfo userInfo)
        {
            string message;
            bool ok = TUserCenter.Login(userName, password, ref userInfo, out message);
            this.loginMessage = message;
            return ok;
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            if (this.Login(this.txtUserName.Text, this.txtPassword.Text, ref this.userInfo))
            {
                // Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MsgBox.Show(MsgBox.MsgBoxType.仅OK, this, "登录失败：" + this.loginMessage);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
