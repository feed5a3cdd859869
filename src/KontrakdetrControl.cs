/*
 * Handles the detail lines of a KontrakControl contract, which are keyed by Mtgkey, Unitkey and
 * Nokon. SetFilterKey copies the unit, contract number, Kdkegunit and the contract's Nilai from
 * the parent. View then stamps Kdkegunit and NilaiRKA onto each loaded line, so SetFilterKey has
 * to run before View. Delete removes the line in two statements and then runs a stored procedure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    /// <summary>
    /// Obyek Rincian
    /// </summary>
    [Serializable]
    public class KontrakdetrControl : BaseDataControlUI, IDataControlUI
    {
        #region Primary Key
        /// <summary>
        /// Although this field is grouped as the primary key, GetProperties lists Mtgkey, Unitkey
        /// and Nokon as the keys instead.
        /// </summary>
        private int _Kd_bulan;
        #endregion

        #region Class Variables
        private String _Mtgkey = null;
        private String _Kdper = null;
        private String _Nmper = null;
        private Decimal _Nilai = 0;
        private String _Kdkegunit = null;
        /// <summary>
        /// NilaiRKA holds the parent contract's Nilai, not the line's own amount.
        /// </summary>
        private Decimal _NilaiRKA = 0;
        private String _Nokon = null;
        private String _Unitkey = null;
        #endregion

        #region Class Property
        //PK
        public int Kd_bulan { get { return _Kd_bulan; } set { _Kd_bulan = value; } }

        //Property
        public String Mtgkey { get { return _Mtgkey; } set { _Mtgkey = value; } }
        public String Kdper { get { return _Kdper; } set { _Kdper = value; } }
        public String Nmper { get { return _Nmper; } set { _Nmper = value; } }
        public Decimal Nilai { get { return _Nilai; } set { _Nilai = value; } }
        public String Kdkegunit { get { return _Kdkegunit; } set { _Kdkegunit = value; } }
        public Decimal NilaiRKA { get { return _NilaiRKA; } set { _NilaiRKA = value; } }
        public String Nokon { get { return _Nokon; } set { _Nokon = value; } }
        public String Unitkey { get { return _Unitkey; } set { _Unitkey = value; } }
        #endregion

        #region IDataControlUI Members
        public IList View(String label)
        {
            IList list = base.View(label);
            // Every row receives the values held by this control, so all lines show the same
            // Kdkegunit and NilaiRKA. The rows' types must expose these two properties, or
            // GetProperty returns null and SetValue throws.
            for (int i = 0; i < list.Count; i++)
            {
                list[i].GetType().GetProperty("Kdkegunit").SetValue(list[i], Kdkegunit, null);
                list[i].GetType().GetProperty("NilaiRKA").SetValue(list[i], NilaiRKA, null);
            }
            return list;
        }

        public int Delete(String label)
        {
            // The "Detil" statement runs before the labelled delete. Only the row count from the
            // labelled delete is returned, and the counts from the first delete and the stored
            // procedure are not used.
            base.Delete("Detil");
            int rows = base.Delete(label);
            // "UpdateDetilKontrak" runs only after both deletes have returned without throwing.
            base.ExecSP("UpdateDetilKontrak");
            return rows;
        }

        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            
            properties.TitlePage = "Kontrak";
            properties.TitleList = "Detil Kontrak";
            properties.TitleFilter = "Kontrak";
            properties.FindFields = new String[] { "Kode", "Uraian" };
            // The key name matches the Mtgkey property.
            properties.PrimaryKeys = new String[] { "Mtgkey", "Unitkey", "Nokon" };
            properties.ReadOnlyFields = new String[] { "Unitkey", "Nokon", "Kdper", "Nmper" };
            properties.WidthForm = "80%";
            properties.ModeGrid = (int)ModeType.edit;
            properties.ModePage = (int)ModeType.hapus + (int)ModeType.edit;
            properties.EntryStyle = (int)EntryLayouts.Tabular;
            properties.Footers = new int[] { 0, 2, 1 };

            // RefreshParent asks the framework to reload the parent view after changes here,
            // keeping the parent in step with these lines.
            properties.RefreshParent = true;

            return properties;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            columns.Add(Fields.GetLinkBoundField("Kdper=Kode", typeof(String), 15));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(String)));
            columns.Add(Fields.GetTextBoundField("Nilai", typeof(Decimal), 15));
            return columns;
        }
        #endregion

        #region IDataControlUISetFilterKey Members
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            Unitkey = ((KontrakControl)bo).Unitkey;
            Nokon = ((KontrakControl)bo).Nokon;
            Kdkegunit = ((KontrakControl)bo).Kdkegunit;
            // The parent's Nilai is stored as NilaiRKA. View later copies it onto every line.
            NilaiRKA = ((KontrakControl)bo).Nilai;
        }
        #endregion
    }
}
