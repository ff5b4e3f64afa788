// Stand-in for the controllers and frames of DevExpress.ExpressApp (application framework): a frame
// creates every registered controller for its view; a view controller is active when its target
// type, view type, view id and nesting fit and its Active list holds, and it activates without throwing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.Utils;

namespace DevExpress.ExpressApp
{
    public class Controller : Component
    {
        readonly List<ActionBase> actions = new List<ActionBase>();
        public BoolList Active { get; } = new BoolList();
        public XafApplication Application { get; internal set; }
        public Frame Frame { get; internal set; }
        public IList<ActionBase> Actions { get { return actions; } }

        public void RegisterActions(params ActionBase[] list)
        {
            foreach (ActionBase a in list) if (!actions.Contains(a)) { actions.Add(a); a.Controller = this; }
        }

        public void RegisterActions(IContainer container)
        {
            if (container != null) RegisterActions(container.Components.OfType<ActionBase>().ToArray());
        }

        protected virtual void OnActivated() { }
        protected virtual void OnDeactivated() { }
        internal virtual bool Fits() { return true; }

        /// <summary>
        /// Only OnActivated runs here, whereas XAF's controller also raises its Activated event.
        /// </summary>
        internal void Activate() { OnActivated(); }
        internal void Deactivate() { OnDeactivated(); }
        internal void AssignFrame(Frame frame) { Frame = frame; Application = frame.Application; }
        internal virtual void ControlsCreated() { }
    }

    public class ViewController : Controller
    {
        public View View { get { return Frame?.View; } }
        public IObjectSpace ObjectSpace { get { return View?.ObjectSpace; } }
        public ViewType TargetViewType { get; set; } = ViewType.Any;
        public string TargetViewId { get; set; }
        public Type TargetObjectType { get; set; }
        public Nesting TargetViewNesting { get; set; } = Nesting.Any;
        public Type TypeOfView { get; set; }
        protected virtual void OnViewControlsCreated() { }

        internal override bool Fits()
        {
            View v = View;
            if (v == null || !Active) return false;
            if (TargetViewType == ViewType.ListView && !(v is ListView)) return false;
            if (TargetViewType == ViewType.DetailView && !(v is DetailView)) return false;
            if (TypeOfView != null && !TypeOfView.IsInstanceOfType(v)) return false;
            if (!string.IsNullOrEmpty(TargetViewId) && !TargetViewId.Split(';', ',').Select(s => s.Trim()).Contains(v.Id)) return false;
            if (TargetObjectType != null && !(v is ObjectView && TargetObjectType.IsAssignableFrom(((ObjectView)v).ObjectTypeInfo.Type))) return false;
            if (TargetViewNesting == Nesting.Root && !v.IsRoot) return false;
            if (TargetViewNesting == Nesting.Nested && v.IsRoot) return false;
            return true;
        }

        internal override void ControlsCreated() { OnViewControlsCreated(); }
    }

    public class WindowController : Controller
    {
        public Window Window { get { return Frame as Window; } }
    }

    public class Frame
    {
        readonly List<Controller> controllers = new List<Controller>();
        public Frame(XafApplication application) { Application = application; }
        public XafApplication Application { get; }
        public View View { get; private set; }
        public T GetController<T>() where T : Controller { return controllers.OfType<T>().FirstOrDefault(); }

        internal void AddControllers(IEnumerable<Controller> extra)
        {
            foreach (Controller c in extra) { controllers.Add(c); c.AssignFrame(this); }
        }

        /// <summary>Shows a view in this frame: every registered controller is made for it and the
        /// fitting ones are activated, then the view's controls and nested views are created.</summary>
        public void SetView(View view)
        {
            foreach (Controller c in controllers.Where(c => c.Active.Contains("FitsView") && c.Active["FitsView"])) c.Deactivate();
            // Each view change discards every non-window controller and creates fresh instances of
            // all registered types, whereas an XAF frame creates its controllers once and
            // reactivates them for the next view.
            controllers.RemoveAll(c => !(c is WindowController));
            View = view;
            if (view == null) return;
            view.Frame = this;
            foreach (Type t in Application.ControllerTypes)
            {
                var c = (Controller)Activator.CreateInstance(t);
                controllers.Add(c);
                c.AssignFrame(this);
            }
            var active = new List<Controller>();
            foreach (Controller c in controllers)
            {
                if (!c.Fits()) { c.Active.SetItemValue("FitsView", false); continue; }
                c.Active.SetItemValue("FitsView", true);
                // A controller that throws while activating stays inactive; the others go on.
                try { c.Activate(); active.Add(c); }
                catch (Exception e) { c.Active.SetItemValue("FitsView", false); Shell.WriteError(e); }
            }
            view.CreateControls();
            foreach (Controller c in active) if (c.Active) c.ControlsCreated();
            var dv = view as DetailView;
            if (dv != null) foreach (ListPropertyEditor e in dv.Items) e.Create(Application);
        }

        /// <summary>The actions that can run now: active, fitting the view and its selection.</summary>
        public IEnumerable<ActionBase> ActiveActions
        {
            get
            {
                foreach (Controller c in controllers.Where(c => c.Active || c is WindowController))
                    foreach (ActionBase a in c.Actions.Where(a => a.Fits(View))) yield return a;
            }
        }
    }

    public class Window : Frame
    {
        public Window(XafApplication application) : base(application) { }
    }
}

namespace DevExpress.ExpressApp.SystemModule
{
    public class DialogController : WindowController
    {
        public DialogController()
        {
            AcceptAction = new SimpleAction(this, "DialogOK", "PopupActions") { Caption = "OK" };
            CancelAction = new SimpleAction(this, "DialogCancel", "PopupActions") { Caption = "Cancel" };
        }
        public SimpleAction AcceptAction { get; }
        public SimpleAction CancelAction { get; }
        public bool SaveOnAccept { get; set; } = true;

        internal void Accept()
        {
            if (SaveOnAccept && Window?.View?.ObjectSpace != null && Window.View is DetailView) Window.View.ObjectSpace.CommitChanges();
            AcceptAction.DoExecute();
        }

        internal void CancelDialog() { CancelAction.DoExecute(); }
    }
}
