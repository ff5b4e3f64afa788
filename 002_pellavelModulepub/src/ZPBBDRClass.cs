/*
 * Plain data holder pairing an EnumBBDRLM anchor with integer column and row fields, with no
 * methods or logic of its own.
 */
using System.Reflection;

using DevExpress.Xpo;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.DC;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Templates;
using DevExpress.Data.Filtering;
using DevExpress.Persistent.Base;
using pellavel.Module.pub;
using DevExpress.Data.Linq.Helpers;
using SpreadsheetGear;

namespace pellavel.Module.pub
{
    public class ZPBBDRClass
    {
        public EnumBBDRLM Anchor;
        /// <summary>
        /// Public fields with no checks, so any int, negatives included, can be stored.
        /// </summary>
        public int col;
        public int Row;
    }
}
