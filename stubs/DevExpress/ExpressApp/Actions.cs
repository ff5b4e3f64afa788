// Stand-in for DevExpress.ExpressApp.Actions (application framework): actions with Active and
// Enabled lists; DoExecute raises Execute with the view's current and selected objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.ExpressApp.Templates;
using DevExpress.ExpressApp.SystemModule;

namespace DevExpress.ExpressApp.Utils
{
    /// <summary>A named list of flags; the whole is true while every flag is true.</summary>
    public class BoolList
    {
        readonly Dictionary<string, bool> items = new Dictionary<string, bool>();
        public event EventHandler<EventArgs> Changed;
        public bool this[string key] { get { bool v; return !items.TryGetValue(key, out v) || v; } set { SetItemValue(key, value); } }
        public void SetItemValue(string key, bool value) { items[key] = value; Changed?.Invoke(this, EventArgs.Empty); }
        public void RemoveItem(string key) { items.Remove(key); }
        public void Clear() { items.Clear(); }
        public bool Contains(string key) { return items.ContainsKey(key); }
        public IEnumerable<string> GetKeys() { return items.Keys.ToList(); }
        public bool ResultValue { get { return items.Values.All(v => v); } }
        public static implicit operator bool(BoolList list) { return list.ResultValue; }
        public override string ToString() { return string.Join(", ", items.Where(i => !i.Value).Select(i => i.Key)); }
    }
}

namespace DevExpress.ExpressApp.Actions
{
    using DevExpress.ExpressApp.Utils;

    public enum SelectionDependencyType { Independent, RequireSingleObject, RequireMultipleObjects }
    public enum SingleChoiceActionItemType { ItemIsMode, ItemIsOperation }
    public enum ActionMeaning { Unknown, Accept, Cancel }

    public class ActionBaseEventArgs : EventArgs
    {
        public ActionBaseEventArgs(ActionBase action) { Action = action; ShowViewParameters = new ShowViewParameters(); }
        public ActionBase Action { get; }
        public ShowViewParameters ShowViewParameters { get; }
    }

    public class SimpleActionExecuteEventArgs : ActionBaseEventArgs
    {
        public SimpleActionExecuteEventArgs(ActionBase action, object currentObject, IList selectedObjects) : base(action)
        {
            CurrentObject = currentObject; SelectedObjects = selectedObjects;
        }
        public object CurrentObject { get; }
        public IList SelectedObjects { get; }
    }

    public delegate void SimpleActionExecuteEventHandler(object sender, SimpleActionExecuteEventArgs e);

    public abstract class ActionBase : Component
    {
        protected ActionBase() { }
        protected ActionBase(IContainer container) { container?.Add(this); }
        protected ActionBase(Controller owner, string id, string category) { Id = id; Category = category; owner?.RegisterActions(this); }

        public string Id { get; set; }
        public string Caption { get; set; }
        public string Category { get; set; }
        public string ImageName { get; set; }
        public string ToolTip { get; set; }
        public string ConfirmationMessage { get; set; }
        public string TargetViewId { get; set; }
        public string TargetObjectsCriteria { get; set; }
        public TargetObjectsCriteriaMode TargetObjectsCriteriaMode { get; set; }
        public Type TargetObjectType { get; set; }
        public ViewType TargetViewType { get; set; } = ViewType.Any;
        public Nesting TargetViewNesting { get; set; } = Nesting.Any;
        public Type TypeOfView { get; set; }
        public object Tag { get; set; }
        public string Shortcut { get; set; }
        public ActionItemPaintStyle PaintStyle { get; set; }
        public SelectionDependencyType SelectionDependencyType { get; set; }
        public ActionMeaning ActionMeaning { get; set; }
        public BoolList Active { get; } = new BoolList();
        public BoolList Enabled { get; } = new BoolList();
        public Controller Controller { get; internal set; }
        public IList SelectionContext { get; set; }
        public event EventHandler<EventArgs> Executed;

        /// <summary>Whether the action fits the view: its own view filters and the selection it needs.</summary>
        public bool Fits(View view)
        {
            if (!Active || !Enabled) return false;
            if (view == null) return true;
            if (TargetViewId != null && TargetViewId.Length > 0 && !TargetViewId.Split(';', ',').Select(s => s.Trim()).Contains(view.Id)) return false;
            if (TypeOfView != null && !TypeOfView.IsInstanceOfType(view)) return false;
            if (TargetObjectType != null && !(view is ObjectView && TargetObjectType.IsAssignableFrom(((ObjectView)view).ObjectTypeInfo.Type))) return false;
            int n = view.SelectedObjects.Count;
            if (SelectionDependencyType == SelectionDependencyType.RequireSingleObject && n != 1) return false;
            if (SelectionDependencyType == SelectionDependencyType.RequireMultipleObjects && n == 0) return false;
            return true;
        }

        protected View View { get { var c = Controller as ViewController; return c != null ? c.View : Controller?.Frame?.View; } }

        protected bool Confirm()
        {
            return string.IsNullOrEmpty(ConfirmationMessage) || Shell.AskYesNo(ConfirmationMessage);
        }

        protected void RaiseExecuted() { Executed?.Invoke(this, EventArgs.Empty); }

        /// <summary>Runs the action from the shell with the data of a choice item or a parameter.</summary>
        public abstract void DoExecuteFromShell(string argument);
    }

    public class SimpleAction : ActionBase
    {
        public SimpleAction() { }
        public SimpleAction(IContainer container) : base(container) { }
        public SimpleAction(Controller owner, string id, string category) : base(owner, id, category) { }
        public event SimpleActionExecuteEventHandler Execute;

        public void DoExecute()
        {
            if (!Confirm()) return;
            View v = View;
            var args = new SimpleActionExecuteEventArgs(this, v?.CurrentObject, v == null ? new ArrayList() : v.SelectedObjects);
            Execute?.Invoke(this, args);
            Shell.ShowFromArgs(args.ShowViewParameters, this);
            RaiseExecuted();
        }

        public override void DoExecuteFromShell(string argument) { DoExecute(); }
    }

    public class ChoiceActionItem
    {
        public ChoiceActionItem() { Items = new ChoiceActionItemCollection(); }
        public ChoiceActionItem(string caption, object data) : this() { Caption = caption; Data = data; }
        public ChoiceActionItem(string id, string caption, object data) : this(caption, data) { Id = id; }
        public string Id { get; set; }
        public string Caption { get; set; }
        public object Data { get; set; }
        public string ImageName { get; set; }
        public string ToolTip { get; set; }
        public string Shortcut { get; set; }
        public bool BeginGroup { get; set; }
        public BoolList Active { get; } = new BoolList();
        public BoolList Enabled { get; } = new BoolList();
        public ChoiceActionItemCollection Items { get; }
        public override string ToString() { return Caption; }
    }

    public class ChoiceActionItemCollection : List<ChoiceActionItem>
    {
        public ChoiceActionItem FindItemByID(string id) { return Flatten(this).FirstOrDefault(i => i.Id == id); }
        internal static IEnumerable<ChoiceActionItem> Flatten(IEnumerable<ChoiceActionItem> items)
        {
            foreach (var i in items) { yield return i; foreach (var c in Flatten(i.Items)) yield return c; }
        }
    }

    public class SingleChoiceActionExecuteEventArgs : SimpleActionExecuteEventArgs
    {
        public SingleChoiceActionExecuteEventArgs(ActionBase action, object currentObject, IList selected, ChoiceActionItem item)
            : base(action, currentObject, selected) { SelectedChoiceActionItem = item; }
        public ChoiceActionItem SelectedChoiceActionItem { get; }
    }

    public delegate void SingleChoiceActionExecuteEventHandler(object sender, SingleChoiceActionExecuteEventArgs e);

    public class SingleChoiceAction : ActionBase
    {
        public SingleChoiceAction() { }
        public SingleChoiceAction(IContainer container) : base(container) { }
        public SingleChoiceAction(Controller owner, string id, string category) : base(owner, id, category) { }
        public ChoiceActionItemCollection Items { get; } = new ChoiceActionItemCollection();
        public SingleChoiceActionItemType ItemType { get; set; }
        public bool ShowItemsOnClick { get; set; }
        public bool EmptyItemsBehavior { get; set; }
        public DefaultItemMode DefaultItemMode { get; set; }
        public ChoiceActionItem SelectedItem { get; set; }
        public event SingleChoiceActionExecuteEventHandler Execute;

        public ChoiceActionItem FindItemByCaptionPath(string captionPath)
        {
            IEnumerable<ChoiceActionItem> level = Items;
            ChoiceActionItem found = null;
            foreach (string part in captionPath.Split('/'))
            {
                found = level.FirstOrDefault(i => i.Caption == part);
                if (found == null) return null;
                level = found.Items;
            }
            return found;
        }

        public void DoExecute(ChoiceActionItem item)
        {
            if (!Confirm()) return;
            SelectedItem = item;
            View v = View;
            var args = new SingleChoiceActionExecuteEventArgs(this, v?.CurrentObject, v == null ? new ArrayList() : v.SelectedObjects, item);
            Execute?.Invoke(this, args);
            Shell.ShowFromArgs(args.ShowViewParameters, this);
            RaiseExecuted();
        }

        public override void DoExecuteFromShell(string argument)
        {
            var all = ChoiceActionItemCollection.Flatten(Items).ToList();
            ChoiceActionItem item = all.FirstOrDefault(i => Convert.ToString(i.Data) == argument)
                ?? all.FirstOrDefault(i => i.Caption == argument) ?? all.FirstOrDefault(i => i.Id == argument);
            if (item == null) { Shell.WriteLine("No item '" + argument + "' in " + Id); return; }
            DoExecute(item);
        }
    }

    public enum DefaultItemMode { FirstActiveItem, LastExecutedItem }

    public class CustomizePopupWindowParamsEventArgs : EventArgs
    {
        public CustomizePopupWindowParamsEventArgs(XafApplication application) { Application = application; DialogController = new DialogController(); }
        public XafApplication Application { get; }
        public View View { get; set; }
        public DialogController DialogController { get; set; }
        public TemplateContext Context { get; set; }
        public bool Maximized { get; set; }
    }

    public class PopupWindowShowActionExecuteEventArgs : SimpleActionExecuteEventArgs
    {
        public PopupWindowShowActionExecuteEventArgs(ActionBase action, object current, IList selected, Window popupWindow)
            : base(action, current, selected) { PopupWindow = popupWindow; }
        public Window PopupWindow { get; }
        public View PopupWindowView { get { return PopupWindow.View; } }
        public IList PopupWindowViewSelectedObjects { get { return PopupWindow.View.SelectedObjects; } }
        public object PopupWindowViewCurrentObject { get { return PopupWindow.View.CurrentObject; } }
        public bool CanCloseWindow { get; set; } = true;
    }

    public delegate void CustomizePopupWindowParamsEventHandler(object sender, CustomizePopupWindowParamsEventArgs e);
    public delegate void PopupWindowShowActionExecuteEventHandler(object sender, PopupWindowShowActionExecuteEventArgs e);

    public class PopupWindowShowAction : ActionBase
    {
        public PopupWindowShowAction() { }
        public PopupWindowShowAction(IContainer container) : base(container) { }
        public PopupWindowShowAction(Controller owner, string id, string category) : base(owner, id, category) { }
        public string AcceptButtonCaption { get; set; }
        public string CancelButtonCaption { get; set; }
        public event CustomizePopupWindowParamsEventHandler CustomizePopupWindowParams;
        public event PopupWindowShowActionExecuteEventHandler Execute;
        public event EventHandler Cancel;

        public override void DoExecuteFromShell(string argument)
        {
            if (!Confirm()) return;
            var app = Controller.Application;
            var p = new CustomizePopupWindowParamsEventArgs(app);
            CustomizePopupWindowParams?.Invoke(this, p);
            if (p.View == null) return;
            View owner = View;
            var dc = p.DialogController ?? new DialogController();
            dc.AcceptAction.Execute += (s, e) =>
            {
                var args = new PopupWindowShowActionExecuteEventArgs(this, owner?.CurrentObject, owner == null ? new ArrayList() : owner.SelectedObjects, dc.Window);
                Execute?.Invoke(this, args);
            };
            dc.CancelAction.Execute += (s, e) => Cancel?.Invoke(this, EventArgs.Empty);
            var svp = new ShowViewParameters(p.View) { TargetWindow = TargetWindow.NewModalWindow };
            svp.Controllers.Add(dc);
            app.ShowViewStrategy.ShowView(svp, new ShowViewSource(Controller.Frame, this));
        }
    }

    public class ParametrizedActionExecuteEventArgs : SimpleActionExecuteEventArgs
    {
        public ParametrizedActionExecuteEventArgs(ActionBase action, object current, IList selected, object parameterCurrentValue)
            : base(action, current, selected) { ParameterCurrentValue = parameterCurrentValue; }
        public object ParameterCurrentValue { get; }
    }

    public delegate void ParametrizedActionExecuteEventHandler(object sender, ParametrizedActionExecuteEventArgs e);

    public class ParametrizedAction : ActionBase
    {
        public ParametrizedAction() { }
        public ParametrizedAction(IContainer container) : base(container) { }
        public ParametrizedAction(Controller owner, string id, string category, Type valueType) : base(owner, id, category) { ValueType = valueType; }
        public Type ValueType { get; set; } = typeof(string);
        public string NullValuePrompt { get; set; }
        public object Value { get; set; }
        public event ParametrizedActionExecuteEventHandler Execute;

        public void DoExecute(object value)
        {
            if (!Confirm()) return;
            Value = value;
            View v = View;
            var args = new ParametrizedActionExecuteEventArgs(this, v?.CurrentObject, v == null ? new ArrayList() : v.SelectedObjects, value);
            Execute?.Invoke(this, args);
            Shell.ShowFromArgs(args.ShowViewParameters, this);
            RaiseExecuted();
        }

        public override void DoExecuteFromShell(string argument)
        {
            DoExecute(DevExpress.Xpo.Session.ConvertTo(argument, ValueType));
        }
    }
}
