// Stand-in for the host's windows: a text shell on standard input, one command a line, answers on
// standard output. It shows views (through the application's menu first), lists and edits objects,
// and runs the active actions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.DC;
using DevExpress.ExpressApp.SystemModule;

namespace DevExpress.ExpressApp
{
    public static class Shell
    {
        const string Help = @"commands:
  open <ViewId> [fun=<funID>] [criteria]
                             the menu: offers the view (and function) to the modules,
                             else shows it (<Type>_ListView..., <Type>_DetailView...)
  list                       the current list view's objects, numbered
  select [<nested list>] <n>[,<n>...]
                             select objects of the list (or of a nested list of the detail view)
  show                       the current object's members and values
  new <Type>                 a new object in a detail view
  set <Member> <value>       set a member of the current object (a reference by its key, or null)
  commit                     commit the current view's object space
  actions                    the active actions of the current window, with their choice items
  do <ActionId> [<item data>|<parameter>]
  accept | cancel            close a popup or dialog window
  close                      close the current view
  quit
  help";
        static readonly List<Window> windows = new List<Window>();
        static bool quit;

        public static TextReader In { get; set; } = Console.In;
        public static TextWriter Out { get; set; } = Console.Out;
        public static XafApplication Application { get; private set; }
        public static Window Current { get { return windows.LastOrDefault(); } }
        public static IList<Window> Windows { get { return windows; } }

        public static void WriteLine(string text) { Out.WriteLine(text); Out.Flush(); }

        /// <summary>A Yes/No question: its answer is the next input line.</summary>
        public static bool AskYesNo(string question)
        {
            WriteLine(question + " (y/n)");
            string a = In.ReadLine() ?? "";
            a = a.Trim().ToLowerInvariant();
            return a.StartsWith("y") || a == "是";
        }

        internal static void Push(Window w) { windows.Add(w); }

        internal static void ShowFromArgs(ShowViewParameters p, ActionBase action)
        {
            if (p?.CreatedView != null) action.Controller.Application.ShowViewStrategy.ShowView(p, new ShowViewSource(action.Controller.Frame, action));
        }

        internal static void CloseView(View view)
        {
            Window w = windows.FirstOrDefault(x => x.View == view);
            if (w != null) CloseWindow(w);
        }

        internal static void CloseWindow(Window w)
        {
            windows.Remove(w);
            w.SetView(null);
        }

        public static void Reset(XafApplication app) { Application = app; windows.Clear(); quit = false; }

        /// <summary>
        /// XAF reads a view's class from the application model, but here it is inferred from the id
        /// text: the part before _ListView, _DetailView or _LookupListView, then ever shorter
        /// prefixes cut at underscores until one names a type, so Invoice_KJSZ_LV_ListView tries
        /// Invoice_KJSZ_LV, then Invoice_KJSZ, then Invoice.
        /// </summary>
        public static Type TypeOfViewId(XafApplication app, string viewId)
        {
            int i = viewId.IndexOf("_ListView", StringComparison.Ordinal);
            if (i < 0) i = viewId.IndexOf("_DetailView", StringComparison.Ordinal);
            if (i < 0) i = viewId.IndexOf("_LookupListView", StringComparison.Ordinal);
            string name = i < 0 ? viewId : viewId.Substring(0, i);
            Type t = FindType(app, name);
            // An id like <Type>_KJSZ_LV_ListView names its type before further parts.
            for (int j = name.LastIndexOf('_'); t == null && j > 0; j = name.LastIndexOf('_', j - 1))
            {
                t = FindType(app, name.Substring(0, j));
            }
            return t;
        }

        static Type FindType(XafApplication app, string name)
        {
            return app.ExportedTypes.FirstOrDefault(t => t.Name == name || t.FullName == name)
                ?? app.ExportedTypes.FirstOrDefault(t => ViewIdName(t) == name)
                ?? AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
                    .FirstOrDefault(t => (t.Name == name || t.FullName == name) && DevExpress.Xpo.ClassInfoCache.IsPersistentType(t));
        }

        /// <summary>The name that view ids of a class start with: the table name the class is kept
        /// under ([Persistent("...")] on the class), else the class name.</summary>
        public static string ViewIdName(Type type)
        {
            var p = (DevExpress.Xpo.PersistentAttribute)Attribute.GetCustomAttribute(type, typeof(DevExpress.Xpo.PersistentAttribute), false);
            return p != null && !string.IsNullOrEmpty(p.MapTo) ? p.MapTo : type.Name;
        }

        public static void Run(XafApplication app)
        {
            Reset(app);
            WriteLine("ready; type help for the commands");
            string line;
            while (!quit && (line = In.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                try { Execute(line); }
                catch (Exception e) { WriteError(e); }
            }
        }

        internal static void WriteError(Exception e)
        {
            while (e.InnerException != null && e is System.Reflection.TargetInvocationException) e = e.InnerException;
            WriteLine("error: " + e.GetType().Name + ": " + e.Message);
        }

        public static void Execute(string line)
        {
            string cmd = line.Split(' ')[0].ToLowerInvariant();
            string rest = line.Length > cmd.Length ? line.Substring(cmd.Length).Trim() : "";
            View view = Current?.View;
            switch (cmd)
            {
                case "help": WriteLine(Help); break;
                case "quit": quit = true; break;
                case "open": Open(rest); break;
                case "list": List(view); break;
                case "select": Select(view, rest); break;
                case "show": ShowObject(view); break;
                case "new":
                    {
                        Type t = FindType(Application, rest) ?? throw new ArgumentException("no type " + rest);
                        IObjectSpace os = Application.CreateObjectSpace();
                        object obj = os.CreateObject(t);
                        // New from a list: the modules fill the new object's defaults for that list.
                        if (view is ListView)
                            foreach (ModuleBase m in Application.Modules)
                                if (m.ZPViewObjCreate(t, view.Id, obj)) break;
                        ShowNew(Application.CreateDetailView(os, obj));
                        break;
                    }
                case "set": Set(view, rest); break;
                case "commit": view.ObjectSpace.CommitChanges(); WriteLine("committed"); break;
                case "actions": Actions(); break;
                case "do": Do(rest); break;
                case "accept":
                case "cancel":
                    {
                        Window w = Current;
                        var dc = w?.GetController<DialogController>();
                        if (dc == null) { WriteLine("no dialog"); break; }
                        if (cmd == "accept") dc.Accept(); else dc.CancelDialog();
                        if (windows.Contains(w)) CloseWindow(w);
                        WriteLine("closed; current view: " + (Current?.View?.Id ?? "none"));
                        break;
                    }
                case "close":
                    if (Current != null) CloseWindow(Current);
                    WriteLine("current view: " + (Current?.View?.Id ?? "none"));
                    break;
                default: WriteLine("unknown command; type help"); break;
            }
        }

        static void ShowNew(View view)
        {
            Application.ShowViewStrategy.ShowView(new ShowViewParameters(view), new ShowViewSource(null, null));
        }

        /// <summary>The menu: the view (with the function id after `fun=`) goes first to the
        /// application's menu, which offers it to the modules; the host shows it when none takes it.</summary>
        static void Open(string rest)
        {
            int sp = rest.IndexOf(' ');
            string id = sp < 0 ? rest : rest.Substring(0, sp);
            string criteria = sp < 0 ? null : rest.Substring(sp + 1);
            string fun = "";
            if (criteria != null && criteria.StartsWith("fun="))
            {
                sp = criteria.IndexOf(' ');
                fun = sp < 0 ? criteria.Substring(4) : criteria.Substring(4, sp - 4);
                criteria = sp < 0 ? null : criteria.Substring(sp + 1);
            }
            if (!Application.ShowNavigationItem(id, fun)) OpenView(id, criteria);
        }

        /// <summary>Shows a view as the host does: a list of the objects that fit the criteria, or a
        /// detail view of the first one.</summary>
        public static void OpenView(string id, string criteria)
        {
            Type t = TypeOfViewId(Application, id) ?? throw new ArgumentException("no type for view " + id);
            IObjectSpace os = Application.CreateObjectSpace();
            View view;
            if (id.Contains("_DetailView"))
            {
                object obj = os.FindObject(t, CriteriaOperator.Parse(criteria));
                if (obj == null) { WriteLine("no object fits"); return; }
                view = Application.CreateDetailView(os, id, true, obj);
            }
            else
            {
                var cs = Application.CreateCollectionSource(os, t, id);
                if (!string.IsNullOrEmpty(criteria)) cs.Criteria["shell"] = CriteriaOperator.Parse(criteria);
                view = Application.CreateListView(id, cs, true);
            }
            ShowNew(view);
        }

        internal static void Announce(View view)
        {
            WriteLine("view: " + view.Id + (view is ListView ? " (" + ((ListView)view).Objects.Count + " objects)" : ""));
        }

        static string Text(object v)
        {
            if (v == null) return "";
            if (v is DevExpress.Xpo.PersistentBase) return v.ToString() == v.GetType().FullName ? v.GetType().Name + "(" + DevExpress.Xpo.Session.KeyOf(v) + ")" : v.ToString() + " [" + DevExpress.Xpo.Session.KeyOf(v) + "]";
            // A value named several ways prints under its first name.
            if (v is Enum) return v.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static).Where(f => Equals(f.GetValue(null), v)).Select(f => f.Name).DefaultIfEmpty(v.ToString()).First();
            if (v is IFormattable) return ((IFormattable)v).ToString(null, CultureInfo.InvariantCulture);
            return v.ToString();
        }

        static void List(View view)
        {
            var lv = view as ListView;
            if (lv == null)
            {
                var dv = view as DetailView;
                if (dv == null) { WriteLine("no list"); return; }
                foreach (ListPropertyEditor e in dv.Items) { WriteLine("-- " + e.Caption + " (" + e.PropertyName + ")"); List(e.ListView); }
                return;
            }
            var grid = lv.Editor?.Control as XtraGrid.GridControl;
            var cols = grid == null ? new List<XtraGrid.Columns.GridColumn>()
                : ((XtraGrid.Views.Grid.GridView)grid.FocusedView).Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex < 0 ? int.MaxValue : c.VisibleIndex).ToList();
            WriteLine("#\t" + string.Join("\t", cols.Select(c => c.Caption + (c.SummaryItem.SummaryType == Data.SummaryItemType.Sum ? "(Σ)" : ""))));
            int n = 0;
            foreach (object o in lv.Objects)
            {
                n++;
                WriteLine(n + (lv.SelectedObjects.Contains(o) ? "*" : "") + "\t" + string.Join("\t", cols.Select(c => Text(Data.Filtering.Helpers.ExpressionEvaluator.GetMemberValue(o, c.FieldName)))));
            }
            WriteLine(n + " objects");
        }

        static void Select(View view, string rest)
        {
            var lv = view as ListView;
            string[] parts = rest.Split(' ');
            if (parts.Length > 1 && view is DetailView)
            {
                rest = parts[1];
                lv = ((DetailView)view).Items.Where(e => e.PropertyName == parts[0] || e.ListView?.Id == parts[0]).Select(e => e.ListView).FirstOrDefault();
            }
            if (lv == null) { WriteLine("no list"); return; }
            IList all = lv.Objects;
            var sel = new ArrayList();
            foreach (string s in rest.Split(',')) sel.Add(all[int.Parse(s.Trim()) - 1]);
            lv.Select(sel);
            WriteLine(sel.Count + " selected");
        }

        static void ShowObject(View view)
        {
            object o = view?.CurrentObject;
            if (o == null) { WriteLine("no current object"); return; }
            ITypeInfo ti = XafTypesInfo.Instance.FindTypeInfo(o.GetType());
            WriteLine(o.GetType().Name + " " + Text(DevExpress.Xpo.Session.KeyOf(o)));
            foreach (IMemberInfo m in ti.Members.Where(m => (m.IsVisible || m == ti.KeyMember) && !m.IsList))
            {
                object v;
                try { v = m.GetValue(o); } catch (Exception e) { v = "<" + (e.InnerException ?? e).Message + ">"; }
                WriteLine("  " + m.Name + " (" + m.DisplayName + ") = " + Text(v));
            }
            var dv = view as DetailView;
            if (dv != null) List(dv);
        }

        static void Set(View view, string rest)
        {
            object o = view?.CurrentObject ?? throw new InvalidOperationException("no current object");
            int sp = rest.IndexOf(' ');
            string name = sp < 0 ? rest : rest.Substring(0, sp);
            string text = sp < 0 ? "" : rest.Substring(sp + 1);
            IMemberInfo m = XafTypesInfo.Instance.FindTypeInfo(o.GetType()).FindMember(name) ?? throw new ArgumentException("no member " + name);
            object value = text;
            if (text == "null") value = null;
            else if (DevExpress.Xpo.ClassInfoCache.IsPersistentType(m.MemberType)) value = view.ObjectSpace.GetObjectByKey(m.MemberType, text) ?? throw new ArgumentException("no " + m.MemberType.Name + " with key " + text);
            else if (m.MemberType.IsEnum) value = Enum.Parse(m.MemberType, text);
            m.SetValue(o, value);
            WriteLine(name + " = " + Text(m.GetValue(o)));
        }

        static IEnumerable<Frame> Frames(Window w)
        {
            yield return w;
            var dv = w.View as DetailView;
            if (dv != null) foreach (ListPropertyEditor e in dv.Items) if (e.Frame != null) yield return e.Frame;
        }

        static void Actions()
        {
            if (Current == null) { WriteLine("no window"); return; }
            foreach (Frame f in Frames(Current))
                foreach (ActionBase a in f.ActiveActions)
                {
                    WriteLine(a.Id + "\t" + a.Caption + (f != Current ? "\t(in " + f.View.Id + ")" : ""));
                    var sc = a as SingleChoiceAction;
                    if (sc != null)
                        foreach (ChoiceActionItem i in ChoiceActionItemCollection.Flatten(sc.Items).Where(i => i.Active))
                            WriteLine("    " + i.Data + "\t" + i.Caption);
                }
        }

        static void Do(string rest)
        {
            int sp = rest.IndexOf(' ');
            string id = sp < 0 ? rest : rest.Substring(0, sp);
            string arg = sp < 0 ? "" : rest.Substring(sp + 1);
            ActionBase a = Current == null ? null : Frames(Current).SelectMany(f => f.ActiveActions).FirstOrDefault(x => x.Id == id);
            if (a == null) { WriteLine("no active action " + id); return; }
            a.DoExecuteFromShell(arg);
            WriteLine("done " + id + "; current view: " + (Current?.View?.Id ?? "none"));
        }
    }
}
