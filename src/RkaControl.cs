using System;
using CoreNET.Common.Base;

namespace Talteno.Valid49.BO
{
    /// <summary>
    /// The budgeted (RKA) value of one account of an activity in a unit at a stage; statements of
    /// the map Rka.
    /// </summary>
    [Serializable]
    public class RkaControl : BaseDataControl
    {
        private string _Kdtahap;
        private string _Unitkey;
        private string _Mtgkey;
        private string _Kdkegunit;
        private decimal _Nilai;

        public string Kdtahap { get { return _Kdtahap; } set { _Kdtahap = value; } }
        public string Unitkey { get { return _Unitkey; } set { _Unitkey = value; } }
        public string Mtgkey { get { return _Mtgkey; } set { _Mtgkey = value; } }
        public string Kdkegunit { get { return _Kdkegunit; } set { _Kdkegunit = value; } }
        public decimal Nilai { get { return _Nilai; } set { _Nilai = value; } }
    }
}
