/*
 * Records one file made for a user: the user's Oid as text, a title, a creation time and the
 * stored file. UserOid is a string rather than a reference, so it is not checked against any user.
 * CreateDate stays DateTime.MinValue until it is set.
 */
using System;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A file made for a user (the merged PDF of records' attachments).
    /// </summary>
    public class ZPPUBFileMake : ZPPLiteBase
    {
        private string _UserOid;
        private string _Title;
        private DateTime _CreateDate;
        private ZPPUBFileData _File;
        public ZPPUBFileMake(Session session) : base(session) { }

        public string UserOid { get { return _UserOid; } set { SetPropertyValue<string>("UserOid", ref _UserOid, value); } }
        public string Title { get { return _Title; } set { SetPropertyValue<string>("Title", ref _Title, value); } }
        public DateTime CreateDate { get { return _CreateDate; } set { SetPropertyValue<DateTime>("CreateDate", ref _CreateDate, value); } }
        public ZPPUBFileData File { get { return _File; } set { SetPropertyValue<ZPPUBFileData>("File", ref _File, value); } }
    }
}
