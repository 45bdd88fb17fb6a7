/*
 * Sends synchronous HTTP GET, POST and DELETE requests through HttpWebRequest and returns the
 * response body as a string. Each public method builds a request, sets the method and
 * Content-Type, copies any extra headers, and for POST and DELETE writes the body. It then passes
 * the request to GetResponceString, which sends it and reads the reply. The overloads without a
 * headers argument pass null, which skips header copying.
 */
using VeldeVo.Log;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace VeldeVo.Common.Helper
{
    /// <summary>
    /// HttpWebRequest请求类
    /// </summary>
    public class RequestHelper
    {
        /// <summary>
        /// Reads the body as UTF-8 and returns it as sent. Any error, including a non-2xx status,
        /// is logged and returned as an empty string.
        /// </summary>
        private static string GetResponceString(HttpWebRequest request)
        {
            // The try wraps GetResponse itself, so connection failures end up here along with read
            // errors and never reach the caller.
            try
            {
                // GetResponse is the call that sends the request and waits for the reply, so any
                // body must already be written when this runs.
                using (System.IO.Stream responseStream = request.GetResponse().GetResponseStream())
                {
                    // The body is decoded as UTF-8 whatever charset the server declares.
                    using (var reader = new System.IO.StreamReader(responseStream, Encoding.GetEncoding("UTF-8")))
                    {
                        //已经将内容读取到内存了，在内存里面读取
                        var result = reader.ReadToEnd();//同步

                        reader.Close();
                        responseStream.Close();

                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                // Because the caller gets only an empty string, an empty body and a failed request
                // look the same to it.
                PmLog.Instance.Error(typeof(RequestHelper), "Exception in ToList with info:{0}", new object[] { ex });
                return string.Empty;
            }
        }

        public static string Get(string url)
        {
            return Get(url, null);
        }

        public static string Get(string url, Dictionary<string, string> headers)
        {
            // The cast only works for http and https URLs. Another scheme throws
            // InvalidCastException here, before any request is sent.
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            // Sets only ContentType on a GET, which has no body. Extra headers are applied after
            // it.
            request.ContentType = "text/html;charset=UTF-8";
            if (headers != null)
            {
                foreach (var item in headers)
                {
                    // Restricted headers such as Content-Type or Host throw when set through this
                    // indexer.
                    request.Headers[item.Key] = item.Value;
                }
            }



            // Errors raised while building the request, such as a bad URL or a restricted header,
            // happen outside GetResponceString's try and propagate to the caller.
            return GetResponceString(request);
        }

        public static string Post(string url, string param)
        {
            return Post(url, param, null);
        }

        public static string Post(string url, string param, Dictionary<string, string> headers)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/json";

            if (headers != null)
            {
                foreach (var item in headers)
                {
                    request.Headers[item.Key] = item.Value;
                }
            }

            // param must not be null. ContentLength is set before the body is written, as
            // HttpWebRequest requires, and the body is sent as UTF-8 JSON.
            byte[] paramByte = System.Text.Encoding.GetEncoding("UTF-8").GetBytes(param);
            request.ContentLength = paramByte.Length;

            // Writing the body opens the connection. A failure here also bypasses the catch in
            // GetResponceString and reaches the caller.
            request.GetRequestStream().Write(paramByte, 0, paramByte.Length);

            return GetResponceString(request);
        }

        /// <summary>
        /// Takes a body that is already encoded, so the caller chooses the encoding, although
        /// Content-Type still says JSON. bytes must not be null.
        /// </summary>
        public static string Post(string url, byte[] bytes, Dictionary<string, string> headers)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/json";

            if (headers != null)
            {
                foreach (var item in headers)
                {
                    request.Headers[item.Key] = item.Value;
                }
            }

            // For example, a 5-byte array sets ContentLength to 5, and exactly those 5 bytes are
            // then written.
            request.ContentLength = bytes.Length;

            request.GetRequestStream().Write(bytes, 0, bytes.Length);

            return GetResponceString(request);
        }

        public static string Delete(string url, string param)
        {
            return Delete(url, param, null);
        }

        /// <summary>
        /// Sends a JSON body with DELETE, encoded and sized the same way as the string Post.
        /// </summary>
        public static string Delete(string url, string param, Dictionary<string, string> headers)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "DELETE";
            request.ContentType = "application/json";
            if (headers != null)
            {
                foreach (var item in headers)
                {
                    request.Headers[item.Key] = item.Value;
                }
            }

            byte[] paramByte = System.Text.Encoding.GetEncoding("UTF-8").GetBytes(param);
            request.ContentLength = paramByte.Length;
            // As in Post, the body is written before GetResponceString sends the request. param
            // must not be null.
            request.GetRequestStream().Write(paramByte, 0, paramByte.Length);

            return GetResponceString(request);
        }
    }
}
