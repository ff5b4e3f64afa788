using System;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A to-do item of a review (复核待办).
    /// </summary>
    public class ZPPUBNewTodoSimplePro : ZPPLiteBase
    {
        private string _MainObjOid;
        public ZPPUBNewTodoSimplePro(Session session) : base(session) { }

        public string MainObjOid { get { return _MainObjOid; } set { SetPropertyValue<string>("MainObjOid", ref _MainObjOid, value); } }
    }
}
