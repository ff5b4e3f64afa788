// Stand-in for DevExpress.ExpressApp.Model (application framework): the model node interfaces of
// a view, through which code reads custom model values by name.
namespace DevExpress.ExpressApp.Model
{
    public interface IModelNode
    {
        T GetValue<T>(string name);
        void SetValue<T>(string name, T value);
    }

    public interface IModelView : IModelNode
    {
        string Id { get; set; }
        string Caption { get; set; }
    }

    public interface IModelObjectView : IModelView { }
}
