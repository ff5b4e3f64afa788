using System;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A multi-year query scheme (往年查询方案): the class it reads and how its result is built.
    /// </summary>
    public class ZPPUBWNCXFA : ZPPLiteBase
    {
        private string _ObjectTypeName;
        private EnumWNCXFXType _FXType;
        public ZPPUBWNCXFA(Session session) : base(session) { }

        /// <summary>The class named by ObjectTypeName; null when the program has no such class.</summary>
        [NonPersistent]
        public Type ObjectType { get { return ZPUtilsEnum.ZPGetStrType_Pro(ObjectTypeName); } }
        public string ObjectTypeName { get { return _ObjectTypeName; } set { SetPropertyValue<string>("ObjectTypeName", ref _ObjectTypeName, value); } }
        public EnumWNCXFXType FXType { get { return _FXType; } set { SetPropertyValue<EnumWNCXFXType>("FXType", ref _FXType, value); } }
    }
}
