/*
 * Turns placeholder tokens in error messages into readable Indonesian wording, and holds message
 * constants for callers. SaveError stores a message in the settings row "Message". The Year getter
 * reads the current year from the "cur_thang" configuration row.
 */
using System;
using CoreNET.Common.Base;
using Talteno.Valid49.Util;
namespace Talteno.Valid49.BO
{
    [Serializable]
    public class ErrorControl : BaseDataControl
    {
        public const string ERROR = "ERROR";

        public const string ERROR_RKADET_NOT_SAME = "Nilai RKA tidak sama dengan nilai penjabarannya!";

        
        /// <summary>
        /// Checks the tokens in a fixed order, replaces only the first one found and returns at
        /// once. A message with two different tokens therefore keeps the later-checked one
        /// unchanged: "[JABTTD] / [SKORDET]" becomes "penandatangan dokumen / [SKORDET]". Replace
        /// swaps every occurrence of the matched token. A message with no token comes back as is,
        /// and a null message throws at the first Contains.
        /// </summary>
        public string ShowMessage(string msgin)
        {
            if (msgin.Contains("[JABTTD]"))
                return msgin.Replace("[JABTTD]", "penandatangan dokumen");

            if (msgin.Contains("[MKEGIATAN]"))
            {
                // Option.Mode 4 adds "subkegiatan" to the wording; any other mode uses the shorter
                // phrase.
                if (Option.Mode == 4)
                    return msgin.Replace("[MKEGIATAN]", "rincian kegiatan/subkegiatan");
                else
                    return msgin.Replace("[MKEGIATAN]", "rincian kegiatan");
            }
            if(msgin.Contains("[KEGUNIT]"))
            {
                if (Option.Mode == 4)
                    return msgin.Replace("[KEGUNIT]", "rincian kegiatan/subkegiatan");
                else
                    return msgin.Replace("[KEGUNIT]", "rincian kegiatan");
            }
            // Tokens include both brackets, so "[RASKDETR]" cannot match inside "[RASKDETRTL]".
            // The order of such checks therefore does not decide which token wins.
            if (msgin.Contains("[RASKDETD]"))
                return msgin.Replace("[RASKDETD]", "rincian penjabaran RKA pendapatan");
            if (msgin.Contains("[RASKDETR]"))
                return msgin.Replace("[RASKDETR]", "rincian penjabaran RKA belanja langsung");
            if (msgin.Contains("[RASKDETRTL]"))
                return msgin.Replace("[RASKDETRTL]", "rincian penjabaran RKA belanja tidak langsung");
            if (msgin.Contains("[RASKDETB]"))
                return msgin.Replace("[RASKDETB]", "rincian penjabaran RKA pembiayaan");
            if (msgin.Contains("[DASKDETD]"))
                return msgin.Replace("[DASKDETD]", "rincian penjabaran DPA pendapatan");
            if (msgin.Contains("[DASKDETR]"))
                return msgin.Replace("[DASKDETR]", "rincian penjabaran DPA belanja langsung");
            if (msgin.Contains("[DASKDETRTL]"))
                return msgin.Replace("[DASKDETRTL]", "rincian penjabaran DPA belanja tidak langsung");
            if (msgin.Contains("[DASKDETB]"))
                return msgin.Replace("[DASKDETB]", "rincian penjabaran DPA pembiayaan");
          
            if (msgin.Contains("[SBDANAR]"))
                return msgin.Replace("[SBDANAR]", "rincian sumber dana rekening belanja langsung");
            if (msgin.Contains("[SBDANARTL]"))
                return msgin.Replace("[SBDANARTL]", "rincian sumber dana rekening belanja tidak langsung");
            if (msgin.Contains("[SBDANAB]"))
                return msgin.Replace("[SBDANAB]", "rincian sumber dana rekening pembiayaan");

            if (msgin.Contains("[SKORDET]"))
                return msgin.Replace("[SKORDET]", "rincian SPD belanja langsung");
            if (msgin.Contains("[SKORTLDET]"))
                return msgin.Replace("[SKORTLDET]", "rincian SPD belanja tidak langsung");
            if (msgin.Contains("[SKOBDET]"))
                return msgin.Replace("[SKOBDET]", "rincian SPD pembiayaan");
            
            if (msgin.Contains("[BPKDETR]"))
                return msgin.Replace("[BPKDETR]", "rincian pengeluaran belanja langsung");
            if (msgin.Contains("[BPKDETRTL]"))
                return msgin.Replace("[BPKDETRTL]", "rincian pengeluaran belanja tidak langsung");
            
            if (msgin.Contains("[SPPDETR]"))
                return msgin.Replace("[SPPDETR]", "rincian SPP belanja langsung");
            if (msgin.Contains("[SPPDETRTL]"))
                return msgin.Replace("[SPPDETRTL]", "rincian SPP belanja tidak langsung");
            if (msgin.Contains("[SPPDETB]"))
                return msgin.Replace("[SPPDETB]", "rincian SPP pembiayaan");


            if (msgin.Contains("[SP2DDETD]"))
                return msgin.Replace("[SP2DDETD]", "rincian SP2D pengembalian pendapatan");
            
            if (msgin.Contains("[SP2DDETR]"))
                return msgin.Replace("[SP2DDETR]", "rincian SP2D belanja langsung");
            if (msgin.Contains("[SP2DDETRTL]"))
                return msgin.Replace("[SP2DDETRTL]", "rincian SP2D belanja tidak langsung");
            
            if (msgin.Contains("[SP2DDETB]"))
                return msgin.Replace("[SP2DDETB]", "rincian SP2D pembiayaan");
            return msgin;
        }

        /// <summary>
        /// Writes the message into the setting row whose Kdset is "Message" via Update. Any
        /// exception is swallowed, so the caller is not told when saving fails.
        /// </summary>
        public static void SaveError(string msg)
        {
            try
            {
                WebsetControl ctrlSet = new WebsetControl();
                ctrlSet.Kdset = "Message";
                ctrlSet.Valset = msg;
                ctrlSet.Update("");
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// The getter loads the "cur_thang" configuration row on every read and parses Configval
        /// with int.Parse, so a null or non-numeric value throws.
        /// </summary>
        public int Year {
            set { _Year = value; }
            get {
                PemdaControl ctrl = new PemdaControl();
                ctrl.Configid = "cur_thang";
                ctrl.Load("PK");
                return int.Parse(ctrl.Configval);
            }
        }
        private int _Year;
    }
}
