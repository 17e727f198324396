/*
 * StartDownload fetches a product's repair files: it reads filelist.txt at the repair server URL
 * plus the product id, then downloads each listed name into the program folder. Progress, per-file
 * results and failures are reported through three events. A failed list fetch or any other
 * exception ends the run early, but DownloadComplete is raised in every case with the sender given
 * to the constructor, so a caller can always restore its UI there.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using Rensatra.Comp;

namespace SoftRepairTool
{
    public delegate void TShowPercent(int Percent);
    public delegate void TComplete(object sender);
    public delegate void TOutInfo(string Info);

    /// <summary>
    /// 从修复服务器下载产品的修复文件到程序目录
    /// </summary>
    public class downLoadFile
    {
        public event TShowPercent ShowPercent;
        public event TComplete DownloadComplete;
        public event TOutInfo OutInfo;

        private object sender;
        private string softid;

        public downLoadFile(object sender, string softid)
        {
            this.sender = sender;
            this.softid = softid;
        }

        public void StartDownload()
        {
            try
            {
                ShowPercent?.Invoke(0);
                //修复服务器地址，在App.config中配置
                string sUrl = ConfigurationManager.AppSettings["RepairServer"].TrimEnd('/') + "/" + softid + "/";
                ResponseResult rs = new HttpRequestToolV2().SendRequestByGet(sUrl + "filelist.txt", 20, null, null, null, false, null, null, null, false, false, true);
                // A non-empty ExceptionMsg means the list request failed; the return skips the
                // file loop, but the finally block still raises DownloadComplete.
                if (!string.IsNullOrEmpty(rs.ExceptionMsg))
                {
                    OutInfo?.Invoke("获取修复文件列表失败，" + rs.GetFormatErrorTips());
                    return;
                }

                // Each non-empty line names one file relative to the product's folder on the
                // server, whether lines end in CR, LF or CRLF.
                string[] files = rs.ResponseData.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                using (WebClient wc = new WebClient())
                {
                    for (int i = 0; i < files.Length; i++)
                    {
                        string name = files[i].Trim();
                        // A failed file is reported and skipped, so the rest of the list still
                        // downloads.
                        try
                        {
                            wc.DownloadFile(sUrl + name, Path.Combine(Configs.GlobalConfig.CurrPath, name));
                            OutInfo?.Invoke("已下载修复文件：" + name);
                        }
                        catch (Exception ex)
                        {
                            OutInfo?.Invoke(string.Format("下载修复文件 {0} 失败：{1}", name, ex.Message));
                        }
                        // Progress counts files attempted, failed or not. With three files it goes
                        // 33, 66, 100 by integer division; an empty list raises only the initial
                        // 0.
                        ShowPercent?.Invoke((i + 1) * 100 / files.Length);
                    }
                }
            }
            catch (Exception ex)
            {
                OutInfo?.Invoke("修复异常：" + ex.Message);
            }
            finally
            {
                DownloadComplete?.Invoke(sender);
            }
        }

        public static void SaveLog(string message, string logName)
        {
            Utils.Utils.SaveLog(message, logName);
        }
    }
}
