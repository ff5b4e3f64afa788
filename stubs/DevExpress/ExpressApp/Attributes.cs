// Stand-in for the attributes of DevExpress.ExpressApp (application framework) and
// DevExpress.Persistent.Base that the classes carry; the shell reads captions and visibility.
using System;

namespace DevExpress.ExpressApp.Model
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ModelDefaultAttribute : Attribute
    {
        /// <summary>
        /// Both arguments are dropped here, unlike XAF, where they set the default of a model
        /// property.
        /// </summary>
        public ModelDefaultAttribute(string propertyName, string propertyValue) { }
    }
}

namespace DevExpress.ExpressApp.ConditionalAppearance
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true)]
    public sealed class AppearanceAttribute : Attribute
    {
        /// <summary>
        /// The id is dropped here, unlike XAF, which keeps it as the rule's Id.
        /// </summary>
        public AppearanceAttribute(string id) { }
        public string TargetItems { get; set; }
        public int Priority { get; set; }
        public string BackColor { get; set; }
        public string FontColor { get; set; }
        public string Criteria { get; set; }
    }
}

namespace DevExpress.Persistent.Base
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class ImageNameAttribute : Attribute
    {
        public ImageNameAttribute(string imageName) { }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IndexAttribute : Attribute
    {
        public IndexAttribute(int index) { Index = index; }
        public int Index { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class VisibleInListViewAttribute : Attribute
    {
        public VisibleInListViewAttribute(bool visible) { Visible = visible; }
        public bool Visible { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class VisibleInDetailViewAttribute : Attribute
    {
        public VisibleInDetailViewAttribute(bool visible) { }
    }
}

namespace DevExpress.ExpressApp.Templates
{
    public enum ActionItemPaintStyle { Default, Image, CaptionAndImage }
}

namespace DevExpress.ExpressApp
{
    public enum TemplateContext { View, PopupWindow }
}

namespace DevExpress.Data
{
    public enum SummaryItemType { Sum, None }
}
