using System;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A stored file (an attachment).
    /// </summary>
    public class ZPPUBFileData : ZPPLiteBase
    {
        private string _FileName;
        private byte[] _Content;
        public ZPPUBFileData(Session session) : base(session) { }

        public string FileName { get { return _FileName; } set { SetPropertyValue<string>("FileName", ref _FileName, value); } }
        public byte[] Content { get { return _Content; } set { SetPropertyValue<byte[]>("Content", ref _Content, value); } }

        /// <summary>Takes the file's content from a stream (from its current position) under a file name.</summary>
        public void LoadFromStream(string fileName, System.IO.Stream stream)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            stream.CopyTo(ms);
            FileName = fileName;
            Content = ms.ToArray();
        }
    }
}
