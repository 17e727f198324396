// Stand-in for RENSATRAComLibrary, the vendor's client SDK and its server, which can't be had here.
// The OEM settings and the old-to-new version keys come from RENSATRACom.ini beside this library.
// No server is reached, so no forced logout (LoginOut) is ever sent.
using System;
using System.Collections.Generic;
using System.IO;

namespace RENSATRAComLibrary
{
    public class Enumeration
    {
        public enum EnumerationAppType { 群发平台版2 = 2 }

        public enum EnumerationOutCauses { 到期将您退出, 有人异地登录被迫下线, 通讯异常被迫下线 }

        public enum EnumerationServerLoc { 正式, 测试 }
    }

    public class RENSATRACom
    {
        private Dictionary<string, string> oem = new Dictionary<string, string>();

        public event Action<Enumeration.EnumerationOutCauses> LoginOut;

        public Enumeration.EnumerationServerLoc ServiceLoc { get; private set; }

        public void Init(object Datas, int TheAppKind, string TheAppSKey)
        {
            oem = ReadSection(TheAppSKey);
            string loc;
            ServiceLoc = oem.TryGetValue("ServiceLoc", out loc) && loc == "测试" ? Enumeration.EnumerationServerLoc.测试 : Enumeration.EnumerationServerLoc.正式;
        }

        public string GetOEM(string name)
        {
            string value;
            return oem.TryGetValue(name, out value) ? value : "";
        }

        /// <summary>
        /// Reads the name=value lines of one [section] of RENSATRACom.ini.
        /// </summary>
        internal static Dictionary<string, string> ReadSection(string section)
        {
            var values = new Dictionary<string, string>();
            string current = null;
            foreach (string raw in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RENSATRACom.ini")))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                    current = line.Substring(1, line.Length - 2);
                else if (current == (section ?? "").Trim() && line.IndexOf('=') > 0)
                    values[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
            }
            return values;
        }
    }
}

namespace RENSATRAComLibrary.APISdk.ServiceAPI
{
    public class getNewOem
    {
        public string NewOem { get; set; }

        /// <summary>
        /// The new version key for an old one, from the [NewOem] section; none gives an empty key.
        /// </summary>
        public static getNewOem GetNewOem(string oldOem, int appType)
        {
            string newOem;
            RENSATRACom.ReadSection("NewOem").TryGetValue((oldOem ?? "").Trim(), out newOem);
            return new getNewOem { NewOem = newOem };
        }
    }
}
