using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// An audited unit (被审单位). Units form a tree through Parent; a unit whose projects share its
    /// data (AuditProject.DDWGJ) keeps that data in the main database or a file of its own.
    /// </summary>
    [System.ComponentModel.DisplayName("被审单位")]
    [DefaultProperty("Name")]
    public class ZPPUBCustomer : ZPPLiteBase
    {
        private string _Name;
        private ZPPUBCustomer _Parent;
        private EnumDataZHMode _DataZHMode;
        private string _SrvDbFileName;
        private string _SrvOKDbFileName;
        private ZPPUBCompany _MRSQCompany;
        public ZPPUBCustomer(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("单位名称")]
        [Size(300)]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        [System.ComponentModel.DisplayName("上级单位")]
        public ZPPUBCustomer Parent { get { return _Parent; } set { SetPropertyValue<ZPPUBCustomer>("Parent", ref _Parent, value); } }
        [System.ComponentModel.DisplayName("数据存放方式")]
        public EnumDataZHMode DataZHMode { get { return _DataZHMode; } set { SetPropertyValue<EnumDataZHMode>("DataZHMode", ref _DataZHMode, value); } }
        [System.ComponentModel.DisplayName("数据文件")]
        [Size(500)]
        public string SrvDbFileName { get { return _SrvDbFileName; } set { SetPropertyValue<string>("SrvDbFileName", ref _SrvDbFileName, value); } }
        [System.ComponentModel.DisplayName("数据文件(连接)")]
        [Size(500)]
        public string SrvOKDbFileName { get { return _SrvOKDbFileName; } set { SetPropertyValue<string>("SrvOKDbFileName", ref _SrvOKDbFileName, value); } }
        [System.ComponentModel.DisplayName("默认授权单位")]
        public ZPPUBCompany MRSQCompany { get { return _MRSQCompany; } set { SetPropertyValue<ZPPUBCompany>("MRSQCompany", ref _MRSQCompany, value); } }

        /// <summary>Gives a unit whose data is kept in a file of its own a file name when it has none.</summary>
        public void SetSvrDbFileName()
        {
            if (DataZHMode == EnumDataZHMode.主库 || (int)DataZHMode >= 11 || !string.IsNullOrEmpty(SrvDbFileName))
            {
                return;
            }
            SrvDbFileName = System.IO.Path.Combine(ZpmainRemoteClient.BasePath, "被审单位数据存放目录", ZPUtilsFile.delFileNovstr(Name) + "~" + ZPUtilsCore.GuidTOLong(Oid) + ".db");
        }

        /// <summary>Brings the connection file name up to date with the data file.</summary>
        public void UpdateMasterMember()
        {
            string file = SrvDbFileName ?? "";
            if (file.StartsWith(ZpmainRemoteClient.BasePath, StringComparison.OrdinalIgnoreCase))
            {
                file = file.Substring(ZpmainRemoteClient.BasePath.Length);
            }
            SrvOKDbFileName = file;
        }

        public override string ToString() { return Name; }
    }
}
