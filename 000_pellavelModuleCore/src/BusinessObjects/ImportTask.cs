using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A file handed to the server to be imported (导入任务): the local file, whether the upload
    /// finished and the file's name on the server.
    /// </summary>
    [System.ComponentModel.DisplayName("导入任务")]
    [DefaultProperty("ImpFileName")]
    public class ImportTask : ZPPLiteBase
    {
        private string _ImpFileName;
        private EnumXAFYesNo _CZWC;
        private string _SvrFileName;
        public ImportTask(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("导入文件")]
        [Size(500)]
        public string ImpFileName { get { return _ImpFileName; } set { SetPropertyValue<string>("ImpFileName", ref _ImpFileName, value); } }
        [System.ComponentModel.DisplayName("操作完成")]
        public EnumXAFYesNo CZWC { get { return _CZWC; } set { SetPropertyValue<EnumXAFYesNo>("CZWC", ref _CZWC, value); } }
        [System.ComponentModel.DisplayName("服务器文件")]
        [Size(500)]
        public string SvrFileName { get { return _SvrFileName; } set { SetPropertyValue<string>("SvrFileName", ref _SvrFileName, value); } }
    }
}
