/*
 * Holds the state of one asynchronous HTTP download across callbacks: request, response, open
 * response stream, a 1024-byte read buffer, accumulated text and two file paths.
 */
using System.IO;
using System.Net;
using System.Text;

namespace BrineRio.Install
{
    /// <summary>
    /// 异步下载授权文件时传递的状态
    /// </summary>
    public class RequestState
    {
        public HttpWebRequest request;
        public HttpWebResponse response;
        public Stream streamResponse;
        public byte[] BufferRead = new byte[1024];
        public StringBuilder requestData = new StringBuilder();
        public string FilePath;
        public string OKPath;
    }
}
