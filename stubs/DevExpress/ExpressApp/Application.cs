// Stand-in for XafApplication and WinApplication of DevExpress.ExpressApp (the host program that
// loads the modules). It collects the modules' controllers and types, makes object spaces and
// views, and Start() runs the text shell instead of a window.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.Templates;
using DevExpress.Xpo;
using DevExpress.ExpressApp.SystemModule;

namespace DevExpress.ExpressApp
{
    public class ModuleList : List<ModuleBase> { }

    public class ModuleTypeList : List<Type> { }

    public class ModuleBase : Component
    {
        public XafApplication Application { get; internal set; }
        public ModuleTypeList RequiredModuleTypes { get; } = new ModuleTypeList();

        protected virtual IEnumerable<Type> GetRegularTypes() { return null; }
        protected virtual IEnumerable<Type> GetDeclaredExportedTypes() { return Type.EmptyTypes; }
        protected virtual IEnumerable<Type> GetDeclaredControllerTypes() { return Type.EmptyTypes; }
        public virtual void Setup(XafApplication application) { Application = application; }

        internal IEnumerable<Type> ControllerTypes { get { return GetDeclaredControllerTypes() ?? Type.EmptyTypes; } }
        internal IEnumerable<Type> ExportedTypes { get { return GetDeclaredExportedTypes() ?? Type.EmptyTypes; } }

        // The product's extension of the module: module metadata and string-keyed calls between modules.
        public bool isXml { get; set; }
        public int CurVersionNum { get; set; }

        public virtual bool ZP_GetObject(string funID, object para1, object para2, object para3, object para4, object para5,
            ref object result1, ref object result2, ref object result3, ref object result4, ref object result5) { return false; }

        public virtual bool ZP_GetObjectM(string funID, object para1, object para2, object para3, object para4,
            object para5, object para6, object para7, object para8,
            ref object result1, ref object result2, ref object result3, ref object result4,
            ref object result5, ref object result6, ref object result7, ref object result8) { return false; }

        public virtual bool ZPRun_NAV(object curZPPUBFunAll, string funID, string detailViewID,
            object para1, object para2, object para3, object para4, object para5) { return false; }

        public virtual bool ZPViewObjCreate(Type curType, string linkViewID, object newZPLiteObject) { return false; }
    }

    public enum TargetWindow { Default, Current, NewWindow, NewModalWindow }

    public class ShowViewParameters
    {
        public ShowViewParameters() { }
        public ShowViewParameters(View view) { CreatedView = view; }
        public View CreatedView { get; set; }
        public TargetWindow TargetWindow { get; set; }
        public TemplateContext Context { get; set; }
        public List<Controller> Controllers { get; } = new List<Controller>();
    }

    public class ShowViewSource
    {
        /// <summary>
        /// Both arguments are dropped here, so a shown view has no source frame or action, unlike
        /// XAF's ShowViewSource, which keeps them as SourceFrame and SourceAction.
        /// </summary>
        public ShowViewSource(Frame sourceFrame, ActionBase sourceAction) { }
    }

    public class ShowViewStrategyBase
    {
        readonly XafApplication application;
        internal ShowViewStrategyBase(XafApplication application) { this.application = application; }

        /// <summary>The windows the application has open.</summary>
        public IList<Window> Windows { get { return Shell.Windows; } }

        public void ShowView(ShowViewParameters parameters, ShowViewSource showViewSource)
        {
            if (parameters?.CreatedView == null) return;
            // Every view goes into a new window pushed onto the shell, whatever TargetWindow
            // holds, whereas XAF shows a view with TargetWindow.Current in the source frame.
            var w = new Window(application);
            // A modal window gets OK and Cancel when the code gave it no dialog controller.
            if (parameters.TargetWindow == TargetWindow.NewModalWindow && !parameters.Controllers.OfType<DialogController>().Any()) parameters.Controllers.Add(new DialogController());
            w.AddControllers(parameters.Controllers);
            Shell.Push(w);
            w.SetView(parameters.CreatedView);
            Shell.Announce(parameters.CreatedView);
        }
    }

    public abstract class XafApplication : IDisposable
    {
        readonly List<Type> controllerTypes = new List<Type>();
        readonly List<Type> exportedTypes = new List<Type>();
        IDataLayer dataLayer;

        protected XafApplication() { ShowViewStrategy = new ShowViewStrategyBase(this); }

        public ModuleList Modules { get; } = new ModuleList();
        public string ConnectionString { get; set; }
        public string ApplicationName { get; set; }
        public ShowViewStrategyBase ShowViewStrategy { get; }
        public IEnumerable<Type> ControllerTypes { get { return controllerTypes; } }
        public IEnumerable<Type> ExportedTypes { get { return exportedTypes; } }

        /// <summary>Adds the modules that the given ones require, then collects each module's
        /// controllers and exported types and hands the module this application.</summary>
        public virtual void Setup()
        {
            XpoDefault.ConnectionString = ConnectionString;
            dataLayer = XpoDefault.DataLayer = new SimpleDataLayer(ConnectionString ?? "");
            for (int i = 0; i < Modules.Count; i++)
                foreach (Type t in Modules[i].RequiredModuleTypes)
                    if (!Modules.Any(m => m.GetType() == t)) Modules.Add((ModuleBase)Activator.CreateInstance(t));
            foreach (ModuleBase m in Modules)
            {
                m.Setup(this);
                controllerTypes.AddRange(m.ControllerTypes.Where(t => !controllerTypes.Contains(t)));
                exportedTypes.AddRange(m.ExportedTypes.Where(t => !exportedTypes.Contains(t)));
            }
        }

        /// <summary>The product's menu, which the navigation (the shell's `open`) offers a view and the
        /// function id of its entry before the host shows the view: true when the menu took it.</summary>
        public virtual bool ShowNavigationItem(string viewId, string funID) { return false; }

        /// <summary>Runs the text shell on standard input.</summary>
        public virtual void Start() { Shell.Run(this); }

        public IObjectSpace CreateObjectSpace() { return new Xpo.XPObjectSpace(new UnitOfWork(dataLayer ?? XpoDefault.DataLayer)); }

        /// <summary>
        /// Ids are built from the class name alone, where XAF reads the default list and detail
        /// view ids from the application model.
        /// </summary>
        public string FindListViewId(Type type) { return type.Name + "_ListView"; }
        public string FindDetailViewId(Type type) { return type.Name + "_DetailView"; }

        public CollectionSourceBase CreateCollectionSource(IObjectSpace objectSpace, Type objectType, string listViewId)
        {
            // The list view id is ignored in this stub, while XAF uses it to read the list's
            // settings from the model.
            return new CollectionSource(objectSpace, objectType);
        }

        public ListView CreateListView(string listViewId, CollectionSourceBase collectionSource, bool isRoot)
        {
            return new ListView(listViewId, collectionSource, isRoot);
        }

        public DetailView CreateDetailView(IObjectSpace objectSpace, object obj) { return CreateDetailView(objectSpace, obj, true); }
        public DetailView CreateDetailView(IObjectSpace objectSpace, object obj, bool isRoot)
        {
            return new DetailView(FindDetailViewId(obj.GetType()), objectSpace, obj, isRoot);
        }
        public DetailView CreateDetailView(IObjectSpace objectSpace, string detailViewId, bool isRoot, object obj)
        {
            return new DetailView(detailViewId ?? FindDetailViewId(obj.GetType()), objectSpace, obj, isRoot);
        }
        public virtual void Dispose() { }
    }

    public static class SecuritySystem
    {
        public static object CurrentUserId { get; set; }
        public static string CurrentUserName { get; set; }
    }
}

namespace DevExpress.ExpressApp.Win
{
    public class WinApplication : XafApplication
    {
    }
}
