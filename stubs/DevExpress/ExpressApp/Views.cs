// Stand-in for the views of DevExpress.ExpressApp (application framework): list and detail views
// over an object space. A view id names its object type by its prefix.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp.DC;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Model;
using DevExpress.ExpressApp.Utils;

namespace DevExpress.ExpressApp
{
    public enum ViewType { Any, ListView, DetailView }
    public enum Nesting { Any, Root, Nested }

    /// <summary>The model node of a view. There are no model files, so no view carries a custom
    /// model value: each one read is its type's default.</summary>
    public class ModelNode : IModelObjectView
    {
        public T GetValue<T>(string name) { return default(T); }
    }

    public abstract class View : IDisposable
    {
        object current;
        protected View(string id, IObjectSpace objectSpace, bool isRoot)
        {
            Id = id; ObjectSpace = objectSpace; IsRoot = isRoot;
            Caption = id;
            Model = new ModelNode();
        }
        public string Id { get; }
        public ITypeInfo ObjectTypeInfo { get; protected set; }
        public string Caption { get; set; }
        public IObjectSpace ObjectSpace { get; }
        public bool IsRoot { get; }
        public ModelNode Model { get; }
        public BoolList AllowEdit { get; } = new BoolList();
        public bool IsControlCreated { get; private set; }
        public Frame Frame { get; internal set; }
        public object Tag { get; set; }
        /// <summary>The product's extension of the view: where its window is placed.</summary>
        public EnumViewWZ ViewWZ { get; set; }
        public virtual object CurrentObject { get { return current; } set { current = value; } }
        public virtual IList SelectedObjects { get { return current == null ? new ArrayList() : new ArrayList { current }; } }

        internal void CreateControls()
        {
            if (IsControlCreated) return;
            OnCreateControls();
            IsControlCreated = true;
        }
        protected virtual void OnCreateControls() { }
        public void Close() { Shell.CloseView(this); }
        public void Refresh() { ObjectSpace.Refresh(); }
        /// <summary>
        /// Disposing a view does nothing in this stub, whereas an XAF view releases its editors and
        /// controls when disposed.
        /// </summary>
        public virtual void Dispose() { }
    }

    public abstract class ObjectView : View
    {
        protected ObjectView(string id, IObjectSpace objectSpace, Type objectType, bool isRoot) : base(id, objectSpace, isRoot)
        {
            ObjectTypeInfo = XafTypesInfo.Instance.FindTypeInfo(objectType);
        }
    }

    public abstract class CompositeView : ObjectView
    {
        protected CompositeView(string id, IObjectSpace objectSpace, Type objectType, bool isRoot) : base(id, objectSpace, objectType, isRoot) { }
    }

    public class DetailView : CompositeView
    {
        readonly List<ListPropertyEditor> nested = new List<ListPropertyEditor>();
        public DetailView(string id, IObjectSpace objectSpace, object obj, bool isRoot)
            : base(id, objectSpace, obj.GetType(), isRoot) { CurrentObject = obj; }
        public ViewEditMode ViewEditMode { get; set; } = ViewEditMode.Edit;
        public IList<ListPropertyEditor> Items { get { return nested; } }
        public IList<T> GetItems<T>() { return nested.OfType<T>().ToList(); }
        public ViewItem FindItem(string id) { return nested.FirstOrDefault(n => n.PropertyName == id); }

        /// <summary>Each collection member becomes a nested list view in a frame of its own.</summary>
        protected override void OnCreateControls()
        {
            foreach (IMemberInfo m in ObjectTypeInfo.Members.Where(m => m.IsList && m.IsVisible && m.ListElementType != null))
                nested.Add(new ListPropertyEditor(this, m));
        }
    }

    public class ListPropertyEditor : PropertyEditor
    {
        readonly DetailView owner;
        readonly IMemberInfo member;
        internal ListPropertyEditor(DetailView owner, IMemberInfo member) : base(owner) { this.owner = owner; this.member = member; }
        public string PropertyName { get { return member.Name; } }
        public override string Caption { get { return base.Caption ?? member.DisplayName; } set { base.Caption = value; } }
        public Frame Frame { get; private set; }
        public ListView ListView { get { return Frame == null ? null : (ListView)Frame.View; } }
        public event EventHandler<EventArgs> ControlCreated;

        internal void Create(XafApplication app)
        {
            var source = new PropertyCollectionSource(owner.ObjectSpace, owner.CurrentObject, member);
            // A nested list's id is <owner>_<member>_ListView, the owner named as in view ids.
            var view = new ListView(Shell.ViewIdName(owner.ObjectTypeInfo.Type) + "_" + member.Name + "_ListView", source, false);
            Frame = new NestedFrame(app, this);
            Frame.SetView(view);
            ControlCreated?.Invoke(this, EventArgs.Empty);
        }
    }

    public abstract class CollectionSourceBase
    {
        protected CollectionSourceBase(IObjectSpace objectSpace, Type objectType)
        {
            ObjectSpace = objectSpace; ObjectTypeInfo = XafTypesInfo.Instance.FindTypeInfo(objectType);
        }
        public IObjectSpace ObjectSpace { get; }
        public ITypeInfo ObjectTypeInfo { get; }
        public Type ObjectType { get { return ObjectTypeInfo.Type; } }
        public Dictionary<string, CriteriaOperator> Criteria { get; } = new Dictionary<string, CriteriaOperator>();
        public List<DevExpress.Xpo.SortProperty> Sorting { get; } = new List<DevExpress.Xpo.SortProperty>();
        public abstract IList List { get; }
        public virtual void Reload() { }
        protected CriteriaOperator CombinedCriteria { get { return CriteriaOperator.And(Criteria.Values.ToArray()); } }
    }

    public class CollectionSource : CollectionSourceBase
    {
        public CollectionSource(IObjectSpace objectSpace, Type objectType) : base(objectSpace, objectType) { }
        DevExpress.Xpo.XPCollection collection;
        /// <summary>The collection behind the source; once asked for, the list is its objects.</summary>
        public object Collection
        {
            get { return collection ?? (collection = new DevExpress.Xpo.XPCollection(((ExpressApp.Xpo.XPObjectSpace)ObjectSpace).Session, ObjectType, CombinedCriteria)); }
        }
        public void Add(object obj) { ((DevExpress.Xpo.XPCollection)Collection).Add(obj); }
        /// <summary>Reads the collection behind the source anew.</summary>
        public override void Reload() { collection?.Reload(); }
        public override IList List
        {
            get
            {
                if (collection != null) return DevExpress.Xpo.Session.Sort(collection.Cast<object>().ToList(), new DevExpress.Xpo.SortingCollection(Sorting.ToArray()));
                var xos = (ExpressApp.Xpo.XPObjectSpace)ObjectSpace;
                return DevExpress.Xpo.Session.Sort(xos.Session.Query(ObjectType, CombinedCriteria, null, 0), new DevExpress.Xpo.SortingCollection(Sorting.ToArray()));
            }
        }
    }

    public class PropertyCollectionSource : CollectionSourceBase
    {
        object master;
        public PropertyCollectionSource(IObjectSpace objectSpace, object masterObject, IMemberInfo memberInfo)
            : base(objectSpace, memberInfo.ListElementType) { master = masterObject; MemberInfo = memberInfo; }
        public IMemberInfo MemberInfo { get; }
        public object MasterObject { get { return master; } set { master = value; MasterObjectChanged?.Invoke(this, EventArgs.Empty); } }
        public event EventHandler MasterObjectChanged;
        public override IList List
        {
            get
            {
                if (master == null) return new ArrayList();
                var ev = new Data.Filtering.Helpers.ExpressionEvaluator(CombinedCriteria);
                return ((IEnumerable)MemberInfo.GetValue(master)).Cast<object>().Where(ev.Fit).ToList();
            }
        }
    }

    public class ListEditor
    {
        internal ListEditor(ListView view)
        {
            var grid = new XtraGrid.GridControl();
            var gv = (XtraGrid.Views.Grid.GridView)grid.FocusedView;
            foreach (IMemberInfo m in view.ObjectTypeInfo.Members.Where(m => m.IsVisible && !m.IsList))
            {
                var hidden = m.FindAttribute<Persistent.Base.VisibleInListViewAttribute>();
                gv.Columns.Add(new XtraGrid.Columns.GridColumn { FieldName = m.Name, Caption = m.DisplayName, Visible = hidden == null || hidden.Visible });
            }
            Control = grid;
        }
        public object Control { get; }
        public bool AllowEdit { get; set; } = true;
    }

    public class ListView : ObjectView
    {
        IList selected = new ArrayList();
        public ListView(string id, CollectionSourceBase collectionSource, bool isRoot)
            : base(id, collectionSource.ObjectSpace, collectionSource.ObjectType, isRoot) { CollectionSource = collectionSource; }
        public CollectionSourceBase CollectionSource { get; }
        ListEditor editor;
        public ListEditor Editor { get { return editor ?? (editor = new ListEditor(this)); } }
        public IList Objects { get { return CollectionSource.List; } }
        /// <summary>
        /// Nothing in this stub raises ProcessSelectedItem, whereas an XAF list view raises it when
        /// a user opens the selected row, for example by double-clicking it.
        /// </summary>
        public event EventHandler ProcessSelectedItem;
        public override IList SelectedObjects { get { return selected; } }
        public void Select(IList objects) { selected = objects; CurrentObject = objects.Count > 0 ? objects[0] : null; }
        protected override void OnCreateControls() { var e = Editor; }
    }
}
