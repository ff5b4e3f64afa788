using System;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;

namespace pellavel.Module.pub
{
    /// <summary>
    /// The controller of a non-persistent search class shown in a detail view. When the class works
    /// out its results in memory (ISupportMemQuery), its 查询 action runs DoSearch on the current object.
    /// </summary>
    public class ZPPUBShowNonPersistentDetailViewBaseVC<T> : ViewController
    {
        private readonly SimpleAction searchAction;

        public ZPPUBShowNonPersistentDetailViewBaseVC()
        {
            TargetObjectType = typeof(T);
            TargetViewType = ViewType.DetailView;
            searchAction = new SimpleAction(this, GetType().Name + "_Search_SimpleAction", "View");
            searchAction.Caption = "查询";
            searchAction.Execute += SearchAction_Execute;
        }

        protected override void OnActivated()
        {
            base.OnActivated();
            searchAction.Active.SetItemValue("ISupportMemQuery", typeof(ISupportMemQuery).IsAssignableFrom(typeof(T)));
        }

        private void SearchAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            ISupportMemQuery query = View.CurrentObject as ISupportMemQuery;
            if (query != null && query.DoSearch())
            {
                View.Refresh();
            }
        }
    }
}
