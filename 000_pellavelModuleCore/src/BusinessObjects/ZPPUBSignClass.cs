namespace pellavel.Module
{
    /// <summary>
    /// The registration of the installation (注册信息) as the application server gives it: where
    /// the main data is kept.
    /// </summary>
    public class ZPPUBSignClass
    {
        private EnumDataZHMode _MainDataZHMode;

        /// <summary>Where the main data is kept.</summary>
        public EnumDataZHMode MainDataZHMode { get { return _MainDataZHMode; } set { _MainDataZHMode = value; } }
    }
}
