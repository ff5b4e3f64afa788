namespace pellavel.Module
{
    /// <summary>
    /// The registration of the installation (注册信息) as the application server gives it: where
    /// the main data is kept.
    /// </summary>
    public class ZPPUBSignClass
    {
        private EnumDataZHMode _MainDataZHMode;
        private bool _ISSBNCQM;
        private EnumAudPZCCMode _AudPZCCMode;

        /// <summary>Where the main data is kept.</summary>
        public EnumDataZHMode MainDataZHMode { get { return _MainDataZHMode; } set { _MainDataZHMode = value; } }

        /// <summary>Whether reports show the reported (上报) opening and closing figures.</summary>
        public bool ISSBNCQM { get { return _ISSBNCQM; } set { _ISSBNCQM = value; } }

        /// <summary>How sampled records are kept; Templet lets users check them off.</summary>
        public EnumAudPZCCMode AudPZCCMode { get { return _AudPZCCMode; } set { _AudPZCCMode = value; } }
        private EnumXAFYesNo _ISTaoDaED;
        /// <summary>Whether a print-fill document is downloaded (Yes) rather than saved on the server.</summary>
        public EnumXAFYesNo ISTaoDaED { get { return _ISTaoDaED; } set { _ISTaoDaED = value; } }
    }
}
