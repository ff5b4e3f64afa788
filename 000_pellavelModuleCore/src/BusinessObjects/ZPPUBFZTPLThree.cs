/*
 * Describes one column of a notes template item's table: which Excel column it fills, whether it
 * holds text or an amount, and its caption. It is the many side of the association with
 * ZPPUBFZTPLitem, whose aggregated ZPPUBFZTPLThrees collection lists it. It is therefore shown and
 * deleted together with its item.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A column of a notes template item: its Excel column, its kind (text or amount) and its caption.
    /// </summary>
    [System.ComponentModel.DisplayName("附注模版列")]
    [DefaultProperty("Name")]
    public class ZPPUBFZTPLThree : ZPPLiteBase
    {
        private ZPPUBFZTPLitem _ZPPUBFZTPLitem;
        private int _ExcelCol;
        private EnumFZColType _FZColType;
        private string _Name;
        public ZPPUBFZTPLThree(Session session) : base(session) { }

        /// <summary>
        /// Setting this reference also adds the column to the new item's ZPPUBFZTPLThrees and
        /// removes it from the old item's. The association name must match the one on that
        /// collection.
        /// </summary>
        [System.ComponentModel.DisplayName("所属附注模版项目")]
        [Association("ZPPUBFZTPLitem-ZPPUBFZTPLThree")]
        public ZPPUBFZTPLitem ZPPUBFZTPLitem { get { return _ZPPUBFZTPLitem; } set { SetPropertyValue<ZPPUBFZTPLitem>("ZPPUBFZTPLitem", ref _ZPPUBFZTPLitem, value); } }
        /// <summary>
        /// No check ties this to the other columns, so two columns of one item may name the same
        /// Excel column.
        /// </summary>
        [System.ComponentModel.DisplayName("Excel列")]
        public int ExcelCol { get { return _ExcelCol; } set { SetPropertyValue<int>("ExcelCol", ref _ExcelCol, value); } }
        [System.ComponentModel.DisplayName("列类型")]
        public EnumFZColType FZColType { get { return _FZColType; } set { SetPropertyValue<EnumFZColType>("FZColType", ref _FZColType, value); } }
        [System.ComponentModel.DisplayName("列名")]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
    }
}
