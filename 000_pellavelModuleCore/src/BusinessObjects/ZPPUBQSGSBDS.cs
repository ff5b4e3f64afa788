/*
 * Holds the values of one formula under edit: its text in BDS, a reference to a fetch template
 * item, a code string, two row numbers and a set of enum options. It shares ten members, by name
 * and type, with ZPPUBQSGSBDS_JX, while BieMin, DocType, AudQSMBBDSLX and KMCode exist only here.
 * It has no logic of its own, and each setter goes through SetPropertyValue so the session records
 * the change.
 */
using System;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A data-source formula being written in the formula dialog.
    /// </summary>
    public class ZPPUBQSGSBDS : ZPPLiteBase
    {
        /// <summary>
        /// None of the string members here has a Size attribute, so each maps to XPO's default
        /// string column length, unlike the unlimited formula columns of ZPPUBReportTPL.
        /// </summary>
        private string _BDS;
        private string _BieMin;
        private EnumDocType _DocType;
        private EnumAudQSMBBDSLX _AudQSMBBDSLX;
        private string _OtherCriteria;
        /// <summary>
        /// A one-way reference with no Association attribute, so the template item keeps no list of
        /// these records and they are found only by querying on this property.
        /// </summary>
        private ZPPUBQSGSMb _ZPPUBQSGSMb;
        private string _KMCode;
        /// <summary>
        /// QYYLRow and MaxJLS are plain ints with no range check in their setters; a new object
        /// holds 0 in both until a value is assigned.
        /// </summary>
        private int _QYYLRow;
        private int _MaxJLS;
        private EnumAUDZLFXFXKZTJ _AUDZLFXFXKZTJ;
        private EnumAudGLFTJ _AudGLFTJ;
        private EnumAUDSortType _AUDSortType;
        private EnumAudZLFXTJKJ _AudZLFXTJKJ;
        private EnumAUDTZHZBBType _AUDTZHZBBType;
        public ZPPUBQSGSBDS(Session session) : base(session) { }

        public string BDS { get { return _BDS; } set { SetPropertyValue<string>("BDS", ref _BDS, value); } }
        public string BieMin { get { return _BieMin; } set { SetPropertyValue<string>("BieMin", ref _BieMin, value); } }
        public EnumDocType DocType { get { return _DocType; } set { SetPropertyValue<EnumDocType>("DocType", ref _DocType, value); } }
        public EnumAudQSMBBDSLX AudQSMBBDSLX { get { return _AudQSMBBDSLX; } set { SetPropertyValue<EnumAudQSMBBDSLX>("AudQSMBBDSLX", ref _AudQSMBBDSLX, value); } }
        public string OtherCriteria { get { return _OtherCriteria; } set { SetPropertyValue<string>("OtherCriteria", ref _OtherCriteria, value); } }
        public ZPPUBQSGSMb ZPPUBQSGSMb { get { return _ZPPUBQSGSMb; } set { SetPropertyValue<ZPPUBQSGSMb>("ZPPUBQSGSMb", ref _ZPPUBQSGSMb, value); } }
        public string KMCode { get { return _KMCode; } set { SetPropertyValue<string>("KMCode", ref _KMCode, value); } }
        public int QYYLRow { get { return _QYYLRow; } set { SetPropertyValue<int>("QYYLRow", ref _QYYLRow, value); } }
        public int MaxJLS { get { return _MaxJLS; } set { SetPropertyValue<int>("MaxJLS", ref _MaxJLS, value); } }
        public EnumAUDZLFXFXKZTJ AUDZLFXFXKZTJ { get { return _AUDZLFXFXKZTJ; } set { SetPropertyValue<EnumAUDZLFXFXKZTJ>("AUDZLFXFXKZTJ", ref _AUDZLFXFXKZTJ, value); } }
        public EnumAudGLFTJ AudGLFTJ { get { return _AudGLFTJ; } set { SetPropertyValue<EnumAudGLFTJ>("AudGLFTJ", ref _AudGLFTJ, value); } }
        public EnumAUDSortType AUDSortType { get { return _AUDSortType; } set { SetPropertyValue<EnumAUDSortType>("AUDSortType", ref _AUDSortType, value); } }
        public EnumAudZLFXTJKJ AudZLFXTJKJ { get { return _AudZLFXTJKJ; } set { SetPropertyValue<EnumAudZLFXTJKJ>("AudZLFXTJKJ", ref _AudZLFXTJKJ, value); } }
        public EnumAUDTZHZBBType AUDTZHZBBType { get { return _AUDTZHZBBType; } set { SetPropertyValue<EnumAUDTZHZBBType>("AUDTZHZBBType", ref _AUDTZHZBBType, value); } }
    }
}
