/*
 * Stores one document's file as a name and a byte array. Beside it sit plain string links to the
 * object the file came from (type name and Oid) and to a template base class, plus a flag, a
 * template type name, the document kind and a remark. The links are strings rather than
 * references, so nothing ties them to a live object or checks them. LoadFromStream is the shown
 * way to fill the name and bytes together.
 */
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// The stored file of a document (a working paper's workbook or Word file).
    /// </summary>
    public class ZPPUBDocFileData : ZPPLiteBase
    {
        private string _FileName;
        /// <summary>
        /// The whole file is held in memory and in one column; it stays null until content is set.
        /// </summary>
        private byte[] _Content;
        private string _SrcTypeName;
        private string _SrcOid;
        private bool _CalOK;
        private string _TaoDaMBTypeName;
        private EnumDocType _DocType;
        private string _ZPPUBGZDGTPLBaseClassOid;
        private string _Remark;
        public ZPPUBDocFileData(Session session) : base(session) { }

        public string FileName { get { return _FileName; } set { SetPropertyValue<string>("FileName", ref _FileName, value); } }
        public byte[] Content { get { return _Content; } set { SetPropertyValue<byte[]>("Content", ref _Content, value); } }

        public string SrcTypeName { get { return _SrcTypeName; } set { SetPropertyValue<string>("SrcTypeName", ref _SrcTypeName, value); } }
        public string SrcOid { get { return _SrcOid; } set { SetPropertyValue<string>("SrcOid", ref _SrcOid, value); } }
        public bool CalOK { get { return _CalOK; } set { SetPropertyValue<bool>("CalOK", ref _CalOK, value); } }
        public string TaoDaMBTypeName { get { return _TaoDaMBTypeName; } set { SetPropertyValue<string>("TaoDaMBTypeName", ref _TaoDaMBTypeName, value); } }
        public EnumDocType DocType { get { return _DocType; } set { SetPropertyValue<EnumDocType>("DocType", ref _DocType, value); } }
        public string ZPPUBGZDGTPLBaseClassOid { get { return _ZPPUBGZDGTPLBaseClassOid; } set { SetPropertyValue<string>("ZPPUBGZDGTPLBaseClassOid", ref _ZPPUBGZDGTPLBaseClassOid, value); } }
        public string Remark { get { return _Remark; } set { SetPropertyValue<string>("Remark", ref _Remark, value); } }

        /// <summary>Takes the file's content from a stream (from its current position) under a file name.</summary>
        public void LoadFromStream(string fileName, System.IO.Stream stream)
        {
            // Copies from the stream's current position to its end. A stream already read to its
            // end gives an empty array, not null. The source stream is neither rewound nor closed
            // here.
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            stream.CopyTo(ms);
            // The name is set before the content, so two change notifications go out, and the
            // first comes while Content still holds the old bytes.
            FileName = fileName;
            Content = ms.ToArray();
        }
    }
}
