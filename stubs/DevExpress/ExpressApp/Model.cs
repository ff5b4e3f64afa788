// Stand-in for DevExpress.ExpressApp.Model (application framework): the model node interfaces of
// a view, through which code reads custom model values by name.
namespace DevExpress.ExpressApp.Model
{
    public interface IModelNode
    {
        T GetValue<T>(string name);
    }

    public interface IModelView : IModelNode { }

    public interface IModelObjectView : IModelView { }
}
