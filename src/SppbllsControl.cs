/*
 * Extends the SPP record for multi-activity direct-payment requests, with separate draft and
 * approval screens that share the "Spp" mapping. Insert and Update check the SPP date against the
 * SPD date and save the header. They then call InsertRincianKontrak, which may add one contract
 * detail row built from the header's own keys. GetProperties sets the page title and page mode
 * from ModeDraft/ModeFinal and copies the superuser setting onto this object. Delete removes a
 * record only while it is an unvalidated draft. Outside draft mode, Delete instead reverts the
 * record to draft when no payment record uses it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CoreNET.Common.UI;
using CoreNET.Common.Base;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SppbllsControl : SppControl, IDataControlUIEntry
    {
        public SppbllsControl()
        {
            XMLName = "Spp";
        }

        /// <summary>
        /// The label argument is not used; rows always come from the "Sppblmulti" statement.
        /// </summary>
        public IList View(string label)
        {
            IList objlst = base.View("Sppblmulti");
            return objlst;
        }


        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitleFilter = "Unit Organisasi";
            // ModePage is 21 in draft mode and 22 in final mode. If neither check matches, titles
            // and ModePage keep whatever the base set.
            if (ModeDraft(this))
            {
                prop.TitlePage = "Pengajuan SPP BL-LS Multi Kegiatan";
                prop.TitleList = "Pengajuan SPP BL-LS Multi Kegiatan";
                prop.ModePage = 21;
            }
            else if (ModeFinal(this))
            {
                prop.TitlePage = "Persetujuan SPP BL-LS Multi Kegiatan";
                prop.TitleList = "Persetujuan SPP BL-LS Multi Kegiatan";
                prop.ModePage = 22;
            }            

            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";

            prop.PrimaryKeys = new string[] { "Unitkey", "Nospp" };
            prop.FindFields = new string[] { "Nomor", "Tanggal SPP", "Tanggal Valid", "No SPD", "No Reg SPP","No Kontrak","Keperluan" };
            prop.ReadOnlyFields = new string[] { "Unitkey", "Bend", "Jns_bend", "Keybend", "Nama", "ForceOtentikasi", "AllowSuperUser","Kdkegunit","Idprgrm"};            
            // The result is copied onto this object as well as into prop, so later code on the
            // instance (such as the SKPKD checks elsewhere) sees the same flag.
            prop.ForceOtentikasi = WebsetControl.GetValset(GetAdapter(), "superuser").Equals("Y");
            ForceOtentikasi = prop.ForceOtentikasi;
            prop.WidthForm = "80%";
            prop.ModeGrid = 14;
            prop.EntryStyle = 1;
            prop.PageEntry = 15;
            prop.AllowNulls = new string[] { "Kdp3", "Nokontrak", "Ketotor", "Keperluan", "Idxttd", "Jns_bend" };
            return prop;
        }

        /// <summary>
        /// Nospp is generated before base.Insert and before InsertRincianKontrak, because both use
        /// it as part of the key. When GetFormatNoSPP returns an empty string, the number typed by
        /// the user is kept.
        /// </summary>
        public void Insert(string label)
        {
            if (Tgspp < Tglsko)
                throw new Exception("Tanggal SPP tidak boleh mendahului tanggal SPD!");
            string format = GetFormatNoSPP();
            if (format != "")
                Nospp = Utility49.SetFormatNomor(format, "Nospp", this, Tgspp);

            ValidateKdP3(); //validate multi OPD
            base.Insert(label);

           
            InsertRincianKontrak();
        }        
        
       
        /// <summary>
        /// In final mode, a validation date earlier than the SPP date is rejected, and the header
        /// is saved with the "Sah" statement instead of the caller's label.
        /// </summary>
        public int Update(string label)
        {
            if (Tgspp < Tglsko)
                throw new Exception("Tanggal SPP tidak boleh mendahului tanggal SPD!");

            ValidateKdP3();//validate multi OPD

            string mode = label;
            if (SppControl.ModeFinal(this))
            {
                if (Tglvalid < Tgspp)
                    throw new Exception("Tanggal pengesahaan tidak boleh melebihi tanggal SPP!");
                mode = "Sah";
            }
            // The contract detail is attempted after the header is saved. In final mode
            // InsertRincianKontrak returns at once.
            int n = base.Update(mode);

            InsertRincianKontrak();

            return n;
        }

        /// <summary>
        /// Skipped in final mode or once a validation date exists. It acts only when Nokontrak is
        /// non-empty and the "vldkontrak" setting is not "T". Any exception inside is caught and
        /// discarded, so the header save still stands.
        /// </summary>
        public void InsertRincianKontrak()
        {
            //insert rincian kontrak
            if (ModeFinal(this) || Tglvalid != DateTime.MinValue)
                return;
            try
            {
                if (Nokontrak != "" && Nokontrak != null) //jika ada no kontrak
                {
                    String vldrincian = WebsetControl.GetValset(GetAdapter(), "vldkontrak");
                    if (!(vldrincian.Equals("T"))) 
                    {
                        SppControl objdetl = new SppControl();
                        objdetl.Unitkey = Unitkey;
                        objdetl.Nospp = Nospp;
                        objdetl.Kdkegunit = Kdkegunit;
                        objdetl.Nojetra = "21";
                        objdetl.Nokontrak = Nokontrak;
                        objdetl.Kd_bulan = Kd_bulan;
                        // The quarter is derived from the month code. The detail is always written
                        // with Nojetra "21".
                        objdetl.Trw = UtilityUI.GetTriwulan(Kd_bulan);
                        // A setting of "1" writes through "Kontrakdetr". Any other value except
                        // "T" writes through "Kontrakdetblnr".
                        if (vldrincian == "1")
                        {
                            //insert
                            objdetl.Insert("Kontrakdetr");
                        }
                        else
                        {
                            //insert
                            objdetl.Insert("Kontrakdetblnr");
                        }
                    }
                }
            }
            catch (Exception ex) { }
        }
        public void ValidateKdP3()
        {
            if (Idxkode == 2 && Kdstatus == "24")
            {
                string p3 = Kdp3;
            }
        }


        public int Delete(string label)
        {
            // A draft with a validation date must first have its validation cancelled before it
            // can be deleted.
            if (SppControl.ModeDraft(this))
            {
                if (Tglvalid == DateTime.MinValue)
                    return base.Delete(label);
                else
                    throw new Exception("SK sudah disahkan! Batalkan pengesahan terlebih dahulu sebelum dihapus!");
            }
            else
            {
                // Outside draft mode nothing is deleted. The record is only sent back to draft,
                // and only if no AntarbyrControl row references this Nospp/Unitkey or the user is
                // allowed superuser access.
                AntarbyrControl antarbyrControl = new AntarbyrControl();
                antarbyrControl.Nospp = Nospp;
                antarbyrControl.Unitkey = Unitkey;
                IList lst = antarbyrControl.View("Nospp", antarbyrControl);
                if (lst.Count == 0 || AllowSuperUser)
                    return base.Update("Draft");
                else
                    throw new Exception("SPP ini sudah digunakan di SPM!");
            }
        }

    }
}
