using System;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// The auxiliary-accounting list of one subject up to a period (辅助核算清单): the parameters
    /// a working-paper formula fills in, and the rows DoSearch finds. This program does not work
    /// these rows out (it does not read ZPAUDCheckBalance), so a search finds no rows.
    /// </summary>
    [NonPersistent]
    public class ZPAUD_KMFZHSQD_SearchClass : ZPLiteBase
    {
        private int _ZPPUBSYSFlag;
        private bool _HTYX;
        private ushort _End_Year;
        private ushort _End_Month;
        private string _KMCode;
        private XPCollection<ZPAUD_KMFZHSQD> _SearchClassResult;
        public ZPAUD_KMFZHSQD_SearchClass(Session session) : base(session) { }

        public int ZPPUBSYSFlag { get { return _ZPPUBSYSFlag; } set { SetPropertyValue<int>("ZPPUBSYSFlag", ref _ZPPUBSYSFlag, value); } }
        /// <summary>Only rows with a balance.</summary>
        public bool HTYX { get { return _HTYX; } set { SetPropertyValue<bool>("HTYX", ref _HTYX, value); } }
        public ushort End_Year { get { return _End_Year; } set { SetPropertyValue<ushort>("End_Year", ref _End_Year, value); } }
        public ushort End_Month { get { return _End_Month; } set { SetPropertyValue<ushort>("End_Month", ref _End_Month, value); } }
        public string KMCode { get { return _KMCode; } set { SetPropertyValue<string>("KMCode", ref _KMCode, value); } }

        /// <summary>The rows of the last search.</summary>
        public XPCollection<ZPAUD_KMFZHSQD> SearchClassResult
        {
            get
            {
                if (_SearchClassResult == null)
                {
                    DoSearch();
                }
                return _SearchClassResult;
            }
        }

        public void DoSearch()
        {
            _SearchClassResult = new XPCollection<ZPAUD_KMFZHSQD>(Session, new ZPAUD_KMFZHSQD[0]);
        }
    }
}
