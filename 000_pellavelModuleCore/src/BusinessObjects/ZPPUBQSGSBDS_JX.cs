/*
 * Holds, for one template item, a row range plus a broad set of fetch options: formula text, a row
 * and column, several code and filter strings, begin and end pairs of ushorts, two flags and many
 * enum choices. It is a flat XPO persistent object with no logic; each setter calls
 * SetPropertyValue, which compares the old and new value, stores it and raises the change notice
 * the session needs to save it. Ten members match ZPPUBQSGSBDS by name and type, so code moving
 * values between the two can pair them by name.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// The row limits of a fetch template item: the last row (MaxSeqId) and the first (MaxJLS).
    /// </summary>
    [System.ComponentModel.DisplayName("取数行范围")]
    public class ZPPUBQSGSBDS_JX : ZPPLiteBase
    {
        /// <summary>
        /// Both bounds are independent ints set one at a time; the setters do not compare them, and
        /// a new object holds 0 in each.
        /// </summary>
        private int _MaxSeqId;
        private int _MaxJLS;
        /// <summary>
        /// BDS and the other strings here have no Size attribute, so each maps to XPO's default
        /// string length, unlike the Size(Unlimited) formula columns of ZPPUBReportTPL.
        /// </summary>
        private string _BDS;
        /// <summary>
        /// Row, Col and WZ are plain ints with no range check in their setters; negative values are
        /// stored as given.
        /// </summary>
        private int _Row;
        private int _Col;
        private int _WZ;
        private string _SelKmdm;
        private string _OtherNR;
        private string _OtherCriteria;
        private int _QYYLRow;
        /// <summary>
        /// Same enum type as ZPPUBQSGSMb.MBSeqID but stored separately; nothing in this class
        /// copies the template item's value here.
        /// </summary>
        private EnumMBSeqID _MBSeqID;
        /// <summary>
        /// HJBZ and BHWB are plain bools, false on a new object.
        /// </summary>
        private bool _HJBZ;
        private EnumJEDW _JEDW;
        /// <summary>
        /// A one-way reference with no Association attribute; the template item keeps no collection
        /// of row ranges, so they are found by querying on this property.
        /// </summary>
        private ZPPUBQSGSMb _ZPPUBQSGSMb;
        /// <summary>
        /// The four ushort bounds accept any value from 0 to 65535 and start at 0; the setters do
        /// not check that a month lies in 1 to 12 or that the begin pair comes before the end pair.
        /// </summary>
        private ushort _BeginNian;
        private ushort _BeginMonth;
        private ushort _EndNian;
        private ushort _EndMonth;
        /// <summary>
        /// Most fields from here on are enums; a new object holds each enum's zero value, whichever
        /// member that is, until one is assigned.
        /// </summary>
        private EnumXAFFunNianType _AudKMQSNIAN;
        private EnumMakeFS _MakeFS;
        private EnumXAFYesNo _DisTitle;
        private EnumAudGLFTJ _AudGLFTJ;
        private EnumAUDZLFXFXKZTJ _AUDZLFXFXKZTJ;
        private EnumAUDSortType _AUDSortType;
        private EnumAudZLFXTJKJ _AudZLFXTJKJ;
        private EnumAudZLJTTJ _AudZLJTTJ;
        private string _ZTBS;
        private EnumAudKMFW _AudKMFW;
        private EnumAudJDY _AudJDY;
        private bool _BHWB;
        private string _NOPZZY;
        private string _PZZY;
        private string _DFKMCode;
        /// <summary>
        /// ZPAUDJTCWDWMaster is a string, not an object reference, so XPO loads nothing through it.
        /// </summary>
        private string _ZPAUDJTCWDWMaster;
        private string _BBMC;
        private EnumAUDTZFLCX _AUDTZFLCX;
        /// <summary>
        /// The type is EnumJTCZFS4 while the field and property drop the 4; the string passed to
        /// SetPropertyValue must match the property name JTCZFS, not the type.
        /// </summary>
        private EnumJTCZFS4 _JTCZFS;
        private EnumAudSubJectLevelAll _SubJectLevelAll;
        private EnumAudPZCCJB _AudPZCCJB;
        private EnumAUDTZHZBBType _AUDTZHZBBType;
        public ZPPUBQSGSBDS_JX(Session session) : base(session) { }

        /// <summary>
        /// SetPropertyValue receives the property's name as a string; renaming a property means
        /// changing that string with it, since the change notice is raised under that name.
        /// </summary>
        [System.ComponentModel.DisplayName("最大行次")]
        public int MaxSeqId { get { return _MaxSeqId; } set { SetPropertyValue<int>("MaxSeqId", ref _MaxSeqId, value); } }
        [System.ComponentModel.DisplayName("起始行次")]
        public int MaxJLS { get { return _MaxJLS; } set { SetPropertyValue<int>("MaxJLS", ref _MaxJLS, value); } }

        public string BDS { get { return _BDS; } set { SetPropertyValue<string>("BDS", ref _BDS, value); } }
        public int Row { get { return _Row; } set { SetPropertyValue<int>("Row", ref _Row, value); } }
        public int Col { get { return _Col; } set { SetPropertyValue<int>("Col", ref _Col, value); } }
        public int WZ { get { return _WZ; } set { SetPropertyValue<int>("WZ", ref _WZ, value); } }
        public string SelKmdm { get { return _SelKmdm; } set { SetPropertyValue<string>("SelKmdm", ref _SelKmdm, value); } }
        public string OtherNR { get { return _OtherNR; } set { SetPropertyValue<string>("OtherNR", ref _OtherNR, value); } }
        public string OtherCriteria { get { return _OtherCriteria; } set { SetPropertyValue<string>("OtherCriteria", ref _OtherCriteria, value); } }
        public int QYYLRow { get { return _QYYLRow; } set { SetPropertyValue<int>("QYYLRow", ref _QYYLRow, value); } }
        public EnumMBSeqID MBSeqID { get { return _MBSeqID; } set { SetPropertyValue<EnumMBSeqID>("MBSeqID", ref _MBSeqID, value); } }
        public bool HJBZ { get { return _HJBZ; } set { SetPropertyValue<bool>("HJBZ", ref _HJBZ, value); } }
        public EnumJEDW JEDW { get { return _JEDW; } set { SetPropertyValue<EnumJEDW>("JEDW", ref _JEDW, value); } }
        public ZPPUBQSGSMb ZPPUBQSGSMb { get { return _ZPPUBQSGSMb; } set { SetPropertyValue<ZPPUBQSGSMb>("ZPPUBQSGSMb", ref _ZPPUBQSGSMb, value); } }
        public ushort BeginNian { get { return _BeginNian; } set { SetPropertyValue<ushort>("BeginNian", ref _BeginNian, value); } }
        public ushort BeginMonth { get { return _BeginMonth; } set { SetPropertyValue<ushort>("BeginMonth", ref _BeginMonth, value); } }
        public ushort EndNian { get { return _EndNian; } set { SetPropertyValue<ushort>("EndNian", ref _EndNian, value); } }
        public ushort EndMonth { get { return _EndMonth; } set { SetPropertyValue<ushort>("EndMonth", ref _EndMonth, value); } }
        public EnumXAFFunNianType AudKMQSNIAN { get { return _AudKMQSNIAN; } set { SetPropertyValue<EnumXAFFunNianType>("AudKMQSNIAN", ref _AudKMQSNIAN, value); } }
        public EnumMakeFS MakeFS { get { return _MakeFS; } set { SetPropertyValue<EnumMakeFS>("MakeFS", ref _MakeFS, value); } }
        public EnumXAFYesNo DisTitle { get { return _DisTitle; } set { SetPropertyValue<EnumXAFYesNo>("DisTitle", ref _DisTitle, value); } }
        public EnumAudGLFTJ AudGLFTJ { get { return _AudGLFTJ; } set { SetPropertyValue<EnumAudGLFTJ>("AudGLFTJ", ref _AudGLFTJ, value); } }
        public EnumAUDZLFXFXKZTJ AUDZLFXFXKZTJ { get { return _AUDZLFXFXKZTJ; } set { SetPropertyValue<EnumAUDZLFXFXKZTJ>("AUDZLFXFXKZTJ", ref _AUDZLFXFXKZTJ, value); } }
        public EnumAUDSortType AUDSortType { get { return _AUDSortType; } set { SetPropertyValue<EnumAUDSortType>("AUDSortType", ref _AUDSortType, value); } }
        public EnumAudZLFXTJKJ AudZLFXTJKJ { get { return _AudZLFXTJKJ; } set { SetPropertyValue<EnumAudZLFXTJKJ>("AudZLFXTJKJ", ref _AudZLFXTJKJ, value); } }
        public EnumAudZLJTTJ AudZLJTTJ { get { return _AudZLJTTJ; } set { SetPropertyValue<EnumAudZLJTTJ>("AudZLJTTJ", ref _AudZLJTTJ, value); } }
        public string ZTBS { get { return _ZTBS; } set { SetPropertyValue<string>("ZTBS", ref _ZTBS, value); } }
        public EnumAudKMFW AudKMFW { get { return _AudKMFW; } set { SetPropertyValue<EnumAudKMFW>("AudKMFW", ref _AudKMFW, value); } }
        public EnumAudJDY AudJDY { get { return _AudJDY; } set { SetPropertyValue<EnumAudJDY>("AudJDY", ref _AudJDY, value); } }
        public bool BHWB { get { return _BHWB; } set { SetPropertyValue<bool>("BHWB", ref _BHWB, value); } }
        public string NOPZZY { get { return _NOPZZY; } set { SetPropertyValue<string>("NOPZZY", ref _NOPZZY, value); } }
        public string PZZY { get { return _PZZY; } set { SetPropertyValue<string>("PZZY", ref _PZZY, value); } }
        public string DFKMCode { get { return _DFKMCode; } set { SetPropertyValue<string>("DFKMCode", ref _DFKMCode, value); } }
        public string ZPAUDJTCWDWMaster { get { return _ZPAUDJTCWDWMaster; } set { SetPropertyValue<string>("ZPAUDJTCWDWMaster", ref _ZPAUDJTCWDWMaster, value); } }
        public string BBMC { get { return _BBMC; } set { SetPropertyValue<string>("BBMC", ref _BBMC, value); } }
        public EnumAUDTZFLCX AUDTZFLCX { get { return _AUDTZFLCX; } set { SetPropertyValue<EnumAUDTZFLCX>("AUDTZFLCX", ref _AUDTZFLCX, value); } }
        public EnumJTCZFS4 JTCZFS { get { return _JTCZFS; } set { SetPropertyValue<EnumJTCZFS4>("JTCZFS", ref _JTCZFS, value); } }
        public EnumAudSubJectLevelAll SubJectLevelAll { get { return _SubJectLevelAll; } set { SetPropertyValue<EnumAudSubJectLevelAll>("SubJectLevelAll", ref _SubJectLevelAll, value); } }
        public EnumAudPZCCJB AudPZCCJB { get { return _AudPZCCJB; } set { SetPropertyValue<EnumAudPZCCJB>("AudPZCCJB", ref _AudPZCCJB, value); } }
        public EnumAUDTZHZBBType AUDTZHZBBType { get { return _AUDTZHZBBType; } set { SetPropertyValue<EnumAUDTZHZBBType>("AUDTZHZBBType", ref _AUDTZHZBBType, value); } }
    }
}
