/*
 * Sends one HTTP request through HttpWebRequest and gathers the status, the body text and any
 * error message into a ResponseResult instead of throwing. An HttpRequestToolV2 instance keeps one
 * CookieContainer across calls. When cookies are enabled, a response's Set-Cookie (or Cookie)
 * header replaces the stored container, later calls attach it, and ClearCache drops it. A 302 that
 * reaches this code is followed by a new GET through SendRequestByGet, which calls back into
 * SendRequest. The body is read either by its declared length in 512-byte pieces or to the end of
 * the stream, and is decoded with the given encoding or UTF-8.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;

namespace Rensatra.Comp
{
    public class HttpRequestToolV2
    {
        /// <summary>
        /// Shared by every request this instance makes. Null means no cookies are attached. It is
        /// replaced whole, not merged, whenever a response with cookies arrives.
        /// </summary>
        private CookieContainer valideCookie = null;

        /// <summary>
        /// 清除Cookie缓存
        /// </summary>
        public void ClearCache()
        {
            // After this, requests with bWithCookie send no cookies until a later response
            // supplies new ones.
            this.valideCookie = null;
        }

        /// <summary>
        /// 获取绝对URL地址
        /// </summary>
        /// <param name="sHostUrl"></param>
        /// <param name="sRerectToUrl">要转换的跳转地址</param>
        /// <param name="sReferUrl">上个访问的URL地址，用于判断当前请求使用的协议类型</param>
        /// <returns></returns>
        private string GetAbsoluteUrl(string sHostUrl, string sRerectToUrl, string sReferUrl)
        {
            // An empty Location gives "". The redirect then calls SendRequest with "", which
            // returns the NotFound result without sending anything.
            if (string.IsNullOrEmpty(sRerectToUrl)) return "";

            // A well-formed absolute address is returned unchanged; any other is resolved against
            // the requested address.
            if (!Uri.IsWellFormedUriString(sRerectToUrl, UriKind.Absolute))
            {
                // A path such as /login keeps the scheme and host of sReferUrl and replaces its
                // whole path. A bare name such as next replaces only the last segment of the
                // referring path.
                return new Uri(new Uri(sReferUrl), sRerectToUrl).AbsoluteUri;//使用与上级相同的协议头
            }
            else return sRerectToUrl;
        }

        /// <summary>
        /// 发送Http请求
        /// </summary>
        /// <param name="URL">接口地址</param>
        /// <param name="sMethod">请求方式</param>
        /// <param name="sPostData">请求POST数据</param>
        /// <param name="writeEnc">请求提交的编码方式</param>
        /// <param name="readerEnc">响应读取的编码方式</param>
        /// <param name="bWithCookie">是否把Cookie发送给服务器</param>
        /// <param name="dictRequestHeader">额外的Request Header参数</param>
        /// <param name="sAccept">Accept参数</param>
        /// <param name="sUserAgent">模拟使用的浏览器类型</param>
        /// <param name="bKeepAlive">是否开启连接保持Keep-Alive</param>
        /// <param name="bEnableP3P">是否开启P3P协议跨域传递驱动</param>
        /// <param name="bAllowRedrect">是否开启服务器响应响应重定向,如果设置为false,并且响应结果为404，则触发HttpWebRequest GetResponse发生一个异常</param>
        /// <returns></returns>
        public ResponseResult SendRequest(string URL, int Timeout, string sMethod, string sPostData, Encoding writeEnc, Encoding readerEnc,
            bool bWithCookie, Dictionary<HttpRequestHeader, string> dictRequestHeader, string sAccept, string sUserAgent, bool bKeepAlive, bool bEnableP3P,
            bool bAllowRedrect)
        {
            // Filled in place and returned on every path. Errors raised inside the try block end
            // up in ExceptionMsg.
            ResponseResult rs = new ResponseResult();

            if (string.IsNullOrEmpty(URL))
            {
                rs.ExceptionMsg = "没有提供待访问的接口地址";
                // NotFound is set locally here, although no server was contacted.
                rs.CurrHttpStatuCode = HttpStatusCode.NotFound;
                return rs;
            }

            // sMethod must not be null, because ToUpper runs before the try block and its
            // exception is not caught.
            sMethod = sMethod.ToUpper();

            HttpWebRequest oHttpWebRequest = null;
            HttpWebResponse oResponse = null;

            string saveCookieValue = "";
            try
            {
                oHttpWebRequest = (HttpWebRequest)WebRequest.Create(URL);
                // Any method other than GET, such as PUT or DELETE, is sent as POST.
                oHttpWebRequest.Method = string.Compare(sMethod, "GET", true) == 0 ? "GET" : "POST";
                oHttpWebRequest.Accept = string.IsNullOrEmpty(sAccept) ? "text/html, application/xhtml+xml, */*" : sAccept;
                oHttpWebRequest.KeepAlive = bKeepAlive;
                // When false, 3xx responses come back here, so the 302 branch below handles them.
                // When true, HttpWebRequest follows them itself.
                oHttpWebRequest.AllowAutoRedirect = bAllowRedrect;

                //开启P3P协议头，开启跨域Cookie传递 
                if (bEnableP3P)
                {
                    oHttpWebRequest.Headers.Add("P3P", "CP=\"ALL\u00A0ADM\u00A0DEV\u00A0PSAi\u00A0COM\u00A0OUR\u00A0OTRo\u00A0STP\u00A0IND\u00A0ONL\"");
                }

                if (dictRequestHeader != null && dictRequestHeader.Count > 0)
                {
                    // Referer and Content-Type must go through properties because Headers.Add
                    // rejects restricted headers. Passing another restricted one, such as Accept
                    // or UserAgent, raises an exception that ends up in ExceptionMsg.
                    foreach (HttpRequestHeader k in dictRequestHeader.Keys)
                    {
                        if (k == HttpRequestHeader.Referer)
                        {
                            oHttpWebRequest.Referer = dictRequestHeader[k];
                        }
                        else if (k == HttpRequestHeader.ContentType)
                        {
                            oHttpWebRequest.ContentType = dictRequestHeader[k];
                        }
                        else
                        {
                            oHttpWebRequest.Headers.Add(k, dictRequestHeader[k]);
                        }
                    }

                    if (dictRequestHeader.ContainsKey(HttpRequestHeader.Referer))
                    {
                        oHttpWebRequest.Referer = dictRequestHeader[HttpRequestHeader.Referer];
                    }
                }

                oHttpWebRequest.UserAgent = string.IsNullOrEmpty(sUserAgent) ?
                    "Mozilla/5.0 (compatible;Windows NT 6.1; WOW64;Trident/6.0;MSIE 9.0) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/33.0.1750.27 Safari/537.36" :
                    sUserAgent;

                // Timeout is given in seconds; for example, 30 becomes 30000 milliseconds.
                oHttpWebRequest.Timeout = Timeout * 1000;

                if (bWithCookie)
                {
                    if (this.valideCookie != null)
                    {
                        // The stored container object itself is attached, so cookies
                        // HttpWebRequest collects from this response are also added to it.
                        oHttpWebRequest.CookieContainer = this.valideCookie;
                    }
                }

                if (!string.IsNullOrEmpty(sPostData))
                {
                    Encoding encoding = writeEnc;
                    if (writeEnc == null)
                    {
                        encoding = Encoding.UTF8;
                    }

                    byte[] Data = encoding.GetBytes(sPostData);
                    // ContentLength must be set before GetRequestStream is opened. It counts
                    // encoded bytes, not characters: "a=中" is 3 characters but 5 UTF-8 bytes.
                    oHttpWebRequest.ContentLength = Data.Length;
                    Stream stream = oHttpWebRequest.GetRequestStream();

                    stream.Write(Data, 0, Data.Length);
                    stream.Close();
                }

                // For 4xx and 5xx statuses GetResponse throws a WebException, so only its message
                // reaches the result and CurrHttpStatuCode keeps its default of 0.
                oResponse = oHttpWebRequest.GetResponse() as HttpWebResponse;
                if (oResponse != null)
                {
                    if (bWithCookie)
                    {
                        // With several Set-Cookie headers, Get returns them joined by commas, and
                        // SetCookies parses that comma-separated list.
                        saveCookieValue = oResponse.Headers.Get("Set-Cookie");

                        if (saveCookieValue == null)
                        {
                            saveCookieValue = oResponse.Headers.Get("Cookie");
                        }

                        if (!string.IsNullOrEmpty(saveCookieValue))
                        {
                            // A new container replaces the old one, so earlier cookies that this
                            // response does not resend are dropped.
                            this.valideCookie = new CookieContainer();

                            // Cookies are scoped to the URL originally requested, even if
                            // automatic redirection ended at another address.
                            this.valideCookie.SetCookies(new Uri(URL), saveCookieValue);
                        }
                    }

                    rs.CurrHttpStatuCode = oResponse.StatusCode;

                    //302	 	HttpStatusCode.Found	暂时将请求页面重定向到新的URL
                    if (oResponse.StatusCode == HttpStatusCode.Found)
                    {
                        string sRedirectTo = oResponse.Headers["Location"];

                        sRedirectTo = GetAbsoluteUrl(oHttpWebRequest.Host, sRedirectTo, URL);
                        // The redirect ignores the caller's timeout, headers and method. It uses
                        // 20 seconds, cookies on, keep-alive on, P3P off and auto-redirect off, so
                        // a further 302 recurses again. Its result replaces this one, and the
                        // finally block still closes the current response.
                        return SendRequestByGet(sRedirectTo, 20, null, writeEnc, readerEnc, true, null,
                            sAccept, sUserAgent, true, false, false);//自动重定向，默认采用get
                    }
                }
                else
                {
                    rs.ExceptionMsg = "http响应为null";
                    rs.ResponseData = "";
                    rs.CurrHttpStatuCode = HttpStatusCode.InternalServerError;
                }

                //---------------------------------
                //读取响应内容
                using (Stream responseStream = oResponse.GetResponseStream())
                {
                    if (responseStream != null)
                    {
                        // ContentLength is -1 when the header is absent, as with chunked bodies,
                        // and 0 for an empty body. Both cases take the StreamReader branch.
                        int iRead = (int)oResponse.ContentLength;
                        if (iRead > 0)//非chunked，能取到长度
                        {
                            byte[] bReturnContent = new byte[iRead];
                            int chunkSize = 0;
                            int len = 0;
                            //尝试分次读取数据
                            while (chunkSize < iRead)
                            {
                                // Asks for at most 512 bytes per call and advances the offset by
                                // what Read actually returns. A 1300-byte body is requested as
                                // 512, 512, then 276.
                                if ((iRead - chunkSize) > 512)
                                {
                                    len = responseStream.Read(bReturnContent, chunkSize, 512);
                                }
                                else
                                {
                                    len = responseStream.Read(bReturnContent, chunkSize, iRead - chunkSize);
                                }
                                // The stream ended before the declared length. Only the chunkSize
                                // bytes received are decoded.
                                if (len <= 0)
                                {
                                    break;
                                }
                                chunkSize += len;
                            }

                            if (readerEnc == null)
                            {
                                rs.ResponseData = Encoding.UTF8.GetString(bReturnContent, 0, chunkSize);
                            }
                            else
                            {
                                rs.ResponseData = readerEnc.GetString(bReturnContent, 0, chunkSize);
                            }
                        }
                        else//chunked，无法获取长度
                        {
                            // Reads until the stream ends, which suits bodies with no declared
                            // length.
                            StreamReader readerResponseStr = new StreamReader(responseStream, readerEnc ?? Encoding.UTF8);//将网络流传递到Stream阅读器上去
                            rs.ResponseData = readerResponseStr.ReadToEnd();
                        }
                    }
                    else
                    {
                        rs.ExceptionMsg = "远程服务器的http响应为null";
                        rs.ResponseData = "";

                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is kept. CurrHttpStatuCode keeps whatever was set before the
                // throw, usually 0.
                rs.ExceptionMsg = ex.Message;
            }
            finally
            {
                if (oResponse != null)
                {
                    // Runs on success, on error and before the redirect result is returned,
                    // releasing the response stream.
                    oResponse.Close();
                }

                if (oHttpWebRequest != null)
                {
                    // Abort also runs after a completed request, ending the request regardless of
                    // how the try block exited.
                    oHttpWebRequest.Abort();
                    oHttpWebRequest = null;
                }
            }
            return rs;
        }

        /// <summary>
        /// GET请求网页内容
        /// </summary>
        /// <param name="sPostData"></param>
        /// <param name="writeEnc"></param>
        /// <param name="readerEnc"></param>
        /// <param name="bWithCookie"></param>
        /// <param name="dictRequestHeader"></param>
        /// <param name="sAccept"></param>
        /// <param name="sUserAgent"></param>
        /// <param name="bKeepAlive"></param>
        /// <param name="bEnableP3P"></param>
        /// <param name="bAllowRedrect"></param>
        /// <returns></returns>
        public ResponseResult SendRequestByGet(string URL, int Timeout, string sPostData, Encoding writeEnc, Encoding readerEnc,
           bool bWithCookie, Dictionary<HttpRequestHeader, string> dictRequestHeader, string sAccept, string sUserAgent,
            bool bKeepAlive, bool bEnableP3P, bool bAllowRedrect)
        {
            // Sent as a GET with no body.
            return SendRequest(URL, Timeout, "GET", null, writeEnc, readerEnc, bWithCookie, dictRequestHeader, sAccept, sUserAgent,
                bKeepAlive, bEnableP3P, bAllowRedrect);
        }


    }

    /// <summary>
    /// Carries the outcome of one request. An empty ExceptionMsg means no error was recorded, and
    /// ResponseData stays null unless a path sets it.
    /// </summary>
    public class ResponseResult
    {
        private string _responseData;
        private string _exceptionMsg = "";
        /// <summary>
        /// Stays 0, which is not a real HTTP status, when an exception occurs before a response is
        /// read.
        /// </summary>
        private HttpStatusCode currHttpStatuCode;

        /// <summary>
        /// 响应结果
        /// </summary>
        public string ResponseData { get { return _responseData; } set { _responseData = value; } }

        /// <summary>
        /// 异常消息
        /// </summary>
        public string ExceptionMsg { get { return _exceptionMsg; } set { _exceptionMsg = value; } }

        public string GetFormatErrorTips()
        {
            // No recorded error gives an empty string. Otherwise the message is prefixed with the
            // 异常 label.
            if (string.IsNullOrEmpty(_exceptionMsg))
                return "";

            return string.Format("异常：{0}", _exceptionMsg);
        }

        /// <summary>
        /// 当前Http返回状态码
        /// </summary>
        public System.Net.HttpStatusCode CurrHttpStatuCode { get { return currHttpStatuCode; } set { currHttpStatuCode = value; } }
    }
}
