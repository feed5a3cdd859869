/*
 * Lists the detail lines of a parent record by handing off to another detail control chosen from
 * the session link value and Idxkode. SetFilterKey must run first. It takes Unitkey and the
 * document number from the parent, loads the parent record to get Idxkode and Kdstatus, and
 * derives Nojetra from a second session value. View then creates the matching control in dctemp,
 * copies these keys onto it by reflection, and returns its "All" list. GetProperties reuses
 * dctemp's page settings once View has set it.
 */
using System;
using System.Collections.Generic;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System.Web.UI.WebControls;

namespace Talteno.Valid49.BO
{
    [Serializable()]
    public class BkuddetControl : RkmdetControl, IDataControlUI
    {
        /// <summary>
        /// Control created by View; it stays null until View runs, and GetProperties then falls
        /// back to the base properties.
        /// </summary>
        private IDataControlUI dctemp;
        public System.Collections.IList View(string label)
    	{
            // SESSION_LINK picks the family: 1 uses the Rkmdet... controls keyed by Nosts, 2 uses
            // the Sp2ddet... controls keyed by Nosp2d.
            int link = int.Parse(base.GetAdapter().Session[ConstantApp.SESSION_LINK].ToString());
            if (link == 1)
            {
                // Idxkode selects the concrete class; for example, link 1 with Idxkode 3 gives
                // RkmdetrtlControl, and link 2 with Idxkode 3 gives Sp2ddetrtlControl.
                switch (Idxkode)
                {
                    case 1:
                        dctemp = new RkmdetdControl();
                        break;
                    case 3:
                        dctemp = new RkmdetrtlControl();
                        break;
                    case 2:
                        dctemp = new RkmdetrControl();
                        break;
                    case 5:
                        dctemp = new RkmdetbControl();
                        break;
                    case 6:
                        dctemp = new RkmdettControl();
                        break;
                }
                // dctemp is typed only as IDataControlUI, so the key is set through reflection by
                // property name, and the concrete class must expose a public "Nosts" property.
                dctemp.GetType().GetProperty("Nosts").SetValue(dctemp, Nosts, null);
            }
            else if (link == 2)
            {
                switch (Idxkode)
                {
                    case 1:
                        dctemp = new Sp2ddetdControl();
                        break;
                    case 3:
                        dctemp = new Sp2ddetrtlControl();
                        break;
                    case 2:
                        dctemp = new Sp2ddetrControl();
                        break;
                    case 5:
                        dctemp = new Sp2ddetbControl();
                        break;
                }
                // In link 2 this class's Nosts holds the number read from the parent's Nosp2d, so
                // it is written back to the delegate under that name.
                dctemp.GetType().GetProperty("Nosp2d").SetValue(dctemp, Nosts, null);
            }
            // These three keys are copied for either link value, so the delegate filters on the
            // same unit, Nojetra and status that SetFilterKey derived.
            dctemp.GetType().GetProperty("Unitkey").SetValue(dctemp, Unitkey, null);
            dctemp.GetType().GetProperty("Nojetra").SetValue(dctemp, Nojetra, null);
            dctemp.GetType().GetProperty("Kdstatus").SetValue(dctemp, Kdstatus, null);
            
            // The label argument is ignored; the delegate always lists with its "All" statement.
            return ((IDataControl)dctemp).View("All");
        }
        public void SetFilterKey(BaseBO bo)
        {
            // The base call first fills Nosts, Kdstatus, Tglvalid and the other keys according to
            // the request id; the branches below then overwrite Unitkey, Nosts, Idxkode, Kdstatus
            // and Nojetra for the active link.
            base.SetFilterKey(bo);
            int link = int.Parse(base.GetAdapter().Session[ConstantApp.SESSION_LINK].ToString());
            if (link == 1)
            {
                Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
                Nosts = (string)bo.GetType().GetProperty("Nosts").GetValue(bo, null);
                StsControl sts = new StsControl();
                sts.Unitkey = Unitkey;
                sts.Nosts = Nosts;
                // Load("PK") reads the parent by Unitkey and Nosts and returns an object that
                // replaces sts, and Idxkode and Kdstatus come from that loaded record.
                sts = (StsControl)sts.Load("PK");
                Idxkode = sts.Idxkode;
                Kdstatus = sts.Kdstatus;
                int position = int.Parse(base.GetAdapter().Session[ConstantApp.SESSION_LINK2].ToString());
                // A SESSION_LINK2 value of 1 gives "11"; any other number, for example 2, gives
                // "13".
                Nojetra = position == 1 ? "11" : "13";
            }
            else if (link == 2)
            {
                Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
                Nosts = (string)bo.GetType().GetProperty("Nosp2d").GetValue(bo, null);
                Sp2dControl sp2d = new Sp2dControl();
                sp2d.Unitkey = Unitkey;
                sp2d.Nosp2d = Nosts;
                // Same lookup as link 1, but keyed on Nosp2d through Sp2dControl.
                sp2d = (Sp2dControl)sp2d.Load("PK");
                Idxkode = sp2d.Idxkode;
                Kdstatus = sp2d.Kdstatus;
                int position = int.Parse(base.GetAdapter().Session[ConstantApp.SESSION_LINK2].ToString());
                // Position 1 gives "21", position 2 gives "23", and any other value leaves Nojetra
                // as an empty string.
                Nojetra = position == 1 ? "21" : (position == 2?"23":"");
            }
        }
        /// <summary>
        /// Intentionally empty, so the base class's page-key handling is not run for this control.
        /// </summary>
        public void SetPageKey(System.Web.HttpContext page)
        {
        }
        public new IProperties GetProperties()
        {
            if (dctemp == null)
                return base.GetProperties();
            // The cast assumes the delegate returns ViewListProperties, and the settings below are
            // written onto that delegate's properties object.
            ViewListProperties properties = (ViewListProperties)dctemp.GetProperties();
            properties.ReadOnlyFields = new string[] { "Kdper", "Nmper" };
            int link = int.Parse(base.GetAdapter().Session[ConstantApp.SESSION_LINK].ToString());
            if (link == 1)
            {
                // Link 1 gets a single title link; every other link value gets three.
                properties.TitleLinks = new string[] { "Penerimaan" };
            }
            else
            {
                properties.TitleLinks = new string[] { "Pembebanan", "Potongan Pembebanan", "Pajak" };
            }
            return properties;
        }
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            // The same three columns as the base class: code and amount at width 15, and
            // description with no width given.
            columns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            columns.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
            return columns;
        }
    }
}
