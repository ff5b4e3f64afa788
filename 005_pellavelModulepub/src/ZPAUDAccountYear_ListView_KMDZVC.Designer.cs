namespace pellavel.Module.pub
{
    partial class ZPAUDAccountYear_ListView_KMDZVC
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
        }

        #endregion
    }
}
