using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace QuameRo
{
    /// <summary>
    /// The outcome of an FTP upload: OperationException is null when it succeeded.
    /// </summary>
    public class FtpState
    {
        public Exception OperationException { get; set; }
    }

    /// <summary>
    /// Uploads a file with FtpWebRequest on a pool thread and raises its events on the thread of
    /// Parent, the window that shows the progress.
    /// </summary>
    public static class AsynchronousFtpUploader
    {
        public delegate void UploadCompleteHandler(FtpState state);

        public delegate void UploadProgressHandler(int percent);

        public static event UploadCompleteHandler UploadComplete;

        public static event UploadProgressHandler UploadProgress;

        public static Control Parent { get; set; }

        private static FtpWebRequest request;

        /// <summary>
        /// Sends file to uri + "/" + its file name. A uri that names no server throws here, before
        /// anything is sent.
        /// </summary>
        public static void Begin(string uri, string file, string user, string password)
        {
            FtpWebRequest current = (FtpWebRequest)WebRequest.Create(uri + "/" + Path.GetFileName(file));
            current.Method = WebRequestMethods.Ftp.UploadFile;
            current.Credentials = new NetworkCredential(user, password);
            request = current;
            Control parent = Parent;
            ThreadPool.QueueUserWorkItem(delegate
            {
                FtpState state = new FtpState();
                try
                {
                    byte[] bytes = File.ReadAllBytes(file);
                    using (Stream stream = current.GetRequestStream())
                    {
                        for (int sent = 0; sent < bytes.Length; sent += 4096)
                        {
                            stream.Write(bytes, sent, Math.Min(4096, bytes.Length - sent));
                            int percent = (int)((long)Math.Min(sent + 4096, bytes.Length) * 100 / bytes.Length);
                            parent.BeginInvoke(new MethodInvoker(delegate { UploadProgress(percent); }));
                        }
                    }

                    current.GetResponse().Close();
                }
                catch (Exception ex)
                {
                    state.OperationException = ex;
                }

                parent.BeginInvoke(new MethodInvoker(delegate { UploadComplete(state); }));
            });
        }

        /// <summary>
        /// Aborts the running upload, which then completes with the abort as its exception.
        /// </summary>
        public static void Cancel()
        {
            if (request != null)
            {
                request.Abort();
            }
        }
    }
}
