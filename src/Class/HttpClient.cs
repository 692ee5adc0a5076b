/*
 * Sends JSON-typed HTTP GET and POST requests and returns both the status code and the response
 * body as text. The constants are the service endpoints that callers pass in as url. Each call
 * builds a fresh HttpWebRequest, so instances hold no state. A reply with an error status still
 * yields its code and body, read from the WebException's response. A failure with no response at
 * all returns -1 with an empty message.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Security;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace SoltaRa.Class
{
    class HttpClient
    {
        public const string WEBSITE = "http://www.docservice.example";
        public const string LOGIN_URL = "https://www.docservice.example/v1/login";
        public const string WXAUTH_URL = "https://www.docservice.example/v1/wxauth";
        public const string FEEDBACK_URL = "https://www.docservice.example/v1/feedback";
        public const string REGISTER_URL = "https://www.docservice.example/v1/register";    //注册
        public const string FORGOT_URL = "https://www.docservice.example/v1/forgot";   //忘记密码
        public const string NOTIFY_REGISTER = "https://www.docservice.example/v1/smsnotify/register";    //短信提醒
        public const string NOTIFY_FORGOT = "https://www.docservice.example/v1/smsnotify/forgot"; //短信发送
        public const string UPGRADE_URL = "https://www.docservice.example/v1/upgrade_check";    //检查升级URL
        public const string GETUSER_URL = "https://www.docservice.example/v1/user";  //获取用户状态
        public const string ALIPAY_QUERY_ORDER = "http://www.docservice.example/alipay_query_order";     //支付状态查询

        /// <summary>
        /// Returns the numeric status, such as 200 or 404. message receives the body decoded as
        /// UTF-8, or stays empty when the result is -1.
        /// </summary>
        public int Get(string url,out string message)
        {
            message = "";
            int retCode = 200;  //默认正确

            HttpWebRequest httpRequest = (HttpWebRequest)HttpWebRequest.Create(url);
            httpRequest.Method = "GET";
            // The content type is set even though a GET sends no body.
            httpRequest.ContentType = "application/json";

            //发送请求，接收响应
            try
            {
                HttpWebResponse httpResponse = (HttpWebResponse)httpRequest.GetResponse();
                Stream readStream = httpResponse.GetResponseStream();
                StreamReader read = new System.IO.StreamReader(readStream, Encoding.GetEncoding("utf-8"));
                message = read.ReadToEnd();
                read.Close();
                readStream.Close();
                // Error statuses make GetResponse throw WebException, so the code read here is the
                // success status.
                retCode = (int)httpResponse.StatusCode;
            }
            catch (WebException e)
            {
                Console.WriteLine(e.Message);
                // For protocol errors such as 404 or 500 the exception carries the server's
                // response. For DNS, connection or timeout failures it carries none.
                HttpWebResponse httpResponse = (HttpWebResponse)e.Response;
                if (httpResponse == null)
                {
                    return -1;
                }
                Stream readStream = httpResponse.GetResponseStream();
                if (readStream == null)
                {
                    return -1;
                }
                StreamReader read = new System.IO.StreamReader(readStream, Encoding.GetEncoding("utf-8"));
                message = read.ReadToEnd();
                read.Close();
                readStream.Close();
                retCode = (int)httpResponse.StatusCode;
            }
            return retCode;
        }

        /// <summary>
        /// Matches the RemoteCertificateValidationCallback signature and accepts a server
        /// certificate only when the chain and name checks reported no policy errors.
        /// </summary>
        public bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            return errors == SslPolicyErrors.None;
        }

        public int Post(string url, string data, out string message)
        {
            message = "";
            int retCode = 200;  //默认正确

            HttpWebRequest httpRequest = (HttpWebRequest)HttpWebRequest.Create(url);
            httpRequest.Method = "POST";
            httpRequest.ContentType = "application/json";

            //发送数据
            var encoder = new UTF8Encoding();
            byte[] bytes = encoder.GetBytes(data);
            // The length is the UTF-8 byte count, not the character count: "é" is one character
            // but two bytes. It must be set before the request stream is opened.
            httpRequest.ContentLength = bytes.Length;

            //发送请求，接收响应
            try
            {
                // The body is written inside try, so a connection failure while opening the
                // request stream is also handled below and returns -1 or the error status.
                httpRequest.GetRequestStream().Write(bytes, 0, bytes.Length);

                HttpWebResponse httpResponse = (HttpWebResponse)httpRequest.GetResponse();
                Stream readStream = httpResponse.GetResponseStream();
                StreamReader read = new System.IO.StreamReader(readStream, Encoding.GetEncoding("utf-8"));
                message = read.ReadToEnd();
                read.Close();
                readStream.Close();
                retCode = (int)httpResponse.StatusCode;
            }
            catch (WebException e)
            {
                Console.WriteLine(e.Message);
                HttpWebResponse httpResponse = (HttpWebResponse)e.Response;
                if (httpResponse == null)
                {
                    return -1;
                }
                Stream readStream = httpResponse.GetResponseStream();
                if (readStream == null)
                {
                    return -1;
                }
                StreamReader read = new System.IO.StreamReader(readStream, Encoding.GetEncoding("utf-8"));
                message = read.ReadToEnd();
                read.Close();
                readStream.Close();
                retCode = (int)httpResponse.StatusCode;
            }
            return retCode;
        }
    }
}
