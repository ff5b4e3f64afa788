// Stand-in for DevExpress.ExpressApp.Actions (application framework): simple and single-choice
// actions with an Active list; DoExecute raises Execute with the view's current and selected objects.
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
        public bool this[string key] { get { bool v; return !items.TryGetValue(key, out v) || v; } set { SetItemValue(key, value); } }
        public void SetItemValue(string key, bool value) { items[key] = value; }
        public bool Contains(string key) { return items.ContainsKey(key); }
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

    public class ActionBaseEventArgs : EventArgs
    {
        /// <summary>
        /// The action argument is dropped here, whereas DevExpress's ActionBaseEventArgs exposes it
        /// through an Action property.
        /// </summary>
        public ActionBaseEventArgs(ActionBase action) { ShowViewParameters = new ShowViewParameters(); }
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
        public ViewType TargetViewType { get; set; } = ViewType.Any;
        public Type TypeOfView { get; set; }
        public object Tag { get; set; }
        public string Shortcut { get; set; }
        public ActionItemPaintStyle PaintStyle { get; set; }
        public SelectionDependencyType SelectionDependencyType { get; set; }
        public BoolList Active { get; } = new BoolList();
        public Controller Controller { get; internal set; }

        /// <summary>Whether the action fits the view: its own view filters and the selection it needs.</summary>
        public bool Fits(View view)
        {
            // TargetViewType and TargetObjectsCriteria are stored but not consulted here. In XAF
            // an action is also deactivated by its target view type and disabled by its
            // target-objects criteria.
            if (!Active) return false;
            if (view == null) return true;
            if (TargetViewId != null && TargetViewId.Length > 0 && !TargetViewId.Split(';', ',').Select(s => s.Trim()).Contains(view.Id)) return false;
            if (TypeOfView != null && !TypeOfView.IsInstanceOfType(view)) return false;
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

        /// <summary>Runs the action from the shell with the data of a choice item or a parameter.</summary>
        public abstract void DoExecuteFromShell(string argument);
    }

    public class SimpleAction : ActionBase
    {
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
        }

        public override void DoExecuteFromShell(string argument) { DoExecute(); }
    }

    public class ChoiceActionItem
    {
        public ChoiceActionItem() { Items = new ChoiceActionItemCollection(); }
        public string Id { get; set; }
        public string Caption { get; set; }
        public object Data { get; set; }
        public string ImageName { get; set; }
        public string ToolTip { get; set; }
        public string Shortcut { get; set; }
        public bool BeginGroup { get; set; }
        public BoolList Active { get; } = new BoolList();
        public ChoiceActionItemCollection Items { get; }
        public override string ToString() { return Caption; }
    }

    public class ChoiceActionItemCollection : List<ChoiceActionItem>
    {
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
        public SingleChoiceAction(IContainer container) : base(container) { }
        public ChoiceActionItemCollection Items { get; } = new ChoiceActionItemCollection();
        public SingleChoiceActionItemType ItemType { get; set; }
        public bool ShowItemsOnClick { get; set; }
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
            View v = View;
            var args = new SingleChoiceActionExecuteEventArgs(this, v?.CurrentObject, v == null ? new ArrayList() : v.SelectedObjects, item);
            Execute?.Invoke(this, args);
            Shell.ShowFromArgs(args.ShowViewParameters, this);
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
}
