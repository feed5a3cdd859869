/*
 * Entry control for SP2D records. It checks the dates on update, adds unit and activity details to
 * listed rows, and either deletes a record or sends it back to draft. View loads the rows through
 * "Sp2dbl" and then fills in unit and activity names by loading each row's activity, its program
 * and the program's unit. Delete removes an unvalidated draft outright. A final record goes back
 * to draft only when it has no BKU entries or a superuser is allowed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;
namespace Talteno.Valid49.BO
{
	[Serializable]
	public class Sp2drControl : Sp2dControl, IDataControlUIUniqueFieldEntry
	{
		public Sp2drControl()
		{
			XMLName = "Sp2d";
		}
		public void InsertRincianKontrak()
		{
		}
		public void Insert(string label)
		{
			ValidateKdP3();
			base.Insert(label);
			InsertRincianKontrak();
		}
		/// <summary>
		/// Computes the SP2D total on this instance through Sp2dControl.SetJumlahSP2D and returns
		/// the instance itself; this method reads nothing from the data store.
		/// </summary>
		public BaseBO Load()
		{
			Sp2dControl.SetJumlahSP2D(this);
			return this;
		}
		public IList View(string label)
		{
			// The label is ignored; rows always come from the "Sp2dbl" statement.
			IList ln = base.View("Sp2dbl");
            if (ln.Count > 0)
            {
                try
                {
                    // The unit is loaded once, from the first row's Unitkey, and every enriched
                    // row is then given that unit's key, code and name.
                    string unitkey = (string)ln[0].GetType().GetProperty("Unitkey").GetValue(ln[0], null);
                    DaftunitControl dof = new DaftunitControl();
                    dof.Unitkey = unitkey;
                    dof = (DaftunitControl)dof.Load("PK");
                    for (int i = 0; i < ln.Count; i++)
                    {
                        BaseBO bo = (BaseBO)ln[i];
                        string kdkeg = (string)ln[i].GetType().GetProperty("Kdkegunit").GetValue(ln[i], null);
                        // A row with no activity code has its SP2D, built from the row's Unitkey
                        // and Nospm, deleted with any errors ignored, and stays in the returned
                        // list without enrichment.
                        if (kdkeg == null)
                        {
                            Sp2dControl sp = new Sp2dControl();
                            sp.Unitkey = (string)ln[i].GetType().GetProperty("Unitkey").GetValue(ln[i], null);
                            sp.Nospm = (string)ln[i].GetType().GetProperty("Nospm").GetValue(ln[i], null);
                            try { ((BaseDataControlUI)sp).Delete(""); }
                            catch (Exception ex) { }
                            continue;
                        }
                        MkegiatanControl m = new MkegiatanControl();
                        m.Kdkegunit = kdkeg;

                        m = (MkegiatanControl)m.Load("PK");
                        MpgrmControl mir = new MpgrmControl();
                        mir.Idprgrm = m.Idprgrm;
                        mir = (MpgrmControl)mir.Load("PK");
                        // This writes to the control's own Nuprgrm, so after the loop it holds the
                        // program number of the last enriched row.
                        Nuprgrm = mir.Nuprgrm.Trim();
                        string prgi = "";
                        // The prefix is "0.00." for a program without a unit, and the owning
                        // unit's code otherwise; for example "0.00." + program "01" + activity
                        // "02" gives the Nukeg "0.00.0102".
                        if (mir.Unitkey == null)
                            prgi = "0.00.";
                        else
                        {
                            DaftunitControl doff = new DaftunitControl();
                            doff.Unitkey = mir.Unitkey;
                            doff = (DaftunitControl)doff.Load("PK");
                            prgi = doff.Kdunit.Trim();
                        }
                        bo.GetProperty("Unitkey").SetValue(bo, dof.Unitkey.Trim(), null);
                        bo.GetProperty("Kdunit").SetValue(bo, dof.Kdunit.Trim(), null);
                        bo.GetProperty("Nmunit").SetValue(bo, dof.Nmunit.Trim(), null);
                        try
                        {
                            bo.GetProperty("Kdkegunit").SetValue(bo, m.Kdkegunit.Trim(), null);
                            bo.GetProperty("Nukeg").SetValue(bo, prgi + "" + Nuprgrm + "" + m.Nukeg.Trim(), null);
                            bo.GetProperty("Nmkegunit").SetValue(bo, m.Nmkegunit.Trim(), null);
                        }
                        catch (Exception ex) { }
                    }
                }
                catch (Exception ex) { }
            }
            return ln;
		}
		public int Update(string label)
		{
			// For example, an SP2D dated the 3rd with an SPM dated the 5th is rejected before any
			// save.
			if (Tglsp2d < Tglspm)
			{
				throw new Exception("Tanggal SP2D tidak boleh mendahului tanggal SPM!");
			}
			ValidateKdP3();
			string s = label;
			// In final mode the validation date may not precede the SP2D date, and the statement
			// label becomes "Sah" whatever label the caller passed.
			if (ModeFinal(this))
			{
				if (Tglvalid < Tglsp2d)
				{
					throw new Exception("Tanggal pengesahaan tidak boleh melebihi tanggal SP2D!");
				}
				s = "Sah";
			}
			int result = base.Update("Sp2d", s);
			InsertRincianKontrak();
			return result;
		}
		public void ValidateKdP3()
		{
			if (Idxkode == 2 && Kdstatus == "24")
			{
			}
		}
		public int Delete(string label)
		{
			if (Sp2dControl.ModeDraft(this))
			{
				// A draft can be deleted only while Tglvalid is still the DateTime default,
				// meaning no validation date has been set.
				if (Tglvalid == default(DateTime))
				{
					return base.Delete(label);
				}
				else
				{
					throw new Exception("SK sudah disahkan! Batalkan pengesahan terlebih dahulu sebelum dihapus!");
				}
			}
			else
			{
				BkukControl bkuk = new BkukControl();
				bkuk.Nosp2d = Nosp2d;
				bkuk.Unitkey = Unitkey;
				bkuk.Tglvalid = Tglvalid;
				// Looks for BKU entries that match this SP2D's number, unit and validation date; a
				// non-draft record is never deleted here, only sent back to draft through the
				// "Draft" update.
				IList list = bkuk.View("Nosp2d1", bkuk);
				if (list.Count == 0 || AllowSuperUser)
				{
					return base.Update("Draft");
				}
				else
				{
					throw new Exception("SP2D ini sudah dicatat di BKU!");
				}
			}
		}
		public HashTableofParameterRow GetFilters(HttpContext page)
		{
			HashTableofParameterRow hash = new HashTableofParameterRow();
			hash.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false));
			hash.Add(ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh(true));
			return hash;
		}
		public void FilterClick(Object sender)
		{
			base.FilterClick(sender);
			if (((ImageButton)sender).CommandArgument.Contains("Kdunit"))
			{
				Kdkegunit = "";
				Nukeg = "";
				Nmkegunit = "";
			}
		}
		public void SetParamKey(IDataControl dc)
		{
			try
			{
				// Only lookups whose type name contains "Kegunit" are filled in; every other
				// lookup is left unchanged.
				if (dc.GetType().Name.Contains("Kegunit"))
				{
					WebuserControl wc = (WebuserControl)GetAdapter().Session["DataUser"];
					UserkegControl uk = new UserkegControl();
					uk.Userid = wc.Userid.Trim();
					// The user's unit-user link is loaded so that activity lookups can be narrowed
					// by it; a missing value becomes "" on the next lines.
					uk.Load("PK");

					String userid = wc.Userid.Trim();
					String unituserid = uk.Unituserid;

					if (unituserid == null) 
						unituserid = "";

					// User filtering applies only when the "userkeg" setting is "Y" and the group
					// is not "1"; the unit, code and stage keys are copied in either case.
					if (WebsetControl.GetValset(GetAdapter(), "userkeg").Equals("Y") && wc.Groupid.Trim()!="1")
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
			{ }
		}
		public new IProperties GetProperties()
		{
			ViewListProperties prop = (ViewListProperties)base.GetProperties();
			// Only RefreshFilter is added on top of the inherited page settings.
			prop.RefreshFilter = true;
			return prop;
		}
    }
}
