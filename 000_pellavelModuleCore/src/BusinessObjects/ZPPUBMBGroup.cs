/*
 * Bundles under one name the templates a book works with. The subject mapping, report, cash-flow
 * and working-paper sets are held as references, which XPO resolves to objects. The aging-interval
 * and smart-audit templates and two working-paper items are held as bare Guids. Those Guids are
 * only values: nothing checks them, a deleted template leaves its Guid behind, and Guid.Empty
 * means none was chosen.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A work template group (工作模版组合): the templates an account book works with.
    /// </summary>
    [System.ComponentModel.DisplayName("工作模版组合")]
    [DefaultProperty("Name")]
    public class ZPPUBMBGroup : ZPPLiteBase
    {
        private string _Name;
        private ZPPUBSubjectTPLMaster _ZPPUBSubjectTPLMaster;
        private Guid _ZPPUBZLFXQJTPLMaster;
        private Guid _ZPPUBZNCZTPLMaster;
        private ZPPUBReportTPLMaster _ZPPUBReportTPLMaster;
        private ZPPUBXJLLMaster _ZPPUBXJLLMaster;
        private Guid _ZPPUBGZDGTPLItemBB;
        private string _ZPPUBGZDGTPLItemBBName;
        private Guid _ZPPUBGZDGTPLItemFZ;
        private ZPPUBGZDGTPLMaster _ZPPUBGZDGTPLMaster;
        public ZPPUBMBGroup(Session session) : base(session) { }

        /// <summary>
        /// There is no DisplayName, but DefaultProperty makes this the caption shown for the group.
        /// </summary>
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        [System.ComponentModel.DisplayName("对应科目对照模版")]
        public ZPPUBSubjectTPLMaster ZPPUBSubjectTPLMaster { get { return _ZPPUBSubjectTPLMaster; } set { SetPropertyValue<ZPPUBSubjectTPLMaster>("ZPPUBSubjectTPLMaster", ref _ZPPUBSubjectTPLMaster, value); } }
        [System.ComponentModel.DisplayName("账龄分析区间模版")]
        public Guid ZPPUBZLFXQJTPLMaster { get { return _ZPPUBZLFXQJTPLMaster; } set { SetPropertyValue<Guid>("ZPPUBZLFXQJTPLMaster", ref _ZPPUBZLFXQJTPLMaster, value); } }
        [System.ComponentModel.DisplayName("智能查账模版")]
        public Guid ZPPUBZNCZTPLMaster { get { return _ZPPUBZNCZTPLMaster; } set { SetPropertyValue<Guid>("ZPPUBZNCZTPLMaster", ref _ZPPUBZNCZTPLMaster, value); } }
        [System.ComponentModel.DisplayName("会计报表模版")]
        public ZPPUBReportTPLMaster ZPPUBReportTPLMaster { get { return _ZPPUBReportTPLMaster; } set { SetPropertyValue<ZPPUBReportTPLMaster>("ZPPUBReportTPLMaster", ref _ZPPUBReportTPLMaster, value); } }
        [System.ComponentModel.DisplayName("现金流量模版")]
        public ZPPUBXJLLMaster ZPPUBXJLLMaster { get { return _ZPPUBXJLLMaster; } set { SetPropertyValue<ZPPUBXJLLMaster>("ZPPUBXJLLMaster", ref _ZPPUBXJLLMaster, value); } }
        [System.ComponentModel.DisplayName("对应报表模版")]
        public Guid ZPPUBGZDGTPLItemBB { get { return _ZPPUBGZDGTPLItemBB; } set { SetPropertyValue<Guid>("ZPPUBGZDGTPLItemBB", ref _ZPPUBGZDGTPLItemBB, value); } }
        /// <summary>
        /// Kept as a separate value beside ZPPUBGZDGTPLItemBB. Setting the Guid does not update
        /// this name, so code that changes one has to change the other.
        /// </summary>
        [System.ComponentModel.DisplayName("对应报表模版名称")]
        public string ZPPUBGZDGTPLItemBBName { get { return _ZPPUBGZDGTPLItemBBName; } set { SetPropertyValue<string>("ZPPUBGZDGTPLItemBBName", ref _ZPPUBGZDGTPLItemBBName, value); } }

        public Guid ZPPUBGZDGTPLItemFZ { get { return _ZPPUBGZDGTPLItemFZ; } set { SetPropertyValue<Guid>("ZPPUBGZDGTPLItemFZ", ref _ZPPUBGZDGTPLItemFZ, value); } }
        /// <summary>
        /// Nothing here checks that the items chosen by Guid above belong to this template set.
        /// </summary>
        public ZPPUBGZDGTPLMaster ZPPUBGZDGTPLMaster { get { return _ZPPUBGZDGTPLMaster; } set { SetPropertyValue<ZPPUBGZDGTPLMaster>("ZPPUBGZDGTPLMaster", ref _ZPPUBGZDGTPLMaster, value); } }
    }
}
