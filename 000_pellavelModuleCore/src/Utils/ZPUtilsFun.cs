/*
 * Routes a call, named by a library value and a function id, to the module object that answers it.
 * A family of overloads does the routing, and each one ends in one of two full forms: ZP_GetObject
 * with five inputs and five outputs, or ZP_GetObjectM with eight of each. Each shorter overload
 * fills the inputs it lacks with null and gives the module throwaway locals for the outputs it
 * does not expose, so only the bool and those exposed outputs reach the caller. Each full form
 * first answers one function id itself in the core, then finds the module through ModuleOf and
 * FindModule. A value missing from the map, a missing application or a module that is not loaded
 * yields false without calling anything.
 */
using System;
using System.Collections.Generic;
using DevExpress.ExpressApp;

namespace pellavel.Module
{
    /// <summary>
    /// Calls between modules by function id: the EnumDll value names the module, whose ZP_GetObject
    /// or ZPRun_NAV answers. A module that is not part of this program answers false.
    /// </summary>
    public static class ZPUtilsFun
    {
        /// <summary>The module class that each library value reaches.</summary>
        static readonly Dictionary<EnumDll, string> ModuleOf = new Dictionary<EnumDll, string>
        {
            { EnumDll._97, "zperpaudBBModule" },
            { EnumDll.audBS, "zperpaudBBModule" },
            { EnumDll._104, "zperpaudoffModule" },
            { EnumDll.audDG, "zperpaudoffModule" },
            { EnumDll.pellavel_Module_audoff, "zperpaudoffModule" },
            { EnumDll.Zlzpaudgz_Module, "zperpaudoffModule" },
            { EnumDll.WinExcel, "zperpaudoffModule" },
            { EnumDll.AudBB, "zperpaudBBModule" },
            { EnumDll.TCCC, "zperpaudPZCCModule" },
            { EnumDll.资金结算, "zperpaudFZModule" },
            { EnumDll.zaud, "zperpaudZTModule" },
            { EnumDll.audZT, "zperpaudZTModule" },
            { EnumDll.audTZ, "zperpaudSJJYModule" },
            { EnumDll.audGZT, "zperpaudBBModule" },
            { EnumDll.ModulepubBB, "zperpaudBBModule" },
            { EnumDll.Module_Client_XypMsg, "zperpaudSJJYModule" },
            { EnumDll.TotalVoucher, "zperpaudSJJYModule" },
            { EnumDll.audSJJY, "zperpaudSJJYModule" },
            { EnumDll.pellavel_Module_audSJJY, "zperpaudSJJYModule" },
            { (EnumDll)89, "zperpaudSJJYModule" },
        };

        /// <summary>
        /// Returns the first entry of the application's Modules whose class name matches the name
        /// mapped to dll, or null when the application is not set, dll has no entry in ModuleOf, or
        /// no loaded module has that name. Several values share one name, so audBS and AudBB, for
        /// example, both reach the same module.
        /// </summary>
        public static ModuleBase FindModule(EnumDll dll)
        {
            string name;
            // The application is read once, so the null check and the loop below see the same
            // instance.
            XafApplication app = ZpmainRemoteClient.ZPApplication;
            if (app == null || !ModuleOf.TryGetValue(dll, out name))
            {
                return null;
            }
            foreach (ModuleBase m in app.Modules)
            {
                // Matching uses the short runtime type name with no namespace. A subclass with
                // another name is not found, and two classes of the same name in different
                // namespaces resolve to whichever comes first in app.Modules.
                if (m.GetType().Name == name)
                {
                    return m;
                }
            }
            return null;
        }

        /// <summary>
        /// Outputs are ref, so the module writes straight into the caller's variables. Any output
        /// the callee does not set keeps the value the caller passed in.
        /// </summary>
        public static bool ZP_GetObject(EnumDll dll, string funID, object para1, object para2, object para3, object para4, object para5,
            ref object result1, ref object result2, ref object result3, ref object result4, ref object result5)
        {
            // This id is answered here, before any lookup, so no module is consulted. para1 must
            // be an account book and para2 a string. para3 and para4 must be boxed ushort values,
            // because an unboxing cast needs the exact type: a boxed int literal throws
            // InvalidCastException instead of returning false.
            if (dll == EnumDll.ZPCommon && funID == "KMHZCX")
            {
                // Only result3 is written. Overloads that pass a throwaway local for result3 drop
                // this answer and return just true.
                result3 = ZPCommonFun.KMHZCX((pellavel.Module.Public.ZPAUDAccountBook)para1, (string)para2, (ushort)para3, (ushort)para4);
                return true;
            }
            ModuleBase m = FindModule(dll);
            // The module is called only when it is found, and its own bool becomes the answer.
            return m != null && m.ZP_GetObject(funID, para1, para2, para3, para4, para5, ref result1, ref result2, ref result3, ref result4, ref result5);
        }

        public static bool ZP_GetObject(EnumDll dll, string funID, object para1, object para2,
            ref object result1, ref object result2, ref object result3, ref object result4, ref object result5)
        {
            // para3 to para5 go on as null, so the module must accept null in those slots.
            return ZP_GetObject(dll, funID, para1, para2, null, null, null, ref result1, ref result2, ref result3, ref result4, ref result5);
        }

        public static bool ZP_GetObject(EnumDll dll, string funID, object para1, object para2, object para3, object para4, object para5,
            ref object result1, ref object result2, ref object result3)
        {
            // r4 and r5 are locals the module may write, and their values are dropped on return.
            object r4 = null, r5 = null;
            return ZP_GetObject(dll, funID, para1, para2, para3, para4, para5, ref result1, ref result2, ref result3, ref r4, ref r5);
        }

        public static bool ZP_GetObject(EnumDll dll, string funID)
        {
            // With no inputs and no outputs, this lands on the four-input overload below, and the
            // caller learns only the bool.
            return ZP_GetObject(dll, funID, null, null, null, null);
        }

        public static bool ZP_GetObject(EnumDll dll, string funID, ref object result1)
        {
            object r2 = null, r3 = null, r4 = null, r5 = null;
            // The function gets no inputs at all, and only its first output comes back.
            return ZP_GetObject(dll, funID, null, null, null, null, null, ref result1, ref r2, ref r3, ref r4, ref r5);
        }

        public static bool ZP_GetObject(EnumDll dll, string funID, object para1, object para2, object para3)
        {
            // The trailing null resolves to the four-input overload, not one with ref outputs,
            // because a ref parameter cannot bind to a plain null argument.
            return ZP_GetObject(dll, funID, para1, para2, para3, null);
        }

        public static bool ZP_GetObject(EnumDll dll, string funID, object para1, object para2, object para3, ref object result1)
        {
            object r2 = null, r3 = null, r4 = null, r5 = null;
            return ZP_GetObject(dll, funID, para1, para2, para3, null, null, ref result1, ref r2, ref r3, ref r4, ref r5);
        }

        public static bool ZP_GetObject(EnumDll dll, string funID, object para1, object para2, object para3, object para4, ref object result1)
        {
            object r2 = null, r3 = null, r4 = null, r5 = null;
            return ZP_GetObject(dll, funID, para1, para2, para3, para4, null, ref result1, ref r2, ref r3, ref r4, ref r5);
        }

        /// <summary>
        /// Same routing as the five-output form, but the module's ZP_GetObjectM receives eight
        /// inputs and eight outputs.
        /// </summary>
        public static bool ZP_GetObjectM(EnumDll dll, string funID, object para1, object para2, object para3, object para4, object para5, object para6,
            object para7, object para8, ref object result1, ref object result2, ref object result3, ref object result4,
            ref object result5, ref object result6, ref object result7, ref object result8)
        {
            // The paper of a template item: its module is not part of this program, the core answers it.
            if (funID == "MakeGZDGOid" && (dll == EnumDll.audDG || dll == EnumDll.pellavel_Module_audoff || dll == (EnumDll)99))
            {
                // para1 is the template item key and para3 the year, while para2 and para4 to
                // para8 are ignored. result1 gets the paper and result2 the new-paper flag, and
                // result3 to result8 stay as passed. This runs before FindModule, so the ModuleOf
                // entries for audDG and pellavel_Module_audoff are never used for this id.
                return ZPUtilsMakeGZDG.MakeGZDGOid(para1, para3, ref result1, ref result2);
            }
            // Every other id, and MakeGZDGOid from any other library value, goes through the map.
            ModuleBase m = FindModule(dll);
            return m != null && m.ZP_GetObjectM(funID, para1, para2, para3, para4, para5, para6, para7, para8,
                ref result1, ref result2, ref result3, ref result4, ref result5, ref result6, ref result7, ref result8);
        }

        public static bool ZP_GetObjectM(EnumDll dll, string funID, object para1, object para2, object para3, object para4, object para5, object para6,
            object para7, object para8)
        {
            // All eight outputs are throwaway, so only the bool reaches the caller.
            object r1 = null, r2 = null, r3 = null, r4 = null, r5 = null, r6 = null, r7 = null, r8 = null;
            return ZP_GetObjectM(dll, funID, para1, para2, para3, para4, para5, para6, para7, para8, ref r1, ref r2, ref r3, ref r4, ref r5, ref r6, ref r7, ref r8);
        }

        public static bool ZP_GetObjectM(EnumDll dll, string funID, object para1, object para2, object para3, object para4, object para5, object para6,
            object para7)
        {
            // para8 becomes null and the call lands on the eight-input overload above, which has
            // no outputs.
            return ZP_GetObjectM(dll, funID, para1, para2, para3, para4, para5, para6, para7, null);
        }

        public static bool ZP_GetObjectM(EnumDll dll, string funID, object para1, object para2, object para3, object para4, object para5, object para6)
        {
            // para7 and para8 become null, which takes two hops to reach the full form.
            return ZP_GetObjectM(dll, funID, para1, para2, para3, para4, para5, para6, null, null);
        }

        public static bool ZP_GetObject(EnumDll dll, string funID, object para1, object para2, object para3, object para4)
        {
            object r1 = null, r2 = null, r3 = null, r4 = null, r5 = null;
            // para5 is null and all five outputs are throwaway.
            return ZP_GetObject(dll, funID, para1, para2, para3, para4, null, ref r1, ref r2, ref r3, ref r4, ref r5);
        }

        public static bool ZP_GetObject(EnumDll dll, string funID, object para1, object para2, object para3, object para4, object para5)
        {
            object r1 = null, r2 = null, r3 = null, r4 = null, r5 = null;
            return ZP_GetObject(dll, funID, para1, para2, para3, para4, para5, ref r1, ref r2, ref r3, ref r4, ref r5);
        }
        public static bool ZP_GetObject(EnumDll dll, string funID, object para1, object para2)
        {
            return ZP_GetObject(dll, funID, para1, para2, null, null);
        }

        public static bool ZP_GetObject(EnumDll dll, string funID, object para1)
        {
            // para2 to para4 become null. The call chains through the four-input overload to the
            // full form.
            return ZP_GetObject(dll, funID, para1, null, null, null);
        }

        public static bool ZP_GetObject(EnumDll dll, string funID, object para1, ref object result1)
        {
            object r2 = null, r3 = null, r4 = null, r5 = null;
            return ZP_GetObject(dll, funID, para1, null, null, null, null, ref result1, ref r2, ref r3, ref r4, ref r5);
        }

        public static bool ZP_GetObject(EnumDll dll, string funID, object para1, object para2, ref object result1)
        {
            object r2 = null, r3 = null, r4 = null, r5 = null;
            return ZP_GetObject(dll, funID, para1, para2, null, null, null, ref result1, ref r2, ref r3, ref r4, ref r5);
        }

        public static bool ZP_GetObject(EnumDll dll, string funID, object para1, ref object result1, ref object result2)
        {
            object r3 = null, r4 = null, r5 = null;
            // result1 and result2 come back to the caller. result3, where KMHZCX writes, is a
            // throwaway here.
            return ZP_GetObject(dll, funID, para1, null, null, null, null, ref result1, ref result2, ref r3, ref r4, ref r5);
        }

        public static bool ZP_GetObject(EnumDll dll, string funID, object para1, object para2, ref object result1, ref object result2)
        {
            object r3 = null, r4 = null, r5 = null;
            return ZP_GetObject(dll, funID, para1, para2, null, null, null, ref result1, ref result2, ref r3, ref r4, ref r5);
        }

        public static bool ZP_GetObject(EnumDll dll, string funID, object para1, object para2, object para3, ref object result1, ref object result2)
        {
            object r3 = null, r4 = null, r5 = null;
            return ZP_GetObject(dll, funID, para1, para2, para3, null, null, ref result1, ref result2, ref r3, ref r4, ref r5);
        }

        public static bool ZP_GetObject(EnumDll dll, string funID, object para1, object para2, object para3, ref object result1, ref object result2, ref object result3)
        {
            object r4 = null, r5 = null;
            return ZP_GetObject(dll, funID, para1, para2, para3, null, null, ref result1, ref result2, ref result3, ref r4, ref r5);
        }

        public static bool ZP_GetObject(EnumDll dll, string funID, object para1, object para2, object para3, object para4, ref object result1, ref object result2)
        {
            object r3 = null, r4 = null, r5 = null;
            return ZP_GetObject(dll, funID, para1, para2, para3, para4, null, ref result1, ref result2, ref r3, ref r4, ref r5);
        }

        /// <summary>
        /// With four inputs and result3, this is the shortest overload that fits a KMHZCX call,
        /// which reads para1 to para4 and writes result3.
        /// </summary>
        public static bool ZP_GetObject(EnumDll dll, string funID, object para1, object para2, object para3, object para4, ref object result1, ref object result2, ref object result3)
        {
            object r4 = null, r5 = null;
            return ZP_GetObject(dll, funID, para1, para2, para3, para4, null, ref result1, ref result2, ref result3, ref r4, ref r5);
        }

        public static bool ZP_GetObject(EnumDll dll, string funID, object para1, object para2, object para3, object para4, object para5, ref object result1, ref object result2)
        {
            object r3 = null, r4 = null, r5 = null;
            return ZP_GetObject(dll, funID, para1, para2, para3, para4, para5, ref result1, ref result2, ref r3, ref r4, ref r5);
        }

        public static bool ZP_GetObjectM(EnumDll dll, string funID, object para1, object para2, object para3, object para4, object para5, object para6, ref object result1, ref object result2)
        {
            object r3 = null, r4 = null, r5 = null, r6 = null, r7 = null, r8 = null;
            // para7 and para8 become null and results 3 to 8 are throwaway. For MakeGZDGOid, both
            // of its answers (result1 and result2) still arrive.
            return ZP_GetObjectM(dll, funID, para1, para2, para3, para4, para5, para6, null, null, ref result1, ref result2, ref r3, ref r4, ref r5, ref r6, ref r7, ref r8);
        }

        public static bool ZP_GetObjectM(EnumDll dll, string funID, object para1, object para2, object para3, object para4, object para5, object para6, object para7, ref object result1, ref object result2)
        {
            object r3 = null, r4 = null, r5 = null, r6 = null, r7 = null, r8 = null;
            return ZP_GetObjectM(dll, funID, para1, para2, para3, para4, para5, para6, para7, null, ref result1, ref result2, ref r3, ref r4, ref r5, ref r6, ref r7, ref r8);
        }

        public static bool ZP_GetObjectM(EnumDll dll, string funID, object para1, object para2, object para3, object para4, object para5, object para6, object para7, ref object result1, ref object result2, ref object result3, ref object result4)
        {
            object r5 = null, r6 = null, r7 = null, r8 = null;
            // para8 becomes null, four outputs come back, and results 5 to 8 are dropped.
            return ZP_GetObjectM(dll, funID, para1, para2, para3, para4, para5, para6, para7, null, ref result1, ref result2, ref result3, ref result4, ref r5, ref r6, ref r7, ref r8);
        }

        public static bool ZP_GetObjectM(EnumDll dll, string funID, object para1, object para2, object para3, object para4, object para5, object para6, object para7, object para8, ref object result1, ref object result2)
        {
            object r3 = null, r4 = null, r5 = null, r6 = null, r7 = null, r8 = null;
            return ZP_GetObjectM(dll, funID, para1, para2, para3, para4, para5, para6, para7, para8, ref result1, ref result2, ref r3, ref r4, ref r5, ref r6, ref r7, ref r8);
        }

        public static bool ZP_GetObjectM(EnumDll dll, string funID, object para1, object para2, object para3, object para4, object para5, object para6, object para7, object para8, ref object result1, ref object result2, ref object result3)
        {
            object r4 = null, r5 = null, r6 = null, r7 = null, r8 = null;
            return ZP_GetObjectM(dll, funID, para1, para2, para3, para4, para5, para6, para7, para8, ref result1, ref result2, ref result3, ref r4, ref r5, ref r6, ref r7, ref r8);
        }

        public static bool ZP_GetObjectM(EnumDll dll, string funID, object para1, object para2, object para3, object para4, object para5, object para6, object para7, object para8, ref object result1, ref object result2, ref object result3, ref object result4)
        {
            object r5 = null, r6 = null, r7 = null, r8 = null;
            // This is the widest shortened form: all eight inputs go in, four outputs come back,
            // and results 5 to 8 are discarded.
            return ZP_GetObjectM(dll, funID, para1, para2, para3, para4, para5, para6, para7, para8, ref result1, ref result2, ref result3, ref result4, ref r5, ref r6, ref r7, ref r8);
        }

        /// <summary>
        /// Opens a function of the menu by its id. The menu's functions belong to modules that are
        /// not part of this program, so the user is told and false is returned.
        /// </summary>
        public static bool RunFunAll(string funGuid)
        {
            // funGuid is joined into the message as given. A null id shows as an empty gap,
            // because string concatenation treats null as empty.
            ZPUtilsCore.DisplayMsg("功能 " + funGuid + " 不在本程序中");
            // False tells the caller that nothing was opened.
            return false;
        }
    }
}
