using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.DC;

namespace pellavel.Module
{
    /// <summary>Batch edits (批量修改) of the objects of a list.</summary>
    public static class ZPUtilsPLPro
    {
        /// <summary>
        /// Sets the members to the values on each of the objects, in the list view's object space.
        /// True would mean the values were written to the store directly and the view must be
        /// refreshed; here they are set on the objects, so false: the caller commits them.
        /// </summary>
        public static bool PLED_All_Pro(bool showMsg, ListView listView, IList objs, bool allRows, Dictionary<IMemberInfo, object> values)
        {
            foreach (object obj in objs)
            {
                foreach (KeyValuePair<IMemberInfo, object> kv in values)
                {
                    kv.Key.SetValue(obj, kv.Value);
                }
            }
            return false;
        }
    }
}
