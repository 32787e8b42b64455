/*
 * Wraps FtpWebRequest for single-file transfers against one server whose address and credentials
 * are fixed at construction. Upload and Download build a URL from Host, RemotePath and a file name
 * through UrlCombine, open a request with CreateConnection, and copy data in 4 KB chunks. Both
 * report success as null and failure as the exception message. The InThread variants queue the
 * same work on the thread pool, packing their arguments into an object array that the private
 * worker methods unpack in the same order before passing the result string to the callback.
 * Downloads go to a temporary file first and are renamed when complete.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using UnityEngine;
namespace HotUpdate
{
    public class FtpHelper
    {
        private static readonly string rootPath = "/";
        /// <summary>
        /// Five minutes in milliseconds; only the three-argument constructor passes it on.
        /// </summary>
        private static readonly int defaultReadWriteTimeout = 1000 * 60 * 5;
        /// <summary>
        /// Holds either "/" or a path that starts and ends with "/", as the RemotePath setter
        /// produces.
        /// </summary>
        private string remotePath = rootPath;

        /// <summary>
        /// FTP服务器地址
        /// </summary>
        public string Host { get; private set; }
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; private set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; private set; }
        /// <summary>
        /// 代理
        /// </summary>
        public IWebProxy Proxy { get; set; }
        /// <summary>
        /// SSL加密身份验证
        /// </summary>
        public bool EnableSsl { get; private set; }
        /// <summary>
        /// 是否使用被动模式
        /// </summary>
        public bool UsePassive { get; set; }
        /// <summary>
        /// 是否使用二进制方式 默认true
        /// </summary>
        public bool UserBinary { get; set; }
        /// <summary>
        /// 服务器中的工作路径
        /// </summary>
        public string RemotePath
        {
            get { return remotePath; }
            set
            {
                // Reset first, so null, empty or "/" all leave the working path at the root.
                remotePath = rootPath;
                if (!string.IsNullOrEmpty(value) && value != rootPath)
                {
                    // Slashes are trimmed and added back so the result has exactly one leading and
                    // one trailing slash; "/res/android/" and "res/android" both become
                    // "/res/android/". The trailing slash lets UrlCombine append a file name
                    // rather than replace the last folder.
                    remotePath = Path.Combine(rootPath, value.TrimStart('/').TrimEnd('/')) + "/";
                }
            }
        }
        /// <summary>
        /// 写入/读取超时 默认5分钟
        /// </summary>
        public int ReadWriteTimeout { get; set; }

        /// <summary>
        /// 根据服务器信息创建一个ftp对象
        /// </summary>
        /// <param name="host">ftp服务器</param>
        /// <param name="username">用户名</param>
        /// <param name="password">密码</param>
        public FtpHelper(string host, string username, string password)
            : this(host, username, password, null, false, true, true, defaultReadWriteTimeout)
        {
        }

        public FtpHelper(string host, string username, string password, IWebProxy proxy, bool enableSsl, bool useBinary, bool usePassive, int readWriteTimeout = 1000 * 60 * 5)
        {
            Host = host.ToLower().StartsWith("ftp://") ? host : "ftp://" + host;
            UserName = username;
            Password = password;
            Proxy = proxy;
            EnableSsl = enableSsl;
            UserBinary = useBinary;
            UsePassive = usePassive;
            ReadWriteTimeout = readWriteTimeout;
        }

        /// <summary>
        /// 上传文件（用新线程执行）
        /// </summary>
        /// <param name="localPath">本地文件路径</param>
        /// <param name="remoteFileName">上传后的文件名；如果为null则和本地名字一样</param>
        public void UpLoadInThread(string localPath, string remoteFileName, Action<string> end)
        {
            // Returns at once. The upload runs on a thread-pool thread, and end receives its
            // result string there, not on Unity's main thread.
            ThreadPool.QueueUserWorkItem(new WaitCallback(UpThread), new object[] { localPath, remoteFileName, end });
        }

        /// <summary>
        /// 上传文件（用新线程执行）
        /// </summary>
        /// <param name="bts">文件字节</param>
        /// <param name="remoteFileName">上传后的文件名</param>
        public void UpLoadInThread(byte[] bts, string remoteFileName, Action<string> end)
        {
            // UpThreadBytes wraps the byte array in a MemoryStream and sends it through the stream
            // overload of Upload.
            ThreadPool.QueueUserWorkItem(new WaitCallback(UpThreadBytes), new object[] { bts, remoteFileName, end });
        }
        /// <summary>  
        /// 上传文件  
        /// </summary>  
        /// <param name="localPath">本地文件路径</param>  
        /// <param name="remoteFileName">上传后的文件名</param>  
        /// <returns></returns>  
        public string Upload(string localPath, string remoteFileName)
        {
            FileInfo fileInfo = new FileInfo(localPath);
            // A missing local file yields a message string without any network call.
            if (!fileInfo.Exists)
                return "file not exit";
            // A null remote name falls back to the local file's name without its directory.
            if (remoteFileName == null)
                remoteFileName = fileInfo.Name;

            var fs = fileInfo.OpenRead();
            return UpdLoadStream(fs, remoteFileName);
        }

        public string UpdLoadStream(Stream st, string remoteFileName)
        {
            return Upload(st, remoteFileName);
        }
        /// <summary>  
        /// 上传文件   
        /// </summary>  
        /// <param name="fs">文件流</param>  
        /// <param name="remoteFileName">上传后的文件名</param>  
        /// <returns></returns>  
        public string Upload(Stream fs, string remoteFileName)
        {
            try
            {
                string url = UrlCombine(Host, RemotePath, remoteFileName);
                // GetRequestStream opens the connection and starts the upload command. The using
                // block closes the data stream when copying ends.
                using (Stream requestStream = CreateConnection(url, WebRequestMethods.Ftp.UploadFile).GetRequestStream())
                {
                    byte[] buffer = new byte[1024 * 4];
                    // Read returning 0 marks the end of the source, so an empty stream sends a
                    // zero-length file.
                    int readCount = fs.Read(buffer, 0, buffer.Length);
                    while (readCount > 0)
                    {
                        requestStream.Write(buffer, 0, readCount);
                        readCount = fs.Read(buffer, 0, buffer.Length);
                    }
                    fs.Close();
                    // Null signals success, matching Download and the thread callbacks.
                    return null;
                }
            }
            catch (WebException ex)
            {
                return ex.Message;
            }
            catch (Exception ex) { return ex.Message; }
        }

        /// <summary>
        /// 下载文件（用新线程执行）
        /// </summary>
        /// <param name="remotePath">服务器文件路径</param>
        /// <param name="localPath">文件要保存的路径；如果为null则使用服务器文件名</param>
        public void DownLoadInThread(string remotePath, string localPath, Action<string> end)
        {
            // end receives null on success or the error message, and it runs on a thread-pool
            // thread.
            ThreadPool.QueueUserWorkItem(new WaitCallback(DownloadThread), new object[] { remotePath, localPath, end });
        }
        /// <summary>  
        /// 下载文件  
        /// </summary>  
        /// <param name="serverName">服务器文件路径</param>  
        /// <param name="localName">文件要保存的路径；使用服务器文件名</param>  
        /// <returns></returns>  
        public string Download(string serverName, string localName)
        {
            try
            {
                // Without a local name, the file is saved under the server file's name, relative
                // to the current directory.
                if (localName == null)
                    localName = Path.GetFileName(serverName);
                var directory = Path.GetDirectoryName(localName);
                // Missing parent folders are created so that opening the temporary file below does
                // not fail.
                if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                // Data lands in this temporary file first. It is not deleted when a transfer
                // fails, so a later call with the same names finds it and continues from its
                // length.
                string tempPath = localName + "_ftpdowning";
                using (FileStream fileStream = new FileStream(tempPath, FileMode.OpenOrCreate))
                {
                    string url = UrlCombine(Host, RemotePath, serverName);
                    FtpWebRequest request = CreateConnection(url, WebRequestMethods.Ftp.DownloadFile);
                    // Asks the server to start at the byte count already on disk; after an earlier
                    // attempt left 8192 bytes, the transfer resumes at offset 8192.
                    request.ContentOffset = fileStream.Length;
                    using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                    {
                        // Writing from the end keeps the earlier bytes instead of overwriting them
                        // from the start.
                        fileStream.Position = fileStream.Length;
                        byte[] buffer = new byte[1024 * 4];
                        int readCount = response.GetResponseStream().Read(buffer, 0, buffer.Length);
                        while (readCount > 0)
                        {
                            fileStream.Write(buffer, 0, readCount);
                            readCount = response.GetResponseStream().Read(buffer, 0, buffer.Length);
                            // Pauses 2 ms after each chunk of up to 4 KB, which limits how fast
                            // this thread writes.
                            System.Threading.Thread.Sleep(2);
                        }
                        response.GetResponseStream().Close();
                    }
                    // Closing here releases the file handle before the temporary file is renamed.
                    fileStream.Close();
                    // File.Move fails if localName already exists; that IOException is reported
                    // as an error message below.
                    File.Move(tempPath, localName);
                }
            }
            catch (WebException ex)
            {
                return ex.Message;
            }
            catch (Exception ex) { return ex.Message; }
            // Null means success; error messages come back as strings.
            return null;
        }

        private string UrlCombine(string host, string remotePath, string fileName)
        {
            var baseUrl = new Uri(new Uri(host.TrimEnd('/')), remotePath);
            // Relative resolution keeps the base's last segment only because it ends in "/". A
            // file name starting with "/" resolves from the server root instead.
            Uri targetUrl = new Uri(baseUrl, fileName);
            return targetUrl.ToString();
        }

        private FtpWebRequest CreateConnection(string url, string method)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri(url));
            // The timeout is 2000 ms regardless of the constructor arguments.
            request.Timeout = 2000;
            request.Credentials = new NetworkCredential(UserName, Password);

            request.Proxy = Proxy;
            // KeepAlive false closes the control connection after each request, so every call logs
            // in again.
            request.KeepAlive = false;
            request.UseBinary = UserBinary;
            request.UsePassive = UsePassive;
            request.EnableSsl = EnableSsl;
            request.Method = method;
            return request;
        }

        /// <summary>
        /// Unpacks the array in the order UpLoadInThread built it: local path, remote name,
        /// callback.
        /// </summary>
        private void UpThread(object obj)
        {
            var retArr = obj as object[];
            string localPath = retArr[0] as string;
            string remoteFileName = retArr[1] as string;
            Action<string> end = retArr[2] as Action<string>;
            end(Upload(localPath, remoteFileName));
        }
        private void UpThreadBytes(object obj)
        {
            var retArr = obj as object[];
            byte[] bts = retArr[0] as byte[];
            string remoteFileName = retArr[1] as string;
            Action<string> end = retArr[2] as Action<string>;
            // The MemoryStream reads straight from the caller's array, so bts should stay
            // unchanged until end has run.
            MemoryStream memoryStream = new MemoryStream(bts);
            end(Upload(memoryStream, remoteFileName));
        }

        /// <summary>
        /// Uses the same packing order as DownLoadInThread: remote path, local path, callback.
        /// </summary>
        private void DownloadThread(object obj)
        {
            var retArr = obj as object[];
            string remotePath = retArr[0] as string;
            string localPath = retArr[1] as string;
            Action<string> end = retArr[2] as Action<string>;
            end(Download(remotePath, localPath));
        }
    }
}
