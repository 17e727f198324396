/*
 * Supplies the paths used to launch repair commands: the application's base directory and a fixed
 * cmd.exe location.
 */
using System;

namespace SoftRepairTool.Configs
{
    public class GlobalConfig
    {
        public static string CurrPath
        {
            get
            {
                return AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            }
        }

        public static string CurrCmdExeFullFileName
        {
            get
            {
                //cmd.exe全路径
                return @"C:\Windows\System32\cmd.exe";
            }
        }
    }
}
