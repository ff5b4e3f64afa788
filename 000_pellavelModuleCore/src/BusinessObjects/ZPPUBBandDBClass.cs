/*
 * Abstract base for the rows of a banded table: a sequence number, an item name, a TJKJ text, a
 * delete flag, and forty decimal and forty string cells that derived classes inherit. The cells
 * have no backing fields; XPO holds their values by property name, and every change of a value
 * passes through OnChanged. There, a row whose concrete class implements
 * ISupportUpdateMasterMember calls UpdateMasterMember, except while XPO is loading it, so edits
 * reach the master and reads do not. Because the class is NonPersistent, it gets no table of its
 * own, and its columns go into the table of each persistent derived class.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;
using DevExpress.Persistent.Base;

namespace pellavel.Module
{
    /// <summary>
    /// A body row of a banded table (note bodies and the like): forty amount columns J1..J40 and
    /// forty text columns S1..S40. Every edit of a row that supports it updates its master.
    /// </summary>
    [NonPersistent]
    public abstract class ZPPUBBandDBClass : ZPPLiteBase
    {
        /// <summary>
        /// Only the four header properties have backing fields; the J and S cells keep their values
        /// in XPO's per-object value store instead.
        /// </summary>
        private uint _SeqId;
        private string _Name;
        private string _TJKJ;
        private bool _DeleteBZ;
        public ZPPUBBandDBClass(Session session) : base(session) { }

        /// <summary>
        /// Unsigned, so it starts at 0 and cannot be negative; nothing in this class keeps it
        /// unique or in sequence.
        /// </summary>
        [System.ComponentModel.DisplayName("序号")]
        public uint SeqId { get { return _SeqId; } set { SetPropertyValue<uint>("SeqId", ref _SeqId, value); } }
        /// <summary>
        /// Size(300) makes the column wider than the 100-character default that XPO gives strings.
        /// </summary>
        [System.ComponentModel.DisplayName("项目")]
        [Size(300)]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        /// <summary>
        /// Stored with XPO's default string size and shown as 统计口径.
        /// </summary>
        [System.ComponentModel.DisplayName("统计口径")]
        public string TJKJ { get { return _TJKJ; } set { SetPropertyValue<string>("TJKJ", ref _TJKJ, value); } }
        /// <summary>
        /// Only a stored flag; nothing in this class removes the row or filters on it when it is
        /// true.
        /// </summary>
        [System.ComponentModel.DisplayName("删除标志")]
        public bool DeleteBZ { get { return _DeleteBZ; } set { SetPropertyValue<bool>("DeleteBZ", ref _DeleteBZ, value); } }

        /// <summary>
        /// The string passed to GetPropertyValue and SetPropertyValue is the key of the stored
        /// value and must equal the property name. If a copied line inside J8 kept "J7", for
        /// example, J8 would read and write J7's value.
        /// </summary>
        public decimal J1 { get { return GetPropertyValue<decimal>("J1"); } set { SetPropertyValue("J1", value); } }
        public decimal J2 { get { return GetPropertyValue<decimal>("J2"); } set { SetPropertyValue("J2", value); } }
        public decimal J3 { get { return GetPropertyValue<decimal>("J3"); } set { SetPropertyValue("J3", value); } }
        public decimal J4 { get { return GetPropertyValue<decimal>("J4"); } set { SetPropertyValue("J4", value); } }
        public decimal J5 { get { return GetPropertyValue<decimal>("J5"); } set { SetPropertyValue("J5", value); } }
        public decimal J6 { get { return GetPropertyValue<decimal>("J6"); } set { SetPropertyValue("J6", value); } }
        public decimal J7 { get { return GetPropertyValue<decimal>("J7"); } set { SetPropertyValue("J7", value); } }
        public decimal J8 { get { return GetPropertyValue<decimal>("J8"); } set { SetPropertyValue("J8", value); } }
        public decimal J9 { get { return GetPropertyValue<decimal>("J9"); } set { SetPropertyValue("J9", value); } }
        public decimal J10 { get { return GetPropertyValue<decimal>("J10"); } set { SetPropertyValue("J10", value); } }
        public decimal J11 { get { return GetPropertyValue<decimal>("J11"); } set { SetPropertyValue("J11", value); } }
        public decimal J12 { get { return GetPropertyValue<decimal>("J12"); } set { SetPropertyValue("J12", value); } }
        /// <summary>
        /// On a new row the decimal cells start at 0, so an empty cell and a zero amount look the
        /// same.
        /// </summary>
        public decimal J13 { get { return GetPropertyValue<decimal>("J13"); } set { SetPropertyValue("J13", value); } }
        public decimal J14 { get { return GetPropertyValue<decimal>("J14"); } set { SetPropertyValue("J14", value); } }
        public decimal J15 { get { return GetPropertyValue<decimal>("J15"); } set { SetPropertyValue("J15", value); } }
        public decimal J16 { get { return GetPropertyValue<decimal>("J16"); } set { SetPropertyValue("J16", value); } }
        public decimal J17 { get { return GetPropertyValue<decimal>("J17"); } set { SetPropertyValue("J17", value); } }
        public decimal J18 { get { return GetPropertyValue<decimal>("J18"); } set { SetPropertyValue("J18", value); } }
        public decimal J19 { get { return GetPropertyValue<decimal>("J19"); } set { SetPropertyValue("J19", value); } }
        public decimal J20 { get { return GetPropertyValue<decimal>("J20"); } set { SetPropertyValue("J20", value); } }
        /// <summary>
        /// Setting a cell to the value it already holds raises no change, so no master update
        /// follows; setting J21 from 0 to 12.5 does raise one.
        /// </summary>
        public decimal J21 { get { return GetPropertyValue<decimal>("J21"); } set { SetPropertyValue("J21", value); } }
        public decimal J22 { get { return GetPropertyValue<decimal>("J22"); } set { SetPropertyValue("J22", value); } }
        public decimal J23 { get { return GetPropertyValue<decimal>("J23"); } set { SetPropertyValue("J23", value); } }
        public decimal J24 { get { return GetPropertyValue<decimal>("J24"); } set { SetPropertyValue("J24", value); } }
        public decimal J25 { get { return GetPropertyValue<decimal>("J25"); } set { SetPropertyValue("J25", value); } }
        public decimal J26 { get { return GetPropertyValue<decimal>("J26"); } set { SetPropertyValue("J26", value); } }
        public decimal J27 { get { return GetPropertyValue<decimal>("J27"); } set { SetPropertyValue("J27", value); } }
        public decimal J28 { get { return GetPropertyValue<decimal>("J28"); } set { SetPropertyValue("J28", value); } }
        public decimal J29 { get { return GetPropertyValue<decimal>("J29"); } set { SetPropertyValue("J29", value); } }
        public decimal J30 { get { return GetPropertyValue<decimal>("J30"); } set { SetPropertyValue("J30", value); } }
        public decimal J31 { get { return GetPropertyValue<decimal>("J31"); } set { SetPropertyValue("J31", value); } }
        public decimal J32 { get { return GetPropertyValue<decimal>("J32"); } set { SetPropertyValue("J32", value); } }
        /// <summary>
        /// Each of the forty amount cells maps to its own column, so a derived table carries all
        /// forty even when a band uses only a few.
        /// </summary>
        public decimal J33 { get { return GetPropertyValue<decimal>("J33"); } set { SetPropertyValue("J33", value); } }
        public decimal J34 { get { return GetPropertyValue<decimal>("J34"); } set { SetPropertyValue("J34", value); } }
        public decimal J35 { get { return GetPropertyValue<decimal>("J35"); } set { SetPropertyValue("J35", value); } }
        public decimal J36 { get { return GetPropertyValue<decimal>("J36"); } set { SetPropertyValue("J36", value); } }
        public decimal J37 { get { return GetPropertyValue<decimal>("J37"); } set { SetPropertyValue("J37", value); } }
        public decimal J38 { get { return GetPropertyValue<decimal>("J38"); } set { SetPropertyValue("J38", value); } }
        public decimal J39 { get { return GetPropertyValue<decimal>("J39"); } set { SetPropertyValue("J39", value); } }
        /// <summary>
        /// J40 is the last amount cell; nothing in this class totals or checks the cells.
        /// </summary>
        public decimal J40 { get { return GetPropertyValue<decimal>("J40"); } set { SetPropertyValue("J40", value); } }
        /// <summary>
        /// Each text cell is limited to 255 characters and starts as null, not empty, on a new row.
        /// </summary>
        [Size(255)] public string S1 { get { return GetPropertyValue<string>("S1"); } set { SetPropertyValue("S1", value); } }
        [Size(255)] public string S2 { get { return GetPropertyValue<string>("S2"); } set { SetPropertyValue("S2", value); } }
        [Size(255)] public string S3 { get { return GetPropertyValue<string>("S3"); } set { SetPropertyValue("S3", value); } }
        [Size(255)] public string S4 { get { return GetPropertyValue<string>("S4"); } set { SetPropertyValue("S4", value); } }
        [Size(255)] public string S5 { get { return GetPropertyValue<string>("S5"); } set { SetPropertyValue("S5", value); } }
        [Size(255)] public string S6 { get { return GetPropertyValue<string>("S6"); } set { SetPropertyValue("S6", value); } }
        [Size(255)] public string S7 { get { return GetPropertyValue<string>("S7"); } set { SetPropertyValue("S7", value); } }
        [Size(255)] public string S8 { get { return GetPropertyValue<string>("S8"); } set { SetPropertyValue("S8", value); } }
        [Size(255)] public string S9 { get { return GetPropertyValue<string>("S9"); } set { SetPropertyValue("S9", value); } }
        [Size(255)] public string S10 { get { return GetPropertyValue<string>("S10"); } set { SetPropertyValue("S10", value); } }
        [Size(255)] public string S11 { get { return GetPropertyValue<string>("S11"); } set { SetPropertyValue("S11", value); } }
        [Size(255)] public string S12 { get { return GetPropertyValue<string>("S12"); } set { SetPropertyValue("S12", value); } }
        /// <summary>
        /// A null cell and an empty string are different stored values, so code that reads the S
        /// cells must allow for null.
        /// </summary>
        [Size(255)] public string S13 { get { return GetPropertyValue<string>("S13"); } set { SetPropertyValue("S13", value); } }
        [Size(255)] public string S14 { get { return GetPropertyValue<string>("S14"); } set { SetPropertyValue("S14", value); } }
        [Size(255)] public string S15 { get { return GetPropertyValue<string>("S15"); } set { SetPropertyValue("S15", value); } }
        [Size(255)] public string S16 { get { return GetPropertyValue<string>("S16"); } set { SetPropertyValue("S16", value); } }
        [Size(255)] public string S17 { get { return GetPropertyValue<string>("S17"); } set { SetPropertyValue("S17", value); } }
        [Size(255)] public string S18 { get { return GetPropertyValue<string>("S18"); } set { SetPropertyValue("S18", value); } }
        [Size(255)] public string S19 { get { return GetPropertyValue<string>("S19"); } set { SetPropertyValue("S19", value); } }
        [Size(255)] public string S20 { get { return GetPropertyValue<string>("S20"); } set { SetPropertyValue("S20", value); } }
        [Size(255)] public string S21 { get { return GetPropertyValue<string>("S21"); } set { SetPropertyValue("S21", value); } }
        [Size(255)] public string S22 { get { return GetPropertyValue<string>("S22"); } set { SetPropertyValue("S22", value); } }
        [Size(255)] public string S23 { get { return GetPropertyValue<string>("S23"); } set { SetPropertyValue("S23", value); } }
        [Size(255)] public string S24 { get { return GetPropertyValue<string>("S24"); } set { SetPropertyValue("S24", value); } }
        /// <summary>
        /// Changes to text cells pass through OnChanged in the same way as amount cells, so editing
        /// any S column also triggers the master update.
        /// </summary>
        [Size(255)] public string S25 { get { return GetPropertyValue<string>("S25"); } set { SetPropertyValue("S25", value); } }
        [Size(255)] public string S26 { get { return GetPropertyValue<string>("S26"); } set { SetPropertyValue("S26", value); } }
        [Size(255)] public string S27 { get { return GetPropertyValue<string>("S27"); } set { SetPropertyValue("S27", value); } }
        [Size(255)] public string S28 { get { return GetPropertyValue<string>("S28"); } set { SetPropertyValue("S28", value); } }
        [Size(255)] public string S29 { get { return GetPropertyValue<string>("S29"); } set { SetPropertyValue("S29", value); } }
        [Size(255)] public string S30 { get { return GetPropertyValue<string>("S30"); } set { SetPropertyValue("S30", value); } }
        [Size(255)] public string S31 { get { return GetPropertyValue<string>("S31"); } set { SetPropertyValue("S31", value); } }
        [Size(255)] public string S32 { get { return GetPropertyValue<string>("S32"); } set { SetPropertyValue("S32", value); } }
        [Size(255)] public string S33 { get { return GetPropertyValue<string>("S33"); } set { SetPropertyValue("S33", value); } }
        [Size(255)] public string S34 { get { return GetPropertyValue<string>("S34"); } set { SetPropertyValue("S34", value); } }
        [Size(255)] public string S35 { get { return GetPropertyValue<string>("S35"); } set { SetPropertyValue("S35", value); } }
        [Size(255)] public string S36 { get { return GetPropertyValue<string>("S36"); } set { SetPropertyValue("S36", value); } }
        [Size(255)] public string S37 { get { return GetPropertyValue<string>("S37"); } set { SetPropertyValue("S37", value); } }
        [Size(255)] public string S38 { get { return GetPropertyValue<string>("S38"); } set { SetPropertyValue("S38", value); } }
        [Size(255)] public string S39 { get { return GetPropertyValue<string>("S39"); } set { SetPropertyValue("S39", value); } }
        /// <summary>
        /// S40 is the last text cell; together with the four header fields, this class declares
        /// eighty-four data members.
        /// </summary>
        [Size(255)] public string S40 { get { return GetPropertyValue<string>("S40"); } set { SetPropertyValue("S40", value); } }

        /// <summary>
        /// XPO calls this after each property change made through SetPropertyValue, and also while
        /// it loads an object from the database, which is why the IsLoading check below matters.
        /// </summary>
        protected override void OnChanged(string propertyName, object oldValue, object newValue)
        {
            // The base call comes first so that the change is recorded and announced before the
            // master is updated from it.
            base.OnChanged(propertyName, oldValue, newValue);
            // The cast is checked at run time against the concrete row type; a derived class that
            // does not implement the interface simply gets no master update.
            ISupportUpdateMasterMember row = this as ISupportUpdateMasterMember;
            // Without this check, every stored value set while a row is loading would call
            // UpdateMasterMember.
            if (row != null && !IsLoading)
            {
                // Runs once for each real change, so editing three cells of a row calls it three
                // times.
                row.UpdateMasterMember();
            }
        }
    }
}
