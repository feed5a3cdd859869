/*
 * Handles entry, listing, deletion and filter lookups for a single-activity variant of
 * AntarbyrControl. Insert and Update reject an SPM date earlier than the SPP date unless Idxkode
 * is one of two configured codes. Insert may also renumber Nospm, then calls TransferSPP once the
 * row is stored. View reads rows through "Spmbl" and fills each row's unit and activity display
 * fields from lookups. Delete removes an unvalidated draft with its details; in final mode it only
 * moves the record back to draft when no Sp2d row refers to it.
 */
using CoreNET.Common.Base;
using CoreNET.Common.UI;

using System;
using System.Data;
using System.Collections;

namespace Talteno.Valid49.BO
{
    using Talteno.Valid49.Util;
    using CoreNET.Common;
    using System.Web;
    using System.Reflection;

    [Serializable]
    public class AntarbyrrControl : AntarbyrControl, IDataControlUIEntry
    {
        public AntarbyrrControl()
        {
            XMLName = "Antarbyr";
        }
        public void Insert(string label)
        {
            // Only the date part of Tgspp is compared. An SPM dated the 12th passes against an SPP
            // stamped the 12th at 08:00, while an SPM of the 10th fails unless Tgspp is unset or
            // the code is exempt.
            if (Tglspm < Tgspp.Date)
            {
                if (Tgspp != default(DateTime) && (Idxkode != (int)ControlManager.GetConfiguration("SPM.Idxkode.TunjNon") && Idxkode != (int)ControlManager.GetConfiguration("SPM.Idxkode.Gajinon"))) // non tunjagaji
                    throw new Exception("Tanggal SPM tidak boleh mendahului tanggal SPP!");
            }
            // With an empty format the Nospm already on the record is kept; otherwise it is
            // rebuilt from the format and Tglspm.
            String format = GetFormatNoSPM();
            if (!format.Equals(""))
                Nospm = Utility49.SetFormatNomor(format, "Nospm", this, Tglspm);

            ValidateKdP3();
            base.Insert(label);
            // TransferSPP runs only after base.Insert returns, so it is skipped when the insert
            // throws.
            TransferSPP();
        }
        public new CoreNET.Common.Base.BaseBO Load(string label)
        {
            return Load(XMLName, label);
        }
        public IList View(String label)
        {
            IList res = base.View("Spmbl");
            if (res.Count > 0)
            {
                // Any failure loading the unit, an activity or a program stops enrichment of the
                // remaining rows, and res is returned as it stands.
                try
                {
                    // The unit is loaded once from the first row, and its key, code and name are
                    // written onto every enriched row.
                    String unitkey = (String)res[0].GetType().GetProperty("Unitkey").GetValue(res[0], null);
                    DaftunitControl d = new DaftunitControl();
                    d.Unitkey = unitkey;
                    d = (DaftunitControl)d.Load("PK");
                    for (int i = 0; i < res.Count; i++)
                    {
                        String kdkegunit = (String)res[i].GetType().GetProperty("Kdkegunit").GetValue(res[i], null);
                        // A row without an activity is deleted from storage by its Unitkey and
                        // Nospm, and a failed delete is ignored. The row itself stays in the
                        // returned list without enrichment.
                        if (kdkegunit == null)
                        {
                            AntarbyrControl an = new AntarbyrControl();
                            an.Unitkey = (String)res[i].GetType().GetProperty("Unitkey").GetValue(res[i], null);
                            an.Nospm = (String)res[i].GetType().GetProperty("Nospm").GetValue(res[i], null);
                            try
                            {
                                an.Delete("");
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                        else
                        {
                            MkegiatanControl k = new MkegiatanControl();
                            k.Kdkegunit = kdkegunit;
                            k = (MkegiatanControl)k.Load("PK");
                            MpgrmControl mpg = new MpgrmControl();
                            mpg.Idprgrm = k.Idprgrm;
                            mpg = (MpgrmControl)mpg.Load("PK");
                            String nuprg = mpg.Nuprgrm.Trim();

                            // Nukeg is built as unit prefix, then program number, then activity
                            // number. The prefix is "0.00." when the program has no Unitkey, so
                            // "0.00." + "01" + "001" gives "0.00.01001".
                            String kdUnitProg = "";
                            if (mpg.Unitkey == null)
                                kdUnitProg = "0.00.";
                            else
                            {
                                DaftunitControl d1 = new DaftunitControl();
                                d1.Unitkey = mpg.Unitkey;
                                d1 = (DaftunitControl)d1.Load("PK");
                                kdUnitProg = d1.Kdunit.Trim();
                            }
                            BaseBO k2 = (BaseBO)res[i];
                            // Properties are set in order, so an exception leaves the later fields
                            // of that row as loaded while the loop moves on.
                            try
                            {
                                k2.GetProperty("Unitkey").SetValue(k2, d.Unitkey.Trim(), null);
                                k2.GetProperty("Kdunit").SetValue(k2, d.Kdunit.Trim(), null);
                                k2.GetProperty("Nmunit").SetValue(k2, d.Nmunit.Trim(), null);
                                k2.GetProperty("Kdkegunit").SetValue(k2, k.Kdkegunit.Trim(), null);
                                k2.GetProperty("Nukeg").SetValue(k2, kdUnitProg + nuprg + k.Nukeg.Trim(), null);
                                k2.GetProperty("Nmkegunit").SetValue(k2, k.Nmkegunit.Trim(), null);
                            }
                            catch (Exception e)
                            {

                            }
                        }
                    }
                }
                catch (Exception ex)
                {

                }
            }
            return res;
        }

        public new int Update(String label)
        {
            if (Tglspm < Tgspp.Date)
            {
                if (Tgspp != default(DateTime) && (Idxkode != (int)ControlManager.GetConfiguration("SPM.Idxkode.TunjNon") && Idxkode != (int)ControlManager.GetConfiguration("SPM.Idxkode.Gajinon"))) // non tunjagaji
                    throw new Exception("Tanggal SPM tidak boleh mendahului tanggal SPP!");
            }

            ValidateKdP3();
            String label1 = label;
            // In final mode Tglvalid may not be earlier than Tglspm, and the base update uses the
            // "Sah" statement instead of the caller's label.
            if (ModeFinal(this))
            {
                if (Tglvalid < Tglspm)
                    throw new Exception("Tanggal pengesahaan tidak boleh melebihi tanggal SPM!");
                label1 = "Sah";
            }

            int result = base.Update(label1);
            return result;
        }
        public void ValidateKdP3()
        {
        }
        public int Delete(String label)
        {
            // A draft is deleted only while Tglvalid is unset. Details go first through
            // DeleteDetil, then the record goes with an empty label whatever the argument was.
            if (ModeDraft(this))
            {
                // menghapus SPM hanya jika belum disahkan
                if (Tglvalid == default(DateTime))
                {
                    DeleteDetil();
                    return base.Delete("");
                }
                throw new Exception("SK sudah disahkan! Batalkan pengesahan terlebih dahulu sebelum dihapus!");
            }
            else
            {
                // Outside draft mode nothing is removed. If no Sp2d row matches Unitkey and Nospm,
                // or AllowSuperUser is set, the record is updated with the "Draft" statement
                // through base.Update, which skips the date checks in this class's Update.
                Sp2dControl i = new Sp2dControl();
                i.Nospm = Nospm;
                i.Unitkey = Unitkey;
                IList list = i.View("Nospm");
                if (list.Count == 0 || AllowSuperUser)
                {
                    return base.Update("Draft");
                }
                else
                {
                    throw new Exception("SPM ini sudah digunakan di SP2D!");
                }
            }
        }

        #region IDataControlUIEntry Members

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow hash = new HashTableofParameterRow();
            hash.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false));
            hash.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh(true));
            // The activity and bend rows are marked with SetAllowRefresh(true), and the bend row
            // is added with an extra argument of 1.
            hash.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupBend(page, this, false).SetAllowRefresh(true), 1);

            return hash;
        }

        public void FilterClick(object sender)
        {
            base.FilterClick(sender);

            // The sender must be an ImageButton or the cast throws. An argument containing
            // "Kdunit" clears the activity fields and never reaches the Unitkey branch, which
            // clears Keybend, Nip and Nama.
            if (((System.Web.UI.WebControls.ImageButton)sender).CommandArgument.Contains("Kdunit"))
            {
                Kdkegunit = "";
                Nukeg = "";
                Nmkegunit = "";
            }
            else if (((System.Web.UI.WebControls.ImageButton)sender).CommandArgument.Contains("Unitkey"))
            {
                Keybend = "";
                Nip = "";
                Nama = "";
            }
        }

        #endregion
        /// <summary>
        /// Only lookups whose type name contains "Kegunit" are filled. They get the user from the
        /// "DataUser" session object plus this record's unit and Kdtahap. Any exception, such as a
        /// missing property or no user in session, is swallowed and may leave dc partly set.
        /// </summary>
        public void SetParamKey(IDataControl dc)
        {
            try
            {
                if (dc.GetType().Name.Contains("Kegunit"))
                {

                    WebuserControl webUser = (WebuserControl)GetAdapter().Session["DataUser"];

                    UserkegControl userKeg = new UserkegControl();
                    userKeg.Userid = webUser.Userid.Trim();
                    userKeg.Load("PK");


                    String userId = webUser.Userid.Trim();
                    String unitUser = userKeg.Unituserid;
                    if (unitUser == null)
                        unitUser = "";

                    String userKegStr = Talteno.Valid49.BO.WebsetControl.GetValset(GetAdapter(), "userkeg");
                    // The lookup gets the user's ids only when the "userkeg" web setting is "Y"
                    // and the user's Groupid is not "1"; otherwise both are set to empty strings.
                    if (userKegStr.Equals("Y") && webUser.Groupid.Trim() != "1")
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, userId, null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, unitUser, null);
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
            catch
            {
            }
        }
        /// <summary>
        /// Replaces the read-only field list with the key, unit, bend and activity fields and turns
        /// on RefreshFilter.
        /// </summary>
        public IProperties GetProperties()
        {
            ViewListProperties PropertieGetProperties = (ViewListProperties)base.GetProperties();
            PropertieGetProperties.ReadOnlyFields = new string[] {
                "Unitkey",
                "Kdunit",

                "Keybend",
                "Jns_bend",

                "Idxkode",
                "Kode",
                "Kdkegunit",
            };
            PropertieGetProperties.RefreshFilter = true;
            return PropertieGetProperties;
        }
    }
}
