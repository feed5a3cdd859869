/*
 * Backs a list-and-form page for ledger entries linked to STS records, and changes its behaviour
 * with the numeric "id" request parameter (40404, 50501, 50502) and with site settings read
 * through WebsetControl.GetValset ("nobku", "bkuperrek", "filterbku", "rangetgl", "superuser").
 * Lists come from the Wspi_bkud stored procedure, using the date range, Kode, Flgtgl and Nobbantu
 * values set beforehand. Entry numbers are produced by GetNoUrut on a fresh instance that carries
 * only Nobbantu. After an insert, a linked StsControl record gets its Tglvalid set. Picking an STS
 * in the form copies most of that record's fields into this entity by reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Talteno.Valid49.Util;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Insert, Update, Delete, Load, GetNoUrut and ExecSP are not defined here and come from the
	/// base class; the overloads here add date checks and choose statement labels by request id.
	/// </summary>
	[Serializable]
	public class BkudControl : BaseDataControlUIEntry
	{
		/// <summary>
		/// Link position: SetLinkKey and SetPrimaryKey derive Idxkode from it (1 gives Idxkode 1,
		/// anything else 0), and GetFilters folds it to 1 or 3.
		/// </summary>
		private int _Position = 0;
		private int _Nmr = 0;
		private DateTime _Tgl1 = DateTime.MinValue;
		private DateTime _Tgl2 = DateTime.MinValue;
		private string _Jenis = "STS";
		private string _Kdbukti;
		private string _Nmbukti;
		private string _Idxttd;
		private string _Jabatan;
		private string _Kddok;
		private string _Nip;
		private string _Noskpttd;
		private string _Noskstopttd;
		private DateTime _Tglskpttd = System.DateTime.Today;
		private DateTime _Tglskstopttd = System.DateTime.Today;
		private string _Unitkey;
		private int _Kode = 0;
		private int _Idxkode = 0;
		private string _Kdstatus;
		private string _Keybend1;
		private string _Keybend2;
		private string _Nobbantu;
		private string _Nmbkas;
		private string _Nosts;
		private DateTime _Tglsts = System.DateTime.Today;
		/// <summary>
		/// MinValue is the unset state that Delete tests before a real delete is allowed when the
		/// id starts with 40404.
		/// </summary>
		private DateTime _Tglvalid = System.DateTime.MinValue;
		private string _Uraian;
		private string _Nobukas;
		private string _KodePrefix;
		private string _Nobuktikas;
		private DateTime _Tglkas;
		private string _Kdunit;
		private string _Nmunit;
		private decimal _Nilai;
		private string _Nojetra;
		private decimal _Penerimaan;
		private decimal _Potongan;
		private decimal _Diterima;
		private int _Flgtgl = 0;

		public int Position { get { return _Position; } set { _Position = value; } }

		public int Nmr { get { return _Nmr; } set { _Nmr = value; } }

		public DateTime Tgl1 { get { return _Tgl1; } set { _Tgl1 = value; } }

		public DateTime Tgl2 { get { return _Tgl2; } set { _Tgl2 = value; } }

		/// <summary>
		/// Alias of Nosts, so both names read and write the same field.
		/// </summary>
		public string Nobukti { get { return Nosts; } set { Nosts = value; } }

		public string Jenis { get { return _Jenis; } set { _Jenis = value; } }

		public string Kdbukti { get { return _Kdbukti; } set { _Kdbukti = value; } }

		public string Nmbukti { get { return _Nmbukti; } set { _Nmbukti = value; } }

		public string Idxttd { get { return _Idxttd; } set { _Idxttd = value; } }

		public string Jabatan { get { return _Jabatan; } set { _Jabatan = value; } }

		public string Kddok { get { return _Kddok; } set { _Kddok = value; } }

		public string Nip { get { return _Nip; } set { _Nip = value; } }

		public string Noskpttd { get { return _Noskpttd; } set { _Noskpttd = value; } }

		public string Noskstopttd { get { return _Noskstopttd; } set { _Noskstopttd = value; } }

		public DateTime Tglskpttd { get { return _Tglskpttd; } set { _Tglskpttd = value; } }

		public DateTime Tglskstopttd { get { return _Tglskstopttd; } set { _Tglskstopttd = value; } }

		public string Unitkey { get { return _Unitkey; } set { _Unitkey = value; } }

		public int Kode { get { return _Kode; } set { _Kode = value; } }

		public int Idxkode { get { return _Idxkode; } set { _Idxkode = value; } }

		public string Kdstatus { get { return _Kdstatus; } set { _Kdstatus = value; } }

		/// <summary>
		/// Alias of Keybend1.
		/// </summary>
		public string Keybend { get { return _Keybend1; } set { _Keybend1 = value; } }

		public string Keybend1 { get { return _Keybend1; } set { _Keybend1 = value; } }

		public string Keybend2 { get { return _Keybend2; } set { _Keybend2 = value; } }

		public string Nobbantu { get { return _Nobbantu; } set { _Nobbantu = value; } }

		public string Nmbkas { get { return _Nmbkas; } set { _Nmbkas = value; } }

		public string Nosts { get { return _Nosts; } set { _Nosts = value; } }

		public DateTime Tglsts { get { return _Tglsts; } set { _Tglsts = value; } }

		public DateTime Tglvalid { get { return _Tglvalid; } set { _Tglvalid = value; } }

		public string Uraian { get { return _Uraian; } set { _Uraian = value; } }

		public string Nobukas { get { return _Nobukas; } set { _Nobukas = value; } }

		/// <summary>
		/// The getter ignores the stored _KodePrefix and is always "B" plus Nobbantu, e.g. Nobbantu
		/// "01" gives "B01" and a null Nobbantu gives "B".
		/// </summary>
		public string KodePrefix { get { return "B" + this.Nobbantu; } set { _KodePrefix = value; } }

		/// <summary>
		/// Getter returns the text before the first "-" of Nobukas ("00012-B01" gives "00012"); a
		/// null Nobukas throws inside the try and is returned as null. Setter appends "-" plus
		/// KodePrefix, so setting "00012" with Nobbantu "01" stores "00012-B01".
		/// </summary>
		public string Nobku { get { try { if (_Nobukas.Contains("-")) { string[] cp = _Nobukas.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries); return cp[0]; } } catch (Exception exp) { } return _Nobukas; } set { if (KodePrefix != null && KodePrefix != "") _Nobukas = value + "-" + this.KodePrefix; else _Nobukas = value; } }

		public string Nobuktikas { get { return _Nobuktikas; } set { _Nobuktikas = value; } }

		public DateTime Tglkas { get { return _Tglkas; } set { _Tglkas = value; } }

		public string Kdunit { get { return _Kdunit; } set { _Kdunit = value; } }

		public string Nmunit { get { return _Nmunit; } set { _Nmunit = value; } }

		public decimal Nilai { get { return _Nilai; } set { _Nilai = value; } }

		public string Nojetra { get { return _Nojetra; } set { _Nojetra = value; } }

		public decimal Penerimaan { get { return _Penerimaan; } set { _Penerimaan = value; } }

		public decimal Potongan { get { return _Potongan; } set { _Potongan = value; } }

		public decimal Diterima { get { return _Diterima; } set { _Diterima = value; } }

		public int Flgtgl { get { return _Flgtgl; } set { _Flgtgl = value; } }

		/// <summary>
		/// long.Parse throws when the id parameter is missing or not numeric, and so does every
		/// caller that depends on it.
		/// </summary>
		private bool ModeDraft()
		{
			return long.Parse(GetAdapter().Request["id"]) == 40404;
		}

		/// <summary>
		/// True for either of the two ids that View maps to Kode 1 and 2.
		/// </summary>
		private bool ModeFinal()
		{
			return long.Parse(GetAdapter().Request["id"]) == 50501 || long.Parse(GetAdapter().Request["id"]) == 50502;
		}

		/// <summary>
		/// Rejects a Tglkas earlier than Tglsts. When "nobku" is "Y", a fresh instance carrying
		/// only Nobbantu gets the next number, which replaces any typed-in number. The STS record
		/// is updated only after the base insert returns, and only when Idxkode is 0: its Tglvalid
		/// becomes this entry's Tglkas under the "Sah0" label.
		/// </summary>
		public void Insert(string label)
		{
			if (this.Tglkas < this.Tglsts)
			{
				throw new Exception("Tanggal BKU tidak boleh mendahului tanggal STS!");
			}

			if (WebsetControl.GetValset(GetAdapter(), "nobku").Equals("Y"))
			{
				var ctl = new BkudControl();
				ctl.Nobbantu = Nobbantu;
				GetNoUrut(ctl, "Nobukas", 5, "Nobukas");
				Nobukas = ctl.Nobukas;
			}

			base.Insert(label);

			if (Idxkode == 0)
			{
				var sts = new StsControl();
				sts.Unitkey = Unitkey.Trim();
				sts.Nosts = Nosts.Trim();
				sts.Tglvalid = Tglkas;
				sts.Update("Sah0");
			}
		}

		/// <summary>
		/// With an id starting with 40404, the base update runs with an empty label and no date
		/// check. Otherwise Tglvalid must not be earlier than Tglkas (Tglkas 10 March with Tglvalid
		/// 9 March throws) and the "Tglvalid" label is used.
		/// </summary>
		public int Update(string label)
		{
			string lblupdate;

			if (GetAdapter().Request["id"].StartsWith("40404"))
			{
				lblupdate = "";
			}
			else
			{
				if (this.Tglvalid < this.Tglkas)
				{
					throw (new Exception(string.Format("Tanggal jurnal tidak boleh melebihi tanggal BKU!")));
				}

				lblupdate = "Tglvalid";
			}

			return base.Update(lblupdate);
		}

		/// <summary>
		/// Under 40404 ids the row is deleted only while Tglvalid is still MinValue, otherwise an
		/// exception is thrown. Under other ids nothing is deleted; the base update runs with the
		/// "Draft" label instead.
		/// </summary>
		public int Delete(string label)
		{
			if (GetAdapter().Request["id"].StartsWith("40404"))
			{
				if (this.Tglvalid == System.DateTime.MinValue)
				{
					return base.Delete(label);
				}

				throw (new Exception(string.Format("BKU sudah dijurnal! Batalkan jurnal terlebih dahulu sebelum menghapus!")));
			}

			return base.Update("Draft");
		}

		/// <summary>
		/// Position 1 marks Idxkode 1; every other position gives 0, which Insert treats as the
		/// case that updates the STS record.
		/// </summary>
		public void SetLinkKey(HttpContext page, int i)
		{
			this.Position = i;
			this.Idxkode = ((this.Position == 1) ? 1 : 0);
		}

		/// <summary>
		/// Kode is set only for the three known ids; any other id leaves it unchanged. Nobbantu is
		/// normalised from null to "", and cleared entirely when "bkuperrek" is "T". Flgtgl is 0
		/// when "filterbku" is "1" and 1 otherwise. Any exception from the procedure is swallowed,
		/// so the caller gets null.
		/// </summary>
		public IList View(string label)
		{
			IList list = null;
			long id = long.Parse(GetAdapter().Request["id"]);

			switch (id)
			{
				case 40404:
					Kode = 0;
					break;
				case 50501:
					Kode = 1;
					break;
				case 50502:
					Kode = 2;
					break;
			}

			Nobbantu = Nobbantu == null ? "" : Nobbantu;

			if (WebsetControl.GetValset(GetAdapter(), "bkuperrek").Equals("T"))
			{
				Nobbantu = "";
			}

			if (WebsetControl.GetValset(GetAdapter(), "filterbku").Equals("1"))
			{
				try
				{
					Flgtgl = 0;
					list = ExecSP("Wspi_bkud");
				}
				catch (Exception exp) { }
			}
			else
			{
				try
				{
					Flgtgl = 1;
					list = ExecSP("Wspi_bkud");
				}
				catch (Exception exp) { }
			}

			return list;
		}

		/// <summary>
		/// The filter object must expose all seven properties with matching types; a missing
		/// property or a wrong type makes the reflection lookup or the cast throw.
		/// </summary>
		public void SetFilterKey(BaseBO bo)
		{
			base.SetFilterKey(bo);
			this.Nobbantu = (string)bo.GetType().GetProperty("Nobbantu").GetValue(bo, null);
			this.Nmbkas = (string)bo.GetType().GetProperty("Nmbkas").GetValue(bo, null);
			this.Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
			this.Kdunit = (string)bo.GetType().GetProperty("Kdunit").GetValue(bo, null);
			this.Nmunit = (string)bo.GetType().GetProperty("Nmunit").GetValue(bo, null);
			this.Idxkode = (int)bo.GetType().GetProperty("Idxkode").GetValue(bo, null);
			this.Position = (int)bo.GetType().GetProperty("Position").GetValue(bo, null);
		}

		/// <summary>
		/// When "bkuperrek" is "T", Position comes from the session link value, which must parse as
		/// an int. In every case a fresh instance with the current Nobbantu then supplies the next
		/// Nobukas.
		/// </summary>
		public void SetPrimaryKey()
		{
			if (WebsetControl.GetValset(GetAdapter(), "bkuperrek").Equals("T"))
			{
				this.Nobbantu = "";
				this.Position = int.Parse((string)GetAdapter().Session[ConstantApp.SESSION_LINK]);
				this.Idxkode = ((this.Position == 1) ? 1 : 0);
			}

			var ctl = new BkudControl();
			ctl.Nobbantu = Nobbantu;
			GetNoUrut(ctl, "Nobukas", 5, "Nobukas");
			Nobukas = ctl.Nobukas;
		}

		/// <summary>
		/// Starts at page 1 and builds Tgl1/Tgl2 from the "rangetgl" month count and the
		/// "cur_thang" year through UtilityUI.SetDate; either value must parse as an int or this
		/// throws.
		/// </summary>
		public void SetDefaultKey()
		{
			this.Hal = 1;
			int jmlbulan = int.Parse(WebsetControl.GetValset(this.GetAdapter(), "rangetgl"));
			int th = int.Parse(PemdaControl.GetConfigVal("cur_thang"));
			DateTime tgl1, tgl2;
			UtilityUI.SetDate(th, jmlbulan, out tgl1, out tgl2);
			this.Tgl1 = tgl1;
			this.Tgl2 = tgl2;
		}

		public void SetPageKey(HttpContext page)
		{
		}

		/// <summary>
		/// Page titles follow the request id; 50502 is matched by prefix while the other two ids
		/// are parsed. Nobbantu, Position, Idxkode and KodePrefix are read-only only when
		/// "bkuperrek" is "Y". The 40404 id gets page mode 23 and three link tabs, every other id
		/// mode 26 and one tab. ForceOtentikasi is copied onto this entity as well as the
		/// properties.
		/// </summary>
		public IProperties GetProperties()
		{
			ViewListProperties up = (ViewListProperties)base.GetProperties();

			if (long.Parse(GetAdapter().Request["id"]) == 40404)
			{
				up.TitlePage = "BKU BUD";
				up.TitleList = "BKU BUD";
			}
			else if (long.Parse(GetAdapter().Request["id"]) == 50501)
			{
				up.TitlePage = "Jurnal Penyetoran";
				up.TitleList = "Jurnal Penyetoran";
			}
			else if (GetAdapter().Request["id"].StartsWith("50502"))
			{
				up.TitlePage = "Jurnal Transfer Antar Bank";
				up.TitleList = "Jurnal Transfer Antar Bank";
			}

			up.TitleFilter = "Unit Organisasi";

			up.StatementLabelForDeleteList = "";
			up.StatementLabelForLoadList = "PK";
			up.StatementLabelForSaveList = "";
			up.StatementLabelForViewList = "All";

			up.FindFields = new string[] { "No BKU", "Tanggal Kas", "Nomor", "Tanggal Valid", "Nilai" };
			if (WebsetControl.GetValset(GetAdapter(), "bkuperrek").Equals("Y"))
			{
				up.ReadOnlyFields = new string[] { "Nobbantu", "Tgl1", "Tgl2", "Hal", "Position", "Idxkode", "KodePrefix" };
			}
			else
			{
				up.ReadOnlyFields = new string[] { "Tgl1", "Tgl2", "Hal" };
			}
			up.PrimaryKeys = new string[] { "Nobukas" };
			up.AllowNulls = new string[] { "Uraian" };
			up.WidthForm = "80%";
			up.ModeGrid = 6;
			up.ModePage = (long.Parse(GetAdapter().Request["id"]) == 40404) ? 23 : 26;
			up.TitleLinks = (long.Parse(GetAdapter().Request["id"]) != 40404) ? new string[] { "Penerimaan" } : new string[] { "Penerimaan", "Pengeluaran", "Transfer" };

			up.ForceOtentikasi = WebsetControl.GetValset(GetAdapter(), "superuser").Equals("Y");
			this.ForceOtentikasi = up.ForceOtentikasi;
			up.RefreshFilter = true;
			return up;
		}

		/// <summary>
		/// The first column binds Nobku, so the grid shows the number without its "-" suffix.
		/// </summary>
		public override DataControlFieldCollection GetColumns()
		{
			var list = new DataControlFieldCollection();
			list.Add(Fields.GetLinkBoundField("Nobku=Nomor", typeof(string), 16));
			list.Add(Fields.GetTextBoundField("Tglkas=Tanggal Kas", typeof(DateTime), 10, HorizontalAlign.Center));
			list.Add(Fields.GetTextBoundField("Nosts=No STS", typeof(string)));
			list.Add(Fields.GetTextBoundField("Tglvalid=Tanggal Valid", typeof(DateTime), 10, HorizontalAlign.Center));
			list.Add(Fields.GetTextBoundField("Penerimaan", typeof(decimal), 15));
			return list;
		}

		/// <summary>
		/// The Nobbantu lookup is offered only when "bkuperrek" is "Y". Position is folded so 0 or
		/// 1 stays 1 and any larger value becomes 3, e.g. 2 becomes 3, before "Npage" plus Position
		/// is loaded for the current Nobbantu.
		/// </summary>
		public HashTableofParameterRow GetFilters(HttpContext page)
		{
			var has = new HashTableofParameterRow();

			if (WebsetControl.GetValset(page, "bkuperrek").Equals("Y"))
			{
				has.Add(ParameterRowValid49.GetRowLookupNobbantu(page, this, false).SetAllowRefresh(true));
			}

			has.Add(new ParameterRowDate("Tgl1=Dari Tanggal", this).SetAllowRefresh(true));
			has.Add(new ParameterRowDate("Tgl2=Sampai Tanggal", this).SetAllowRefresh(true));

			Position = (Position <= 1) ? 1 : 3;
			var data = new BkudControl();
			data.Nobbantu = Nobbantu;
			data.Load("Npage" + Position);

			return has;
		}

		/// <summary>
		/// When the clicked filter concerns Nosts and one is chosen, the STS record is loaded and
		/// each of its fields outside daField is copied here. The excluded names keep this entry's
		/// own validation date, paging and link state, plus its bank-book fields when "bkuperrek"
		/// is "Y". A field this class lacks, or one of another type, throws on copy and is skipped.
		/// </summary>
		public void FilterClick(object sender)
		{
			if (((ImageButton)sender).CommandArgument.Contains("Nosts") && Nosts != "")
			{
				var sts = new StsControl();
				sts.Unitkey = Unitkey;
				sts.Nosts = Nosts;
				sts = (StsControl)sts.Load("No");

				string[] daField;
				if (WebsetControl.GetValset(GetAdapter(), "bkuperrek").Equals("Y"))
				{
					daField = new string[] { "Noreg", "Tglvalid", "Nobbantu", "Nmbkas", "Position", "Kode", "Idxkode", "Tgl1", "Tgl2", "Hal" };
				}
				else
				{
					daField = new string[] { "Noreg", "Tglvalid", "Position", "Kode", "Idxkode", "Tgl1", "Tgl2", "Hal" };
				}

				string[] listField = sts.GetFields();
				for (int i = 0; i < listField.Length; i++)
				{
					if (Array.IndexOf(daField, listField[i]) == -1)
					{
						object nilai = sts.GetType().GetProperty(listField[i]).GetValue(sts, null);
						try
						{
							GetType().GetProperty(listField[i]).SetValue(this, nilai, null);
						}
						catch (Exception exp) { }
					}
				}
			}

			// Changing Nobbantu resets Hal to 0.
			if (((ImageButton)sender).CommandArgument.Contains("Nobbantu"))
			{
				Hal = 0;
			}

			this.SetPageKey(GetAdapter());
		}

		/// <summary>
		/// Fields can be edited in the 40404 mode or for a super user. The number box is disabled
		/// when numbers are generated automatically. Nobbantu is never enabled here. Tglvalid is
		/// shown only when the form is not editable.
		/// </summary>
		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			bool bedit = ModeDraft() || AllowSuperUser;
			bool bnobku = (WebsetControl.GetValset(GetAdapter(), "nobku").Equals("Y")) ? true : false;

			var has = new HashTableofParameterRow();
			has.Add(new ParameterRowTextBox(page, this, "Nobku=Nomor", false, 50).SetEnable(!bnobku));
			has.Add(new ParameterRowDate("Tglkas=Tanggal Kas", this).SetEditable(bedit));
			has.Add(ParameterRowValid49.GetRowLookupStsbud(page, this, false).SetEditable(bedit).SetAllowRefresh(true));
			has.Add(ParameterRowValid49.GetRowLookupNobbantu(page, this, false).SetEnable(false));
			has.Add(ParameterRowValid49.GetRowLookupKdbukti(page, this, false).SetEditable(bedit));
			has.Add(new ParameterRowTextBox(page, this, "Nobuktikas=No Bukti", bedit, 50));
			has.Add(new ParameterRowMemo(page, this, "Uraian", bedit, 0));
			has.Add(new ParameterRow("Idxttd=Penandatangan", 12, JabttdControl.GetList("04.501"), "Idxttd=Nipnama", 0).SetEditable(bedit));
			if (bedit == false)
			{
				has.Add(new ParameterRowDate("Tglvalid=Tanggal Valid", this));
			}
			return has;
		}
	}
}
