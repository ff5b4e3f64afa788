using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A print-fill template (套打模版): a Word file whose merge fields are filled from one object.
    /// </summary>
    [System.ComponentModel.DisplayName("套打模版")]
    public class ZPPUBExcelTaoDaMB : ZPPLiteBase
    {
        private ZPPUBDocFileData _File;
        public ZPPUBExcelTaoDaMB(Session session) : base(session) { }

        public ZPPUBDocFileData File { get { return _File; } set { SetPropertyValue<ZPPUBDocFileData>("File", ref _File, value); } }
    }
}
