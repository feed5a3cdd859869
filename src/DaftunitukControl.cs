/*
 * Data-entry control for the unit kerja rows under one SKPD, keyed by the pair Unitkeyskpd and
 * Unitkeyuk. SetPageKey fills Kdtahap from the current tahapan. After any save or delete, Transfer
 * reads the request's "id" and runs one of the named transfer commands through Execute, passing
 * the SKPD key and that Kdtahap. Option.Mode and the "ukpendptn" and "ukrtl" settings decide which
 * extra transfers run.
 */
using System;
using System.Collections;
using CoreNET.Common.Base;
using System.Web.UI.WebControls;
using CoreNET.Common.BO;
using Talteno.Valid49.Util;
using Talteno.Valid49.BO;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
	[Serializable]
	public class DaftunitukControl : CoreNET.Common.Base.BaseDataControlUIEntry, CoreNET.Common.Base.IDataControlUIEntry
	{
        private string _Kdunitskpd;
        private string _Nmunitskpd;
        private string _Unitkeyskpd;
        private string _Unitkeyuk;
        private string _Kdunituk;
        private string _Nmunituk;
        private string _Kdtahap;

        public string Kdunitskpd
        {
            get { return this._Kdunitskpd; }
            set { this._Kdunitskpd = value; }
        }

        /// <summary>
        /// Alias for Kdunitskpd: reading or writing Kdunit reads or writes the same _Kdunitskpd
        /// field, and GetProperties lists both names as read-only.
        /// </summary>
        public string Kdunit
        {
            get { return this.Kdunitskpd; }
            set { this.Kdunitskpd = value; }
        }

        public string Nmunitskpd
        {
            get { return this._Nmunitskpd; }
            set { this._Nmunitskpd = value; }
        }

        public string Unitkeyskpd
        {
            get { return this._Unitkeyskpd; }
            set { this._Unitkeyskpd = value; }
        }

        public string Unitkeyuk
        {
            get { return this._Unitkeyuk; }
            set { this._Unitkeyuk = value; }
        }

        public string Kdunituk
        {
            get { return this._Kdunituk; }
            set { this._Kdunituk = value; }
        }

        public string Nmunituk
        {
            get { return this._Nmunituk; }
            set { this._Nmunituk = value; }
        }

        public string Kdtahap
        {
            get { return this._Kdtahap; }
            set { this._Kdtahap = value; }
        }

        /// <summary>
        /// Both AfterSave and AfterDelete run the same Transfer, so the compiled data is refreshed
        /// however the row set changed.
        /// </summary>
        public void AfterSave()
        {
            Transfer();
        }

        public void AfterDelete()
        {
            Transfer();
        }

        public void Transfer()
        {
            // long.Parse throws if the request has no "id" or a non-numeric one. Only 3040403 and
            // 30309 are handled; any other id does nothing.
            if (long.Parse(this.GetAdapter().Request["id"]) == 3040403L)
            {
                Hashtable hashTable = new Hashtable();
                hashTable["unitkeyskpd"] = this.Unitkeyskpd;
                hashTable["kdtahap"] = this.Kdtahap;
                // Under Mode 0 this branch runs no transfer at all, while the 30309 branch below
                // still runs its base transfer.
                if (Talteno.Valid49.Util.Option.Mode != 0)
                {
                    Execute(GetAdapter(), "WSP_TRANSFER_DPAUK_KE_DPA", hashTable);
                }
            }
            else if(long.Parse(this.GetAdapter().Request["id"]) == 30309L)
            {
                Hashtable hashTable = new Hashtable();
                hashTable["unitkeyskpd"] = this.Unitkeyskpd;
                hashTable["kdtahap"] = this.Kdtahap;
                if (Talteno.Valid49.Util.Option.Mode != 0)
                {
                    Execute(GetAdapter(), "WSP_TRANSFER_RKAUK_KE_RKA", hashTable);
                    // The optional transfers run only when their setting is exactly "Y", and only
                    // after the base RKAUK transfer.
                    if (WebsetControl.GetValset(GetAdapter(), "ukpendptn").Equals("Y"))
                        Execute(GetAdapter(), "WSP_TRANSFER_RKAUK_KE_RKAD", hashTable);
                    if (WebsetControl.GetValset(GetAdapter(), "ukrtl").Equals("Y"))
                        Execute(GetAdapter(), "WSP_TRANSFER_RKARTLUK_KE_RKA", hashTable);
                }
                else
                {
                    Execute(GetAdapter(), "WSP_TRANSFER_RKAUK_KE_RKA", hashTable);
                }
            }
        }

        public IProperties GetProperties()
		{
			ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "Kompilasi Belanja Unit Kerja";
            properties.TitleList = "Unit Kerja";
            properties.TitleFilter = "Unit Organisasi (SKPD)";
			properties.StatementLabelForDeleteList = "";
			properties.StatementLabelForLoadList = "PK";
			properties.StatementLabelForSaveList = "";
			properties.StatementLabelForViewList = "All";
			// A row is identified by both keys together, so one unit kerja can appear under
			// several SKPDs.
			properties.PrimaryKeys = new string[] {"Unitkeyskpd", "Unitkeyuk"};
			properties.FindFields = new string[] {"Kode", "Uraian"};
            properties.ReadOnlyFields = new string[] { "Unitkeyskpd", "Kdunit", "Kdunitskpd" };
			properties.WidthForm = "80%";
			properties.EntryStyle = (int)Constant.EntryStyle.Multiple;
			properties.ModeGrid = (int)Constant.Mode.RKA;
            properties.ModePage = (int)Constant.Mode.RKAUK;
			return properties;
		}

		public override DataControlFieldCollection GetColumns()
		{
            DataControlFieldCollection result = new DataControlFieldCollection();
            result.Add(Fields.GetTextBoundField("Kdunituk"));
            result.Add(Fields.GetTextBoundField("Nmunituk"));

			return result;
		}

		public HashTableofParameterRow GetFilters(System.Web.HttpContext page)
		{
			HashTableofParameterRow htable = new HashTableofParameterRow();
			htable.Add(ParameterRowValid49.GetRowLookupUnitkeyUk(page, this, false).SetAllowRefresh(true));
			return htable;
		}

		public void SetFilterKey(CoreNET.Common.Base.BaseBO bo)
		{
		}

        public void LoadData()
        {
        }

        public void SetPageKey(System.Web.HttpContext page)
        {
            // Transfer passes this value as "kdtahap", so if this has not run beforehand the
            // transfer gets a null tahap.
            Kdtahap = TahapControl.GetTahapan(page);
        }

        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
		{
			HashTableofParameterRow htable = new HashTableofParameterRow();
			// Only the two keys are entry fields; the names shown in the grid come from the
			// lookup.
			htable.Add(new ParameterRowTextBox(page, this, "Unitkeyskpd", true, 0), 1);
			htable.Add(new ParameterRowTextBox(page, this, "Unitkeyuk", true, 0), 2);
			return htable;
		}

        public bool AllowChildren()
        {
            return true;
        }
	}
}
