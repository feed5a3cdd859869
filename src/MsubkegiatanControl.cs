/*
 * Child level of MkegiatanControl that reads and writes the same "Mkegiatan" XML name. Each child
 * links to its parent through ParentNukeg, which SetFilterKey takes from the parent object's
 * Nukeg. Insert saves the child and then marks the parent as Tipekeg.TIPE_HEADER. Delete turns the
 * parent back to "D" once no children remain. Load strips the parent prefix from Nukeg for
 * display. View always runs the "Sub" statement, whatever label it receives.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using CoreNET.Common.Base;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;
using CoreNET.Common.BO;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class MsubkegiatanControl : MkegiatanControl, IDataControlUIUniqueFieldEntry
    {
        public MsubkegiatanControl()
            : base()
        {
            XMLName = "Mkegiatan";
        }

        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitleList = "Sub Kegiatan";
            p.RefreshParent = true;
            return p;
        }
        /// <summary>
        /// The label is ignored; every call uses "Sub".
        /// </summary>
        public IList View(string label)
        {
            IList rows = base.View("Sub");
            return rows;
        }
        
        public void Insert(string label)
        {
            // SetPrimaryKey sets Levelkeg to "2", but the next assignment overwrites it with
            // ParamKegiatan.SUBKEG, so the constant decides the stored level.
            this.Type = Tipekeg.TIPE_DETAIL;

            if (this.Sinkron)
                this.SetPrimaryKey();

            this.Levelkeg = ParamKegiatan.SUBKEG;
            this.Kdkegunit = NextkeyControl.GetNextkey(this);
            
            base.Insert(label);
            // After the child is inserted, the parent is found by Unitkey, Idprgrm and Nukeg equal
            // to ParentNukeg through the "Nukeg" load, then saved with header type. This happens
            // on every insert, even if the parent is already a header.
            MkegiatanControl reset = new MkegiatanControl();
            reset.Unitkey = this.Unitkey;
            reset.Idprgrm = this.Idprgrm;
            reset.Nukeg = this.ParentNukeg;
            reset.Load("Nukeg");
            reset.Type = Tipekeg.TIPE_HEADER;
            reset.Update("");
        }

        /// <summary>
        /// Levelkeg is forced to SUBKEG before every update, whatever it held after the load.
        /// </summary>
        public int Update(string label)
        {
            this.Levelkeg = ParamKegiatan.SUBKEG;
            int retval=  base.Update(label);
            return retval;
            
        }

        /// <summary>
        /// After deleting, if the "Sub" view returns no rows, the parent record found by ParentNukeg is
        /// reset to type "D". The load uses the "Nukeg" label with Nukeg set to the parent code.
        /// </summary>
        public int Delete(string label)
        {
            // The label argument is not used; the base delete always gets "".
            int retval = base.Delete("");
            
            IList rows = this.View("Sub");
            

            if (rows.Count == 0)
            {
                MkegiatanControl reset = new MkegiatanControl();
                reset.Unitkey = this.Unitkey;
                reset.Idprgrm = this.Idprgrm;
                reset.Nukeg = this.ParentNukeg;
                reset.Load("Nukeg");
                reset.Type = "D";
                reset.Update("");
            }
            return retval;
        }

        /// <summary>
        /// Returns this rather than the base result. For example, ParentNukeg "01" and a stored
        /// Nukeg "01.02" leave Nukeg as ".02". A null Nukeg with a non-empty ParentNukeg throws
        /// from StartsWith.
        /// </summary>
        public BaseBO Load(string label)
        {
            base.Load(label);
            
            // Strips the parent code so the form shows only the child segment. Only the leading
            // parent code is removed.
            if (!string.IsNullOrEmpty(this.ParentNukeg) && this.Nukeg.StartsWith(this.ParentNukeg))
                this.Nukeg = this.Nukeg.Substring(this.ParentNukeg.Length);

            return this;
        }

        public void SetPrimaryKey()
        {
            // The "frmtsubkeg" setting picks length 2 for "00" and 3 otherwise. GetNoUrut also
            // gets the "Sub" statement and ParentNukeg.
            if (WebsetControl.GetValset(GetAdapter(), "frmtsubkeg").Equals("00"))
                GetNoUrut(this, "Nukeg", 2, "Sub", ParentNukeg, ".");
            else
                GetNoUrut(this, "Nukeg", 3, "Sub", ParentNukeg, ".");

            this.Levelkeg = "2";
        }


        /// <summary>
        /// Declared with new, so it hides the parent method; it still calls
        /// MkegiatanControl.SetFilterKey first to copy Unitkey and Idprgrm.
        /// </summary>
        public new void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            try
            {
                // A missing Nukeg property or a null value is swallowed, and ParentNukeg then
                // keeps whatever it held before.
                ParentNukeg = ((string)bo.GetType().GetProperty("Nukeg").GetValue(bo, null)).Trim();
            }
            catch (Exception)
            {
            }
            
        }
    }
}
