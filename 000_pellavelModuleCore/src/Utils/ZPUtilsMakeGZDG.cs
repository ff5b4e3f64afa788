using System;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp;
using DevExpress.Xpo;
using pellavel.Module.audDB;

namespace pellavel.Module
{
    /// <summary>
    /// The working paper of a template item ("MakeGZDGOid", which the working-paper module sends to
    /// the module of the papers): found for the current project, book and year, or made from the item.
    /// </summary>
    public static class ZPUtilsMakeGZDG
    {
        /// <summary>
        /// Answers in paper the paper of the template item whose key is tplItemOid for the current
        /// project and book and the year, and in isNew whether it was made now or has no document yet
        /// (not generated): a new paper takes its code, name and document from the item and is
        /// committed. False when there is no such item.
        /// </summary>
        public static bool MakeGZDGOid(object tplItemOid, object year, ref object paper, ref object isNew)
        {
            IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            ZPPUBGZDGTPLItem item = os.FindObject<ZPPUBGZDGTPLItem>(CriteriaOperator.Parse("Oid=?", tplItemOid));
            if (item == null)
            {
                return false;
            }
            ushort paperYear = Convert.ToUInt16(year);
            ZPPUBAUDGZDG gzdg = os.FindObject<ZPPUBAUDGZDG>(CriteriaOperator.Parse("ZPPUBDBCWCX=? && ZPAUDAccountBookOid=? && Year=? && ZPPUBGZDGTPLItem=?",
                GVar.SVar.CurrentZPPUBDBCWCXOid, GVar.SVar.CurrentZPAUDAccountBookOid, paperYear, item.Oid));
            isNew = gzdg == null || gzdg.File == null;
            if (gzdg == null)
            {
                gzdg = os.CreateObject<ZPPUBAUDGZDG>();
                gzdg.ZPPUBDBCWCX = GVar.SVar.CurrentZPPUBDBCWCXOid;
                gzdg.ZPAUDAccountBookOid = GVar.SVar.CurrentZPAUDAccountBookOid;
                gzdg.Year = paperYear;
                gzdg.ZPPUBGZDGTPLItem = item;
                gzdg.UpdateMasterMember();
                os.CommitChanges();
            }
            paper = gzdg;
            return true;
        }

        /// <summary>
        /// A copy of the document of a template item (the file whose source is the item) for an object
        /// made from it, with the object's type and key as its source; null when the item has none.
        /// </summary>
        public static ZPPUBDocFileData CopyTemplateFile(ZPPUBGZDGTPLItem item, ZPLiteBase owner)
        {
            if (item == null)
            {
                return null;
            }
            Session session = owner.Session;
            ZPPUBDocFileData template = session.FindObject<ZPPUBDocFileData>(CriteriaOperator.Parse("SrcTypeName=? && SrcOid=?", typeof(ZPPUBGZDGTPLItem).FullName, item.Oid.ToString()));
            if (template == null)
            {
                return null;
            }
            ZPPUBDocFileData file = new ZPPUBDocFileData(session);
            file.DocType = template.DocType;
            file.FileName = template.FileName;
            file.Content = template.Content;
            file.SrcTypeName = owner.GetType().FullName;
            file.SrcOid = owner.Oid.ToString();
            return file;
        }
    }
}
