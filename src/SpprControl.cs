/*
 * Handles a variant of the SPP request that may be tied to an acceptance report (Noba). A report
 * is involved when Idxkode is 2, Kdstatus is "24" and Noba is non-empty. In that case Insert saves
 * through "Sppba", Update adds "Sppdetba", and Delete first removes the "Sppba" row. View loads
 * rows from "Sppbl" and fills in unit and activity display fields on each row by reflection.
 * FilterClick reacts to lookup buttons by pulling related report, contract and third-party data
 * into this record. SetParamKey prepares the activity lookup with the current user's ids and the
 * unit and stage keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CoreNET.Common.UI;
using CoreNET.Common.Base;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SpprControl : SppControl, IDataControlUIEntry
    {
        public SpprControl()
        {
            XMLName = "Spp";
        }

        /// <summary>
        /// Same rules as the multi-activity class: skipped in final mode or once validated, and it
        /// runs only with a contract number and a "vldkontrak" setting other than "T". The setting
        /// value "1" picks "Kontrakdetr" and any other value picks "Kontrakdetblnr". Exceptions are
        /// discarded.
        /// </summary>
        public void InsertRincianKontrak()
        {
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
                        objdetl.Trw = UtilityUI.GetTriwulan(Kd_bulan);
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
        /// <summary>
        /// Number generation happens before the insert, as in the other SPP classes. The report
        /// case replaces the caller's label with "Sppba"; otherwise the given label is used.
        /// </summary>
        public void Insert(string label)
        {
            if (Tgspp < Tglsko)
                throw new Exception("Tanggal SPP tidak boleh mendahului tanggal SPD!");
            string format = GetFormatNoSPP();
            if (format != "")
                Nospp = Utility49.SetFormatNomor(format, "Nospp", this, Tgspp);

            if (Idxkode == 2 && Kdstatus == "24" && Noba != "")
            {
                base.Insert("Sppba");
            }
            else
            base.Insert(label);
        }

        /// <summary>
        /// The keys are trimmed before use. Any exception, including one raised while trimming a
        /// null key, is caught and ignored, so Delete always continues.
        /// </summary>
        public void DeleteBA()
        {
            try
            {
                SppControl spp = new SppControl();
                spp.Unitkey = Unitkey.Trim();
                spp.Nospp = Nospp.Trim();
                spp.Noba = Noba.Trim();
                spp.Delete("Sppba");
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// Loads through this object's own XMLName ("Spp") with the caller's label.
        /// </summary>
        public CoreNET.Common.Base.BaseBO Load(string label)
        {
            return base.Load(XMLName, label);
        }
        /// <summary>
        /// The label argument is not used. Every row is then enriched with unit, activity and code
        /// fields by reflection, and any failure during that step is ignored, so the rows are
        /// returned as loaded.
        /// </summary>
        public IList View(string label)
        {
            IList objlst = base.View("Sppbl");
            if (objlst.Count > 0)
            {
                try
                {
                    // The unit comes from the first row only. Its Kdunit, Nmunit and Unitkey are
                    // written onto every row at the enrichment step below.
                    String Unitkey = (string)objlst[0].GetType().GetProperty("Unitkey").GetValue(objlst[0], null);
                    //set daftunit
                    DaftunitControl odaftunit = new DaftunitControl();
                    odaftunit.Unitkey = Unitkey;
                    odaftunit = (DaftunitControl)odaftunit.Load("PK");

                    for (int j = 0; j < objlst.Count; j++)
                    {
                        BaseBO objsub = (BaseBO)objlst[j];
                        // Each row receives this object's AllowSuperUser, so row-level checks use
                        // the caller's rights.
                        objsub.GetType().GetProperty("AllowSuperUser").SetValue(objlst[j], AllowSuperUser, null);
                        string kegkey = (string)objlst[j].GetType().GetProperty("Kdkegunit").GetValue(objlst[j], null);
                        // A row without an activity key triggers a delete of the matching SPP
                        // (errors ignored) and is skipped for enrichment. It stays in the returned
                        // list.
                        if (kegkey == null)
                        {
                            SppControl spp = new SppControl();
                            spp.Unitkey = (string)objlst[j].GetType().GetProperty("Unitkey").GetValue(objlst[j], null);
                            spp.Nospp = (string)objlst[j].GetType().GetProperty("Nospp").GetValue(objlst[j], null);
                            try
                            {
                                spp.Delete("");
                            }
                            catch (Exception ex)
                            { }
                            continue;
                        }

                        //set sukength
                        MkegiatanControl objmkeg = new MkegiatanControl();
                        objmkeg.Kdkegunit = kegkey;
                        objmkeg = (MkegiatanControl)objmkeg.Load("PK");
                        MpgrmControl objpgrm = new MpgrmControl();
                        objpgrm.Idprgrm = objmkeg.Idprgrm;
                        objpgrm = (MpgrmControl)objpgrm.Load("PK");
                        String nuprgrm = objpgrm.Nuprgrm.Trim();
                        String kdunit = "";
                        // A program with no unit gets the prefix "0.00."; otherwise the prefix is
                        // that unit's trimmed Kdunit.
                        if (objpgrm.Unitkey == null)
                        {
                            kdunit = "0.00.";
                        }
                        else
                        {
                            DaftunitControl odaftunit2 = new DaftunitControl();
                            odaftunit2.Unitkey = objpgrm.Unitkey;
                            odaftunit2 = (DaftunitControl)odaftunit2.Load("PK");
                            kdunit = odaftunit2.Kdunit.Trim();
                        }

                        try
                        {
                            objsub.GetProperty("Unitkey").SetValue(objsub, odaftunit.Unitkey.Trim(), null);
                            objsub.GetProperty("Kdunit").SetValue(objsub, odaftunit.Kdunit.Trim(), null);
                            objsub.GetProperty("Nmunit").SetValue(objsub, odaftunit.Nmunit.Trim(), null);
                            objsub.GetProperty("Kdkegunit").SetValue(objsub, objmkeg.Kdkegunit.Trim(), null);
                            // The display code concatenates unit prefix, program code and activity
                            // code. For example, "0.00." with program "01" and activity "02" gives
                            // "0.00.0102".
                            objsub.GetProperty("Nukeg").SetValue(objsub, kdunit + nuprgrm + objmkeg.Nukeg.Trim(), null);
                            objsub.GetProperty("Nmkegunit").SetValue(objsub, objmkeg.Nmkegunit.Trim(), null);
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
                catch (Exception ex)
                { }
            }
            return objlst;
        }

        /// <summary>
        /// The date rules and the "Sah" switch in final mode match the multi-activity class. The
        /// report detail is inserted after the header update, and its failure is ignored, so the
        /// returned count reflects only the header.
        /// </summary>
        public int Update(string label)
        {
            if (Tgspp < Tglsko)
                throw new Exception("Tanggal SPP tidak boleh mendahului tanggal SPD!");
            string mode = label;
            if (SppControl.ModeFinal(this))
            {
                if (Tglvalid < Tgspp)
                    throw new Exception("Tanggal pengesahaan tidak boleh melebihi tanggal SPP!");
                mode = "Sah";
            }


            int recs = base.Update(mode);

            if (Idxkode == 2 && Kdstatus == "24" && Noba != "")
            {
                try
                {
                    base.Insert("Sppdetba");
                }
                catch (Exception ex)
                { }
            }
            return recs;
        }

        /// <summary>
        /// In the draft branch the report row is removed before the SPP itself. Outside draft mode
        /// the record is reverted to draft instead, under the same payment-record check as the
        /// other classes.
        /// </summary>
        public int Delete(string label)
        {
            if (SppControl.ModeDraft(this))
            {
                if (Tglvalid == DateTime.MinValue)
                {
                    DeleteBA();
                    return base.Delete(label);
                }
                else
                    throw new Exception("SK sudah disahkan! Batalkan pengesahan terlebih dahulu sebelum dihapus!");
            }
            else
            {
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


        /// <summary>
        /// Unit lookup, activity tree lookup and treasurer lookup. The last two are marked to allow
        /// refresh, and the treasurer row is added with an extra argument of 1.
        /// </summary>
        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow HR = new HashTableofParameterRow();
            HR.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false));
            HR.Add(ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh(true));
            HR.Add(ParameterRowValid49.GetRowLookupBend(page, this, false).SetAllowRefresh(true), 1);
            return HR;
        }

        /// <summary>
        /// The base handling runs first. The branches are tested in order, so an argument
        /// containing "Kdunit" never reaches the "Noba" or "Nokon" branch.
        /// </summary>
        public void FilterClick(object sender)
        {
            base.FilterClick(sender);
            if (((ImageButton)sender).CommandArgument.Contains("Kdunit"))
            {
                // Changing the unit clears the previously chosen activity.
                Kdkegunit = "";
                Nukeg = "";
                Nmkegunit = "";
            }
            else if (((ImageButton)sender).CommandArgument.Contains("Noba"))
            {
                // Choosing a report fills Keperluan from its description. The report's contract is
                // then loaded using the report's own unit and contract number, and the contract's
                // third party is loaded into _cDaftphk3, whose fields are copied here.
                BeritaControl berita = new BeritaControl();
                berita.Unitkey = Unitkey;
                berita.Noba = Noba;
                berita.Load("PK");
                Keperluan = berita.Uraiba.Trim();

                KontrakControl k = new KontrakControl();
                k.Unitkey = berita.Unitkey;
                k.Nokon = berita.Nokon;
                k.Load("PK");
                Nokontrak = berita.Nokon;

                _cDaftphk3.Kdp3 = k.Kdp3;
                _cDaftphk3.Load("PK");
                Kdp3 = _cDaftphk3.Kdp3;
                Nmp3 = _cDaftphk3.Nmp3;
                Nminst = _cDaftphk3.Nminst;
            }
            else if (((ImageButton)sender).CommandArgument.Contains("Nokon"))
            {
                // Choosing a contract directly uses this record's Unitkey with the selected Nokon,
                // then fills the third-party fields the same way as the report branch.
                Nokontrak = Nokon;

                KontrakControl k = new KontrakControl();
                k.Unitkey = Unitkey;
                k.Nokon = Nokon;
                k.Load("PK");

                _cDaftphk3.Kdp3 = k.Kdp3;
                _cDaftphk3.Load("PK");
                Kdp3 = _cDaftphk3.Kdp3;
                Nmp3 = _cDaftphk3.Nmp3;
                Nminst = _cDaftphk3.Nminst;
            }
        }

        /// <summary>
        /// Acts only on controls whose type name contains "Kegunit". Properties are set by
        /// reflection, and any failure, including a missing "DataUser" session entry, is swallowed.
        /// </summary>
        public void SetParamKey(IDataControl dc)
        {
            try
            {
                if (dc.GetType().Name.Contains("Kegunit"))
                {
                    WebuserControl user = (WebuserControl)GetAdapter().Session["DataUser"];
                    UserkegControl userkeg = new UserkegControl();
                    userkeg.Userid = user.Userid.Trim();
                    userkeg.Load("PK");

                    string userid = user.Userid.Trim();
                    string unituserid = userkeg.Unituserid == null ? "" : userkeg.Unituserid;
                    // The user's ids are passed only when the "userkeg" setting is "Y" and the
                    // user's Groupid is not "1". Otherwise both are blanked.
                    if (WebsetControl.GetValset(GetAdapter(), "userkeg").Equals("Y") && user.Groupid.Trim() != "1")
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, userid, null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, unituserid, null);
                    }
                    else
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, "", null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, "", null);

                    }
                    dc.GetType().GetProperty("Unitkey").SetValue(dc, Unitkey, null);
                    dc.GetType().GetProperty("Kdunit").SetValue(dc, Kdunit, null);
                    dc.GetType().GetProperty("Kdtahap").SetValue(dc, Kdtahap, null);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// RefreshFilter is turned on so the filter lookups can be refreshed.
        /// </summary>
        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.RefreshFilter = true;
            prop.ReadOnlyFields = new string[] { "Unitkey", "Jns_bend", "Keybend", "Nama", "ForceOtentikasi", "AllowSuperUser" };
            return prop;
        }

        public void SetPageKey(HttpContext page)
        {
            base.SetPageKey(page);
        }    


    }
}
