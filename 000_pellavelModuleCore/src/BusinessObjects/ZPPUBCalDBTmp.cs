using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A row of a statistic worked out in memory and shown, never saved.
    /// </summary>
    public class ZPPUBCalDBTmp : ZPPUBCalDBBase
    {
        public ZPPUBCalDBTmp(Session session) : base(session) { }
    }
}
