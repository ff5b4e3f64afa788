/*
 * Defines one node of a cash-flow template tree, stored in table ZPPUBXJLL. A node has a code and
 * name, a parent node of the same type, a flag for rolling up into that parent, a direction, and
 * an unbounded text listing the subjects that feed it. It points to its template through the
 * ZPPUBXJLLMaster reference, which has no Association attribute, so the template gets no
 * collection of its nodes from this class.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// An item of a cash-flow template (现金流量项目): its place in the tree, its direction and the
    /// subjects (by industry name) that go into it.
    /// </summary>
    [System.ComponentModel.DisplayName("现金流量项目")]
    [Persistent("ZPPUBXJLL")]
    [DefaultProperty("Name")]
    public class CashFlowCategory : ZPPLiteBase
    {
        private ZPPUBXJLLMaster _ZPPUBXJLLMaster;
        private string _Code;
        private string _Name;
        /// <summary>
        /// Parent is a plain self-reference, and a null Parent makes the item a root of the tree.
        /// </summary>
        private CashFlowCategory _Parent;
        private bool _DCBZ;
        private CashFlowDirection _XJLLDC;
        private string _DYKMMC;
        public CashFlowCategory(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("现金流量模版")]
        public ZPPUBXJLLMaster ZPPUBXJLLMaster { get { return _ZPPUBXJLLMaster; } set { SetPropertyValue<ZPPUBXJLLMaster>("ZPPUBXJLLMaster", ref _ZPPUBXJLLMaster, value); } }
        [System.ComponentModel.DisplayName("代码")]
        public string Code { get { return _Code; } set { SetPropertyValue<string>("Code", ref _Code, value); } }
        [System.ComponentModel.DisplayName("名称")]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        [System.ComponentModel.DisplayName("上级")]
        public CashFlowCategory Parent { get { return _Parent; } set { SetPropertyValue<CashFlowCategory>("Parent", ref _Parent, value); } }
        [System.ComponentModel.DisplayName("汇总到上级")]
        public bool DCBZ { get { return _DCBZ; } set { SetPropertyValue<bool>("DCBZ", ref _DCBZ, value); } }
        [System.ComponentModel.DisplayName("方向")]
        public CashFlowDirection XJLLDC { get { return _XJLLDC; } set { SetPropertyValue<CashFlowDirection>("XJLLDC", ref _XJLLDC, value); } }
        /// <summary>
        /// Size Unlimited maps DYKMMC to a memo column, so a long subject list is not cut at XPO's
        /// default string length of 100.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        [System.ComponentModel.DisplayName("对应科目")]
        public string DYKMMC { get { return _DYKMMC; } set { SetPropertyValue<string>("DYKMMC", ref _DYKMMC, value); } }

        /// <summary>
        /// Joins code and name with a space: code "101" and name "Sales" give "101 Sales". A null
        /// part becomes empty in string concatenation, so a missing code yields " Sales".
        /// </summary>
        public override string ToString() { return Code + " " + Name; }
    }
}
