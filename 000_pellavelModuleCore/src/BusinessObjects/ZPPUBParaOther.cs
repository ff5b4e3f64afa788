/*
 * Stores one user's settings for the PLBG members and a mode enum. Most values come in pairs: a
 * bool whose name ends in BZ beside the value it goes with, such as PLBGZTMCBZ and PLBGZTMC. The
 * class sets no link between the two, so a value can be filled while its flag is false, and the
 * reverse. Nothing makes User unique, so one user may have several records.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A user's parameters for exports and imports between installations (其他参数).
    /// </summary>
    [System.ComponentModel.DisplayName("其他参数")]
    public class ZPPUBParaOther : ZPPLiteBase
    {
        /// <summary>
        /// A reference to the user object. PLBGBZR and PLBGFHR below are bare Guids instead: they
        /// are neither loaded nor checked, and they stay Guid.Empty until set.
        /// </summary>
        private ZPPUBMyUser _User;
        private EnumXAFDGBGMode _XAFDGBGMode;
        private bool _PLBGBZXXBZ;
        private bool _PLBGZTMCBZ;
        private string _PLBGZTMC;
        private bool _PLBGXMMCBZ;
        private string _PLBGXMMC;
        private bool _PLBGBZRBZ;
        private Guid _PLBGBZR;
        private bool _PLBGBZRQBZ;
        private DateTime _PLBGBZRQ;
        private bool _PLBGFHRBZ;
        private Guid _PLBGFHR;
        private bool _PLBGFHRQBZ;
        private DateTime _PLBGFHRQ;
        private bool _PLBGJZRQBZ;
        private string _PLBGJZRQ;
        public ZPPUBParaOther(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("用户")]
        public ZPPUBMyUser User { get { return _User; } set { SetPropertyValue<ZPPUBMyUser>("User", ref _User, value); } }

        public EnumXAFDGBGMode XAFDGBGMode { get { return _XAFDGBGMode; } set { SetPropertyValue<EnumXAFDGBGMode>("XAFDGBGMode", ref _XAFDGBGMode, value); } }
        /// <summary>
        /// The one flag here with no value of its own beside it.
        /// </summary>
        public bool PLBGBZXXBZ { get { return _PLBGBZXXBZ; } set { SetPropertyValue<bool>("PLBGBZXXBZ", ref _PLBGBZXXBZ, value); } }
        public bool PLBGZTMCBZ { get { return _PLBGZTMCBZ; } set { SetPropertyValue<bool>("PLBGZTMCBZ", ref _PLBGZTMCBZ, value); } }
        public string PLBGZTMC { get { return _PLBGZTMC; } set { SetPropertyValue<string>("PLBGZTMC", ref _PLBGZTMC, value); } }
        public bool PLBGXMMCBZ { get { return _PLBGXMMCBZ; } set { SetPropertyValue<bool>("PLBGXMMCBZ", ref _PLBGXMMCBZ, value); } }
        public string PLBGXMMC { get { return _PLBGXMMC; } set { SetPropertyValue<string>("PLBGXMMC", ref _PLBGXMMC, value); } }
        public bool PLBGBZRBZ { get { return _PLBGBZRBZ; } set { SetPropertyValue<bool>("PLBGBZRBZ", ref _PLBGBZRBZ, value); } }
        public Guid PLBGBZR { get { return _PLBGBZR; } set { SetPropertyValue<Guid>("PLBGBZR", ref _PLBGBZR, value); } }
        public bool PLBGBZRQBZ { get { return _PLBGBZRQBZ; } set { SetPropertyValue<bool>("PLBGBZRQBZ", ref _PLBGBZRQBZ, value); } }
        /// <summary>
        /// The DateTime values stay DateTime.MinValue until set, so the date alone does not show
        /// whether one was chosen.
        /// </summary>
        public DateTime PLBGBZRQ { get { return _PLBGBZRQ; } set { SetPropertyValue<DateTime>("PLBGBZRQ", ref _PLBGBZRQ, value); } }
        public bool PLBGFHRBZ { get { return _PLBGFHRBZ; } set { SetPropertyValue<bool>("PLBGFHRBZ", ref _PLBGFHRBZ, value); } }
        public Guid PLBGFHR { get { return _PLBGFHR; } set { SetPropertyValue<Guid>("PLBGFHR", ref _PLBGFHR, value); } }
        public bool PLBGFHRQBZ { get { return _PLBGFHRQBZ; } set { SetPropertyValue<bool>("PLBGFHRQBZ", ref _PLBGFHRQBZ, value); } }
        public DateTime PLBGFHRQ { get { return _PLBGFHRQ; } set { SetPropertyValue<DateTime>("PLBGFHRQ", ref _PLBGFHRQ, value); } }
        public bool PLBGJZRQBZ { get { return _PLBGJZRQBZ; } set { SetPropertyValue<bool>("PLBGJZRQBZ", ref _PLBGJZRQBZ, value); } }
        /// <summary>
        /// Kept as a string, unlike the two DateTime dates above. Nothing here parses or checks its
        /// format.
        /// </summary>
        public string PLBGJZRQ { get { return _PLBGJZRQ; } set { SetPropertyValue<string>("PLBGJZRQ", ref _PLBGJZRQ, value); } }
    }
}
