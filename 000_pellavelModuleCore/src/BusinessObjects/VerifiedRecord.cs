using System;
using System.ComponentModel;
using DevExpress.Xpo;
using DevExpress.ExpressApp.Model;

namespace pellavel.Module
{
    /// <summary>
    /// A check before a dangerous operation (安全校验): the user must type the shown code (JYSJ)
    /// into LRSJ.
    /// </summary>
    [System.ComponentModel.DisplayName("安全校验")]
    [DefaultProperty("JYSJ")]
    [Persistent("ZPPUBAQJY")]
    public class VerifiedRecord : ZPPLiteBase
    {
        private string _JYSJ;
        private string _LRSJ;
        public VerifiedRecord(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("校验码")]
        [ModelDefault("AllowEdit", "False")]
        public string JYSJ { get { return _JYSJ; } set { SetPropertyValue<string>("JYSJ", ref _JYSJ, value); } }
        [System.ComponentModel.DisplayName("请输入校验码")]
        public string LRSJ { get { return _LRSJ; } set { SetPropertyValue<string>("LRSJ", ref _LRSJ, value); } }

        /// <summary>A new check shows a random four-digit code.</summary>
        public override void AfterConstruction()
        {
            base.AfterConstruction();
            JYSJ = new Random().Next(1000, 10000).ToString();
        }
    }
}
