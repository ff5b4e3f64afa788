/*
 * Describes one column of an analysis result: the member it shows, its caption and its sheet
 * column. Because the class is non-persistent, XPO makes no table for it and never saves its
 * objects. Each setter goes through SetPropertyValue, so bound views see the change.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// The caption of a column of an analysis result: its member, caption and sheet column.
    /// </summary>
    [NonPersistent]
    public class ZPPUBDTCaptionThree : ZPAudLiteBase
    {
        private string _FieldName;
        private string _Name;
        /// <summary>
        /// A plain int with no range check; nothing here says whether columns count from 0 or 1.
        /// </summary>
        private int _ExcelCol;
        public ZPPUBDTCaptionThree(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("字段")]
        public string FieldName { get { return _FieldName; } set { SetPropertyValue<string>("FieldName", ref _FieldName, value); } }
        [System.ComponentModel.DisplayName("标题")]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        [System.ComponentModel.DisplayName("列")]
        public int ExcelCol { get { return _ExcelCol; } set { SetPropertyValue<int>("ExcelCol", ref _ExcelCol, value); } }
    }
}
