/*
 * Defines a persistent XPO row of a subject mapping template. It holds a name, a code, a level, a
 * full name stored in a 600-character column, a detail-mapping flag and sixteen numbered string
 * members, Kmmc1 to Kmmc16. Every setter goes through SetPropertyValue, so XPO records each change
 * and raises change notification. The row points to its template through a plain reference with no
 * association, so the template class has no collection of items. ToString shows FullName rather
 * than Name.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// An item of a subject mapping template.
    /// </summary>
    [System.ComponentModel.DisplayName("科目对照模版项目")]
    [DefaultProperty("Name")]
    public class ZPPUBSubjectTPLItem : ZPPLiteBase
    {
        private string _Name;
        /// <summary>
        /// This is a plain reference with no Association attribute. XPO stores only the template's
        /// key, and nothing keeps a reverse collection in step.
        /// </summary>
        private ZPPUBSubjectTPLMaster _ZPPUBSubjectTPLMaster;
        private string _Code;
        private string _FullName;
        /// <summary>
        /// Level is a plain int with no range check. Nothing in this class ties it to the number of
        /// names in FullName, so whoever sets the two must keep them consistent.
        /// </summary>
        private int _Level;
        private bool _KMMXDZ;
        /// <summary>
        /// Kmmc1 to Kmmc16 are sixteen stored strings of default XPO size with no display name.
        /// This class neither fills them nor checks them against Level.
        /// </summary>
        private string _Kmmc1;
        private string _Kmmc2;
        private string _Kmmc3;
        private string _Kmmc4;
        private string _Kmmc5;
        private string _Kmmc6;
        private string _Kmmc7;
        private string _Kmmc8;
        private string _Kmmc9;
        private string _Kmmc10;
        private string _Kmmc11;
        private string _Kmmc12;
        private string _Kmmc13;
        private string _Kmmc14;
        private string _Kmmc15;
        private string _Kmmc16;
        public ZPPUBSubjectTPLItem(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("名称")]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        /// <summary>
        /// Setting this changes only the stored reference. Because no association is declared, no
        /// collection on the template gains or loses this item.
        /// </summary>
        [System.ComponentModel.DisplayName("科目对照模版")]
        public ZPPUBSubjectTPLMaster ZPPUBSubjectTPLMaster { get { return _ZPPUBSubjectTPLMaster; } set { SetPropertyValue<ZPPUBSubjectTPLMaster>("ZPPUBSubjectTPLMaster", ref _ZPPUBSubjectTPLMaster, value); } }
        [System.ComponentModel.DisplayName("代码")]
        public string Code { get { return _Code; } set { SetPropertyValue<string>("Code", ref _Code, value); } }
        /// <summary>The names from the first level down, separated by '\\'.</summary>
        [System.ComponentModel.DisplayName("全称"), Size(600)]
        public string FullName { get { return _FullName; } set { SetPropertyValue<string>("FullName", ref _FullName, value); } }
        [System.ComponentModel.DisplayName("级次")]
        public int Level { get { return _Level; } set { SetPropertyValue<int>("Level", ref _Level, value); } }
        /// <summary>Whether the subjects below a mapped first-level subject are mapped one by one.</summary>
        [System.ComponentModel.DisplayName("明细对照")]
        public bool KMMXDZ { get { return _KMMXDZ; } set { SetPropertyValue<bool>("KMMXDZ", ref _KMMXDZ, value); } }
        /// <summary>
        /// Each KmmcN setter passes its own member name and its own field to SetPropertyValue. A
        /// new or renamed slot must keep these three in agreement, or the change is reported under
        /// the wrong member.
        /// </summary>
        public string Kmmc1 { get { return _Kmmc1; } set { SetPropertyValue<string>("Kmmc1", ref _Kmmc1, value); } }
        public string Kmmc2 { get { return _Kmmc2; } set { SetPropertyValue<string>("Kmmc2", ref _Kmmc2, value); } }
        public string Kmmc3 { get { return _Kmmc3; } set { SetPropertyValue<string>("Kmmc3", ref _Kmmc3, value); } }
        public string Kmmc4 { get { return _Kmmc4; } set { SetPropertyValue<string>("Kmmc4", ref _Kmmc4, value); } }
        public string Kmmc5 { get { return _Kmmc5; } set { SetPropertyValue<string>("Kmmc5", ref _Kmmc5, value); } }
        public string Kmmc6 { get { return _Kmmc6; } set { SetPropertyValue<string>("Kmmc6", ref _Kmmc6, value); } }
        public string Kmmc7 { get { return _Kmmc7; } set { SetPropertyValue<string>("Kmmc7", ref _Kmmc7, value); } }
        public string Kmmc8 { get { return _Kmmc8; } set { SetPropertyValue<string>("Kmmc8", ref _Kmmc8, value); } }
        public string Kmmc9 { get { return _Kmmc9; } set { SetPropertyValue<string>("Kmmc9", ref _Kmmc9, value); } }
        public string Kmmc10 { get { return _Kmmc10; } set { SetPropertyValue<string>("Kmmc10", ref _Kmmc10, value); } }
        public string Kmmc11 { get { return _Kmmc11; } set { SetPropertyValue<string>("Kmmc11", ref _Kmmc11, value); } }
        public string Kmmc12 { get { return _Kmmc12; } set { SetPropertyValue<string>("Kmmc12", ref _Kmmc12, value); } }
        public string Kmmc13 { get { return _Kmmc13; } set { SetPropertyValue<string>("Kmmc13", ref _Kmmc13, value); } }
        public string Kmmc14 { get { return _Kmmc14; } set { SetPropertyValue<string>("Kmmc14", ref _Kmmc14, value); } }
        public string Kmmc15 { get { return _Kmmc15; } set { SetPropertyValue<string>("Kmmc15", ref _Kmmc15, value); } }
        public string Kmmc16 { get { return _Kmmc16; } set { SetPropertyValue<string>("Kmmc16", ref _Kmmc16, value); } }

        /// <summary>
        /// Returns FullName, so two items with the same Name under different parents can be told
        /// apart as long as their paths differ.
        /// </summary>
        public override string ToString() { return FullName; }
    }
}
