/*
 * Persists an audit project under the table name ZPPUBDBCWCX and owns its team members, books and
 * program steps as aggregated collections. AfterConstruction stamps a new project with the current
 * year, its dates and the signed-in user. Choosing the audited unit copies that unit's authorising
 * company into CreateCompany. SetSvrDbFileName builds a data-file path for a project kept outside
 * the main database. UpdateMasterMember then derives the program-relative connection path and the
 * template group's name, so calling the two methods in that order keeps SrvOKDbFileName in line
 * with SrvDbFileName.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;
using DevExpress.ExpressApp;
using pellavel.Module.Public;

namespace pellavel.Module
{
    /// <summary>
    /// An audit project (审计项目). Its table keeps the name ZPPUBDBCWCX, so its view ids start with it.
    /// The project's account-book data is kept in the main database or in a data store of its own
    /// (DataZHMode, SrvDbFileName), switched to by AuditUtils.ZPPUBDBCWCX_Select.
    /// </summary>
    [System.ComponentModel.DisplayName("审计项目")]
    [DefaultProperty("Name")]
    [Persistent("ZPPUBDBCWCX")]
    public class AuditProject : ZPPLiteBase
    {
        private string _Name;
        private ushort _Year;
        private int _ElapsedDate;
        /// <summary>
        /// The storage mode decides whether SetSvrDbFileName builds a file. The value 主库 and any
        /// value of 11 or more get no file name; every other value gets one.
        /// </summary>
        private EnumDataZHMode _DataZHMode;
        private EnumXAFNoYes _DDWGJ;
        /// <summary>
        /// Holds the full data-file path. SrvOKDbFileName below is derived from it by
        /// UpdateMasterMember and should not be edited on its own.
        /// </summary>
        private string _SrvDbFileName;
        private string _SrvOKDbFileName;
        /// <summary>
        /// The template group is kept as a bare Guid key, not an object reference, so XPO does not
        /// load the group with the project. UpdateMasterMember looks the group up to copy its name,
        /// and Guid.Empty means no group is set.
        /// </summary>
        private Guid _ZPPUBMBGroup;
        private string _ZPPUBMBGroupName;
        private ZPPUBXMZYxmflMaster _ZPPUBXMZYxmflMaster;
        private ZPPUBCustomer _EntityCompany;
        private ZPPUBCompany _CreateCompany;
        private ZPPUBMyUser _CreateUser;
        private ZPPUBMyUser _ProjectLeader;
        private ProjectStage _XMZYXMJD;
        private DateTime _ReportDate;
        private DateTime _CreateDate;
        private DateTime _ModifiedDate;
        private EnumXMNBLY _XMNBLY;
        private EnumXMDGGL _XMDGGL;
        private ProjectReportPermission _XMDGCXQX;
        private string _QJFS;
        private EnumJTCZFS _JTCZFS;
        private string _SJKJQJ;
        private string _TaxHY;
        public AuditProject(Session session) : base(session) { }

        /// <summary>
        /// Size(300) sets the column length for the name; the name is also part of the data-file
        /// name built in SetSvrDbFileName.
        /// </summary>
        [System.ComponentModel.DisplayName("项目名称")]
        [Size(300)]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        [System.ComponentModel.DisplayName("年度")]
        public ushort Year { get { return _Year; } set { SetPropertyValue<ushort>("Year", ref _Year, value); } }
        [System.ComponentModel.DisplayName("耗用天数")]
        public int ElapsedDate { get { return _ElapsedDate; } set { SetPropertyValue<int>("ElapsedDate", ref _ElapsedDate, value); } }
        [System.ComponentModel.DisplayName("数据存放方式")]
        public EnumDataZHMode DataZHMode { get { return _DataZHMode; } set { SetPropertyValue<EnumDataZHMode>("DataZHMode", ref _DataZHMode, value); } }
        [System.ComponentModel.DisplayName("与被审单位共用数据")]
        public EnumXAFNoYes DDWGJ { get { return _DDWGJ; } set { SetPropertyValue<EnumXAFNoYes>("DDWGJ", ref _DDWGJ, value); } }
        [System.ComponentModel.DisplayName("数据文件")]
        [Size(500)]
        public string SrvDbFileName { get { return _SrvDbFileName; } set { SetPropertyValue<string>("SrvDbFileName", ref _SrvDbFileName, value); } }
        [System.ComponentModel.DisplayName("数据文件(连接)")]
        [Size(500)]
        public string SrvOKDbFileName { get { return _SrvOKDbFileName; } set { SetPropertyValue<string>("SrvOKDbFileName", ref _SrvOKDbFileName, value); } }
        [System.ComponentModel.DisplayName("工作模版组合")]
        public Guid ZPPUBMBGroup { get { return _ZPPUBMBGroup; } set { SetPropertyValue<Guid>("ZPPUBMBGroup", ref _ZPPUBMBGroup, value); } }
        [System.ComponentModel.DisplayName("工作模版组合名称")]
        public string ZPPUBMBGroupName { get { return _ZPPUBMBGroupName; } set { SetPropertyValue<string>("ZPPUBMBGroupName", ref _ZPPUBMBGroupName, value); } }
        [System.ComponentModel.DisplayName("项目分类")]
        public ZPPUBXMZYxmflMaster ZPPUBXMZYxmflMaster { get { return _ZPPUBXMZYxmflMaster; } set { SetPropertyValue<ZPPUBXMZYxmflMaster>("ZPPUBXMZYxmflMaster", ref _ZPPUBXMZYxmflMaster, value); } }
        [System.ComponentModel.DisplayName("被审单位")]
        public ZPPUBCustomer EntityCompany
        {
            get { return _EntityCompany; }
            // SetPropertyValue returns true only when the value actually changes, and IsLoading is
            // true while XPO fills the object from the database. Together they make CreateCompany
            // follow only a real change of unit. Clearing the unit, or choosing one with no
            // MRSQCompany, leaves CreateCompany as it was.
            set
            {
                // The project is authorised by the unit's authorising company, as its book rows are.
                if (SetPropertyValue<ZPPUBCustomer>("EntityCompany", ref _EntityCompany, value) && !IsLoading && value != null && value.MRSQCompany != null)
                {
                    CreateCompany = value.MRSQCompany;
                }
            }
        }
        [System.ComponentModel.DisplayName("授权单位")]
        public ZPPUBCompany CreateCompany { get { return _CreateCompany; } set { SetPropertyValue<ZPPUBCompany>("CreateCompany", ref _CreateCompany, value); } }
        [System.ComponentModel.DisplayName("创建用户")]
        public ZPPUBMyUser CreateUser { get { return _CreateUser; } set { SetPropertyValue<ZPPUBMyUser>("CreateUser", ref _CreateUser, value); } }
        [System.ComponentModel.DisplayName("项目负责人")]
        public ZPPUBMyUser ProjectLeader { get { return _ProjectLeader; } set { SetPropertyValue<ZPPUBMyUser>("ProjectLeader", ref _ProjectLeader, value); } }
        [System.ComponentModel.DisplayName("项目阶段")]
        public ProjectStage XMZYXMJD { get { return _XMZYXMJD; } set { SetPropertyValue<ProjectStage>("XMZYXMJD", ref _XMZYXMJD, value); } }
        [System.ComponentModel.DisplayName("报告日期")]
        public DateTime ReportDate { get { return _ReportDate; } set { SetPropertyValue<DateTime>("ReportDate", ref _ReportDate, value); } }
        [System.ComponentModel.DisplayName("创建日期")]
        public DateTime CreateDate { get { return _CreateDate; } set { SetPropertyValue<DateTime>("CreateDate", ref _CreateDate, value); } }
        [System.ComponentModel.DisplayName("修改日期")]
        public DateTime ModifiedDate { get { return _ModifiedDate; } set { SetPropertyValue<DateTime>("ModifiedDate", ref _ModifiedDate, value); } }
        [System.ComponentModel.DisplayName("项目来源")]
        public EnumXMNBLY XMNBLY { get { return _XMNBLY; } set { SetPropertyValue<EnumXMNBLY>("XMNBLY", ref _XMNBLY, value); } }
        [System.ComponentModel.DisplayName("底稿管理方式")]
        public EnumXMDGGL XMDGGL { get { return _XMDGGL; } set { SetPropertyValue<EnumXMDGGL>("XMDGGL", ref _XMDGGL, value); } }
        [System.ComponentModel.DisplayName("底稿查看权限")]
        public ProjectReportPermission XMDGCXQX { get { return _XMDGCXQX; } set { SetPropertyValue<ProjectReportPermission>("XMDGCXQX", ref _XMDGCXQX, value); } }
        [System.ComponentModel.DisplayName("期间方式")]
        public string QJFS { get { return _QJFS; } set { SetPropertyValue<string>("QJFS", ref _QJFS, value); } }
        [System.ComponentModel.DisplayName("集团操作方式")]
        public EnumJTCZFS JTCZFS { get { return _JTCZFS; } set { SetPropertyValue<EnumJTCZFS>("JTCZFS", ref _JTCZFS, value); } }
        [System.ComponentModel.DisplayName("审计会计期间")]
        public string SJKJQJ { get { return _SJKJQJ; } set { SetPropertyValue<string>("SJKJQJ", ref _SJKJQJ, value); } }
        [System.ComponentModel.DisplayName("行业")]
        public string TaxHY { get { return _TaxHY; } set { SetPropertyValue<string>("TaxHY", ref _TaxHY, value); } }
        /// <summary>
        /// The three collections are Aggregated, so in XPO they are owned by the project and
        /// deleted with it. Each association name must match the reference on the child class.
        /// </summary>
        [System.ComponentModel.DisplayName("项目成员")]
        [Aggregated]
        [Association("ZPPUBDBCWCX-XMQXTeams")]
        public XPCollection<AuditTeam> XMQXTeams { get { return GetCollection<AuditTeam>("XMQXTeams"); } }
        [System.ComponentModel.DisplayName("项目账套")]
        [Aggregated]
        [Association("ZPPUBDBCWCX-ZPPUBCWCXBooks")]
        public XPCollection<ProjectBook> ZPPUBCWCXBooks { get { return GetCollection<ProjectBook>("ZPPUBCWCXBooks"); } }
        [System.ComponentModel.DisplayName("审计方案")]
        [Aggregated]
        [Association("ZPPUBDBCWCX-ZPPUBCWCXSJFAZXs")]
        public XPCollection<AuditProgramStep> ZPPUBCWCXSJFAZXs { get { return GetCollection<AuditProgramStep>("ZPPUBCWCXSJFAZXs"); } }

        /// <summary>A new project is of this year, made now by the current user.</summary>
        public override void AfterConstruction()
        {
            // AfterConstruction runs only for objects created new, not for those loaded from the
            // database, so stored years and dates are never overwritten by these defaults.
            base.AfterConstruction();
            Year = (ushort)DateTime.Now.Year;
            CreateDate = DateTime.Now;
            ModifiedDate = DateTime.Now;
            // With no signed-in user the id is null and CreateUser stays empty. The user is
            // fetched through this object's own Session because XPO refuses references to objects
            // from another session.
            if (SecuritySystem.CurrentUserId != null)
            {
                CreateUser = Session.GetObjectByKey<ZPPUBMyUser>(SecuritySystem.CurrentUserId);
            }
        }

        /// <summary>
        /// Gives a project whose data is kept in a file of its own (DataZHMode below 11, not the main
        /// database) a file name when it has none: the project data folder under the program's folder,
        /// the year, then the project's name and key.
        /// </summary>
        public void SetSvrDbFileName()
        {
            // A non-empty SrvDbFileName is kept as it is, so renaming the project or changing its
            // year later does not move an existing file.
            if (DataZHMode == EnumDataZHMode.主库 || (int)DataZHMode >= 11 || !string.IsNullOrEmpty(SrvDbFileName))
            {
                return;
            }
            // The path is the program's base folder, then 财务项目数据存放目录, then the year, then the name
            // passed through ZPUtilsFile.delFileNovstr, joined by "~" to the number
            // ZPUtilsCore.GuidTOLong gives for Oid, with ".db" at the end.
            SrvDbFileName = System.IO.Path.Combine(ZpmainRemoteClient.BasePath, "财务项目数据存放目录", Year.ToString(), ZPUtilsFile.delFileNovstr(Name) + "~" + ZPUtilsCore.GuidTOLong(Oid) + ".db");
        }

        /// <summary>
        /// Brings the members taken from other records up to date: the connection file name (the data
        /// file relative to the program's folder when it lies under it) and the template group's name.
        /// </summary>
        public void UpdateMasterMember()
        {
            // A null path is treated as empty so that StartsWith cannot throw. For example, with
            // BasePath "D:\App\" the file "D:\App\data\x.db" becomes "data\x.db", while a file
            // outside that folder is kept whole. The match ignores letter case.
            string file = SrvDbFileName ?? "";
            if (file.StartsWith(ZpmainRemoteClient.BasePath, StringComparison.OrdinalIgnoreCase))
            {
                file = file.Substring(ZpmainRemoteClient.BasePath.Length);
            }
            SrvOKDbFileName = file;
            // If no group row has that key, ZPPUBMBGroupName keeps its earlier value rather than
            // being cleared.
            if (ZPPUBMBGroup != Guid.Empty)
            {
                ZPPUBMBGroup group = Session.GetObjectByKey<ZPPUBMBGroup>(ZPPUBMBGroup);
                if (group != null)
                {
                    ZPPUBMBGroupName = group.Name;
                }
            }
        }

        /// <summary>
        /// Returns Name as it is, so a project without a name shows as null or empty text.
        /// </summary>
        public override string ToString() { return Name; }
    }
}
