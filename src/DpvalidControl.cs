/*
 * Handles validation of test lists (DP) by reusing DpControl's persistence, so every write becomes
 * an Update under a fixed statement label. Listing always runs the "Valid" statement, filtered by
 * the validation date. Insert marks the selected list with "Valid", and Delete sends it back with
 * "Draft"; neither adds nor removes a row.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class DpvalidControl : DpControl, IDataControlUIEntry
    {
        public DpvalidControl()
        {
            XMLName = "Dp";
        }

        #region IDataControlUI Members

        public IProperties GetProperties()
        {
            var p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "Penatausahaan BUD - Pengiriman Daftar Penguji";
            p.TitleList = "Pengiriman Daftar Penguji";
            p.TitleFilter = "Tanggal Valid";
            p.ReadOnlyFields = new[] { "Idxkode", "Tglvalid" };

            p.ModeGrid = 2;
            p.EntryStyle = 2;

            return p;
        }

        public override DataControlFieldCollection GetColumns()
        {
            var cols = new DataControlFieldCollection();
            cols.Add(Fields.GetTextBoundField("Nodp=Nomor", typeof(string), 20));
            cols.Add(Fields.GetTextBoundField("Tgldp=Tanggal", typeof(DateTime), 12, HorizontalAlign.Center));
            cols.Add(Fields.GetTextBoundField("Nama=Penguji", typeof(string), 30));
            cols.Add(Fields.GetTextBoundField("Berita", typeof(string), 30));

            return cols;
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            var filters = new HashTableofParameterRow();

            // The only filter is a date parameter bound to Tglvalid, which the grid shows
            // read-only.
            filters.Add(new ParameterRowDate("Tglvalid=Tanggal Valid", this));

            return filters;
        }
        #endregion

        #region IDataControlUIEntry Members

        /// <summary>
        /// Whatever label the caller passes is replaced, so the list always comes from the "Valid"
        /// statement.
        /// </summary>
        public IList View(string label)
        {
            label = "Valid";
            return base.View(label);
        }

        /// <summary>
        /// Nodp is taken from the text before the first "-" in the selected key. The record is then
        /// updated with "Valid" instead of inserted.
        /// </summary>
        public void Insert(string label)
        {
            string id = Parameter.Key;
            string[] keys;
            keys = id.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            Nodp = keys[0].Trim();
            label = "Valid";
            Update(label);
        }

        /// <summary>
        /// Deleting runs the "Draft" update and returns its count instead of removing the record.
        /// </summary>
        public int Delete(string label)
        {
            label = "Draft";
            return Update(label);
        }
        #endregion
    }
}
