using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// The stored file of a document (a working paper's workbook or Word file).
    /// </summary>
    public class ZPPUBDocFileData : ZPPLiteBase
    {
        private string _FileName;
        private byte[] _Content;
        public ZPPUBDocFileData(Session session) : base(session) { }

        public string FileName { get { return _FileName; } set { SetPropertyValue<string>("FileName", ref _FileName, value); } }
        public byte[] Content { get { return _Content; } set { SetPropertyValue<byte[]>("Content", ref _Content, value); } }
    }
}
