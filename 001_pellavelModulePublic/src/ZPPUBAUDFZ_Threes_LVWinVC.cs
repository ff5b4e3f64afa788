/*
 * Shapes the list grid of ZPPUBAUDFZThree rows so that it shows only fixed columns and the columns
 * described by the current template item. Template entries go into a dictionary keyed by grid
 * field name, with their Name as caption. The grid is then hidden, relabelled, reordered and
 * summed from that dictionary. Both steps run when the view's controls are created and again
 * whenever the nested list's master object changes, so the columns follow the selected ZPPUBAUDFZ.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using DevExpress.Xpo;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Utils;
using DevExpress.Persistent.Base;
using DevExpress.Persistent.BaseImpl;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.Security.Strategy;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.XtraEditors;
using System.ServiceModel.Channels;

using pellavel.Module.Public;
using pellavel.Module.lcl;
using pellavel.Module.des;
using pellavel.Module.sal;
using pellavel.Module.fal;
using pellavel.Module.hrm;
using pellavel.Module.fin;
using pellavel.Module.mfg;
using pellavel.Module.ppm;
using pellavel.Module.ic;
using pellavel.Module.dev;
using pellavel.Module.hal;
using pellavel.Module.pur;

using zpBillFactory;
using zpBillFactory.BaseFun;




using DevExpress.Persistent.Validation;
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using DevExpress.ExpressApp.Model;
using Microsoft.Win32;


// 审定表格，三张表
namespace pellavel.Module.Public {
    public class ZPPUBAUDFZ_Threes_LVWinVC : ViewController {
        ListView view = null;
        /// <summary>
        /// Holds the parent object of a nested list. It stays null for a root list view, which
        /// makes ZPPUBFZTPLThree_Dict_Set fall back to GVar.SVar.XTTMPOid.
        /// </summary>
        Object masterObject = null;
        DevExpress.XtraGrid.GridControl gridControl;
        DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Maps grid field names such as S4 or J4 to column captions. Ordinal comparison makes the
        /// keys case-sensitive.
        /// </summary>
        Dictionary<string, string> ZPPUBFZTPLThreeDict = new Dictionary<string, string>(StringComparer.Ordinal);

        public ZPPUBAUDFZ_Threes_LVWinVC() {
            InitializeComponent();
            RegisterActions(components);
            TargetObjectType = typeof(ZPPUBAUDFZThree);
        }

        protected override void OnActivated() {
            base.OnActivated();
            view = (ListView)View;
            masterObject = null;
            // Only a nested list has a PropertyCollectionSource. Subscribing here lets the grid be
            // rebuilt when another master is selected.
            if (view.CollectionSource is PropertyCollectionSource) {
                PropertyCollectionSource CollectionSource = (PropertyCollectionSource)view.CollectionSource;

                CollectionSource.MasterObjectChanged += new EventHandler(collectionSource_MasterObjectChanged);

                masterObject = CollectionSource.MasterObject;
            }
        }

        void collectionSource_MasterObjectChanged(object sender, EventArgs e) {
            masterObject = ((PropertyCollectionSource)sender).MasterObject;

            ZPPUBFZTPLThree_Dict_Set();

            gridViewHideCaption(gridView);

        }
        protected override void OnViewControlsCreated() {
            base.OnViewControlsCreated();

            if (View == null || View.ObjectTypeInfo == null) {
                return;
            }

            try {

                // Editors that are not a GridControl are left untouched, and any exception while
                // reaching the grid is swallowed.
                if ((View as ListView).Editor.Control is DevExpress.XtraGrid.GridControl) {
                    gridControl = (View as ListView).Editor.Control as DevExpress.XtraGrid.GridControl;
                    // The focused view is kept so that later master changes can reuse it. Until
                    // then it is null, and gridViewHideCaption just returns.
                    gridView = (DevExpress.XtraGrid.Views.Grid.GridView)gridControl.FocusedView;

                    ZPPUBFZTPLThree_Dict_Set();

                    gridViewHideCaption(gridView);
                }
            } catch {
            }
        }

        protected void ZPPUBFZTPLThree_Dict_Set() {
            ZPPUBFZTPLThreeDict.Clear();
            ZPPUBFZTPLitem ZPPUBFZTPLitem = null;
            // Without a master, the item is loaded in a fresh object space from the Oid in
            // GVar.SVar.XTTMPOid. An empty Guid leaves the dictionary empty.
            if (masterObject == null) {
                if (GVar.SVar.XTTMPOid != Guid.Empty) {
                    ZPPUBFZTPLitem = Application.CreateObjectSpace().GetObjectByKey<ZPPUBFZTPLitem>(GVar.SVar.XTTMPOid);
                }
            } else if (masterObject.GetType() == typeof(ZPPUBAUDFZ)) {
                ZPPUBFZTPLitem = ((ZPPUBAUDFZ)masterObject).ZPPUBFZTPLitem;
            }
            if (ZPPUBFZTPLitem == null) {
                return;
            }

            SortingCollection SortingCol = new SortingCollection();
            SortingCol.Add(new SortProperty("ExcelCol", DevExpress.Xpo.DB.SortingDirection.Ascending));
            // Sorting by ExcelCol makes entries enter the dictionary in ascending column order,
            // which the later VisibleIndex loop walks.
            ZPPUBFZTPLitem.ZPPUBFZTPLThrees.Sorting = SortingCol;

            foreach (ZPPUBFZTPLThree Three in ZPPUBFZTPLitem.ZPPUBFZTPLThrees) {
                // Only Excel columns 2 to 40 map to grid fields, and the field number is one less
                // than the column. Example: ExcelCol 5 with type BQAMT gives key S4; with a type
                // outside DSEYEAR, BQAMT and SQAMT it gives J4.
                if (Three.ExcelCol >= 2 && Three.ExcelCol <= 40) {
                    string Key = "";
                    if (Three.FZColType == EnumFZColType.DSEYEAR || Three.FZColType == EnumFZColType.BQAMT || Three.FZColType == EnumFZColType.SQAMT) {
                        Key = "S" + (Three.ExcelCol - 1).ToString();
                    } else {
                        Key = "J" + (Three.ExcelCol - 1).ToString();
                    }
                    string Value = Three.Name;
                    // When two entries produce the same key, the first one in ExcelCol order keeps
                    // its caption.
                    if (!ZPPUBFZTPLThreeDict.ContainsKey(Key)) {
                        ZPPUBFZTPLThreeDict.Add(Key, Value);
                    }
                }
            }
        }
        public void gridViewHideCaption(DevExpress.XtraGrid.Views.Grid.GridView dtGridView) {
            if (dtGridView == null) { return; }
            //判断显示列
            try {
                dtGridView.BeginUpdate();

                foreach (DevExpress.XtraGrid.Columns.GridColumn gdCol in dtGridView.Columns) {
                    string name = gdCol.FieldName;
                    // Columns outside the fixed set and the dictionary are hidden and lose their
                    // summary. An empty dictionary therefore leaves only SeqId, TJKJ, Name and
                    // ZPPUBHBBBDWFZ columns visible.
                    if (!name.Equals("SeqId") && !name.Equals("TJKJ") && !name.Equals("Name")
                        && !name.StartsWith("ZPPUBHBBBDWFZ") && !ZPPUBFZTPLThreeDict.ContainsKey(name)) {
                        gdCol.Visible = false;
                        gdCol.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.None;
                    }
                }
                foreach (DevExpress.XtraGrid.Columns.GridColumn gdCol in dtGridView.Columns) {
                    string name = gdCol.FieldName;
                    if (ZPPUBFZTPLThreeDict.ContainsKey(name)) {
                        gdCol.Visible = true;
                        gdCol.Caption = ZPPUBFZTPLThreeDict[name];
                        // Only J columns get a sum footer. S columns keep whatever summary they
                        // already had.
                        if (name[0] == 'J') {
                            gdCol.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
                        }
                    }
                }
                // Template columns get visible indices 3, 4, 5 and so on, in the order the
                // dictionary enumerates its keys.
                int VisibleIndex = 3;
                foreach (KeyValuePair<string, string> pair in ZPPUBFZTPLThreeDict) {
                    foreach (DevExpress.XtraGrid.Columns.GridColumn gdCol in dtGridView.Columns) {
                        if (gdCol.FieldName == pair.Key) {
                            gdCol.VisibleIndex = VisibleIndex;
                            VisibleIndex++;
                        }
                    }
                }

                // Automatic column sizing through the winBS library runs only outside the Web
                // client.
                if (ZpmainRemoteClient.XAFVer != EnumXAF.Web) {
                    ZPUtilsFun.ZP_GetObject(EnumDll.winBS, "GridAuto", dtGridView, 30);
                }
            } catch {
            } finally {
                // EndUpdate sits in finally so that the grid leaves update mode even when an
                // exception was swallowed above.
                dtGridView.EndUpdate();
            }


        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.TargetViewType = ViewType.ListView;
            this.TypeOfView = typeof(ListView);

        }

        #endregion




    }
}
