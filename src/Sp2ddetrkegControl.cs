/*
 * Three grid controls over the "Sp2ddetr" XML data, each derived from Sp2ddetrControl, set list
 * titles, read-only fields, grid modes and columns for detail rows. Sp2ddetmultikegControl builds
 * its list from base rows of Type "D" only: it copies its own header fields onto each row and sets
 * each row's Nilai to the total under Nojetra "21" minus the total under "23". Its Insert reads a
 * dash-separated key and picks Nojetra from the SESSION_LINK3 session value. The other two
 * controls set Nojetra while the page key is set, so that step must run before rows are read or
 * saved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System.Xml.Serialization;
using CoreNET.Common.BO;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class Sp2ddetrkegControl : Sp2ddetrControl, IDataControlUI
    {
        public Sp2ddetrkegControl()
        {
            XMLName = "Sp2ddetr";
        }

        /// <summary>
        /// Calls the base with HttpContext.Current rather than the page argument. The session value
        /// "1" gives Nojetra "21", and any other integer gives "23"; Position also takes the parsed
        /// number. A missing or non-numeric value makes int.Parse throw. The catch discards that
        /// exception and the assignments after it, so Nojetra and Position keep their earlier
        /// values.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            try
            {
                base.SetPageKey(HttpContext.Current);
                int nilaiIndex = int.Parse((string)page.Session[ConstantApp.SESSION_LINK3]);
                Position = nilaiIndex;
                Nojetra = (nilaiIndex == 1) ? "21" : "23";
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Declared with new, so a call made through the base type does not reach it. Rows can be
        /// deleted only in draft mode while Tglvalid still equals default(DateTime). Once a
        /// validation date is set, or outside draft mode, the grid is read-only.
        /// </summary>
        public new IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();

            prop.TitleList = "Rincian Rekening";
            prop.TitleLinks = new string[] { "Pembebanan" };
            prop.ReadOnlyFields = new string[] { "Unitkey", "Nosp2d", "Kdper", "Nmper", "Nojetra", "Idxsko", "Tglsp2d", "Kdtahap", "Kdkegunit" };
            prop.EntryStyle = EntryStyles.Simple;
            if (Sp2dControl.ModeDraft(this))
            {
                if (!Tglvalid.Equals(default(DateTime)))
                {
                    prop.ModeGrid = GridModes.ReadOnly;
                }
                else
                {
                    prop.ModeGrid = GridModes.Delete;
                }
            }
            else
            {
                prop.ModeGrid = GridModes.ReadOnly;
            }
            prop.LookupLabelQuery = "Sp2ddetrkeg";
            prop.RefreshParent = true;
            prop.Footers = new int[] { 0, 2, 1 };
            return prop;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection result = new DataControlFieldCollection();

            result.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            result.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            result.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));

            return result;
        }
    }
    [Serializable]
    public class Sp2ddetmultikegControl : Sp2ddetrControl, IDataControlUI
    {
        public Sp2ddetmultikegControl()
        {
            XMLName = "Sp2ddetr";
        }

        /// <summary>
        /// The label argument is ignored, and the base view always runs the "Filter" query on this
        /// control. Each kept row gets its Nilai as a difference of two totals. Both totals use one
        /// probe object that carries only Unitkey, Nosp2d and Kdkegunit, with Nojetra switched
        /// between the calls. For example, a "21" total of 500 and a "23" total of 120 give a Nilai
        /// of 380. Rows of any other Type are dropped from the result.
        /// </summary>
        public new IList View(string label)
        {
            IList ls = base.View(XMLName, "Filter", this);
            ArrayList lsResult = new ArrayList();
            foreach (Sp2ddetrControl sp2dkegControl in ls)
            {
                if (sp2dkegControl.Type == "D")
                {
                    sp2dkegControl.Tglsp2d = this.Tglsp2d;
                    sp2dkegControl.Kdstatus = this.Kdstatus;
                    sp2dkegControl.Tglvalid = Tglvalid;
                    sp2dkegControl.Tglsko = this.Tglsko;
                    sp2dkegControl.Idxsko = this.Idxsko;

                    Sp2ddetrControl bo = new Sp2ddetrControl();
                    bo.Unitkey = sp2dkegControl.Unitkey;
                    bo.Nosp2d = sp2dkegControl.Nosp2d;
                    bo.Kdkegunit = sp2dkegControl.Kdkegunit;

                    bo.Nojetra = "21";
                    decimal nilai1 = UtilityBO.GetTotal("All", bo, "Nilai");

                    bo.Nojetra = "23";
                    decimal nilai2 = UtilityBO.GetTotal("All", bo, "Nilai");
                    sp2dkegControl.Nilai = nilai1 - nilai2;

                    lsResult.Add(sp2dkegControl);
                }
            }

            return lsResult;
        }

        /// <summary>
        /// The label is ignored, and the base delete always receives "Keg".
        /// </summary>
        public int Delete(string label)
        {
            int result = base.Delete("Keg");

            return result;
        }

        /// <summary>
        /// The key is split on "-" with empty parts removed. For example, "K01-M02-D" gives
        /// Kdkegunit "K01", Mtgkey "M02" and Type "D". A key with fewer than three parts throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void Insert(string label)
        {
            string[] keys = Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);

            Kdkegunit = keys[0];
            Mtgkey = keys[1];
            Type = keys[2];

            if (Type == "D")
            {
                Exception exception = null;
                // A missing session value is treated like "1" and gives Nojetra "21".
                if (GetAdapter().Session[ConstantApp.SESSION_LINK3] == null || ((string)GetAdapter().Session[ConstantApp.SESSION_LINK3] == "1"))
                {
                    Nojetra = "21";
                }
                else
                {
                    Nojetra = "23";
                }

                if (exception == null)
                {
                    Nilai = 0;
                    // Only when Idxkode is 6 is Nilai seeded from the DaskrControl value times the
                    // "prosenup" web setting. In every other case Nilai stays 0.
                    if (Idxkode == 6)
                    {
                        // cari nilai
                        DaskrControl daskrControl = new DaskrControl();
                        daskrControl.Kdtahap = (string) GetAdapter().Session["KDTAHAP"];
                        daskrControl.Unitkey = Unitkey;
                        daskrControl.Mtgkey = Mtgkey;
                        daskrControl.Kdkegunit = Kdkegunit;
                        ((BaseDataControl)daskrControl).Load("Kdtahap");

                        // ToString("0") drops the decimals with rounding, so 1234.56 is written as
                        // "1235" before the expression is evaluated.
                        string eks = daskrControl.Nilai.ToString("0") + " * " + WebsetControl.GetValset(GetAdapter(), "prosenup");
                        Nilai = Convert.ToDecimal(UtilityUI.ParseEkspresi(eks));
                        // The result is rounded unless the "validreceh" setting is "Y".
                        if (!WebsetControl.GetValset(GetAdapter(), "validreceh").Equals("Y"))
                        {
                            Nilai = Convert.ToDecimal(UtilityUI.Round(Nilai, UtilityUI.GetMinDigit(Nilai)));
                        }
                    }

                    base.Insert(label);
                }
                else
                {
                    throw exception;
                }
            }
            else
            {
                throw new Exception("Data yang anda pilih bukan rincian obyek!");
            }
        }

        /// <summary>
        /// ModeGrid and ModePage are set before the draft check and then reassigned in both
        /// branches, so the branch decides them. In draft mode, a Tglvalid that IsSah accepts gives
        /// a read-only single entry page. Otherwise the grid allows add and delete. Outside draft
        /// mode the control shows a read-only item list.
        /// </summary>
        public new IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();

            prop.TitleList = "Rincian Belanja Langsung";
            prop.TitleLinks = new string[] { "Rincian Kegiatan" };
            prop.ModeGrid = GridModes.ReadOnly;
            prop.ModePage = (Utility49.IsSah(Tglvalid)) ? PageModes.EntryPage : PageModes.EntryGrid;

            prop.EntryStyle = EntryStyles.Multi;
            prop.Footers = new int[] { 0, 2, 1 };
            prop.ReadOnlyFields = new string[] { "Unitkey", "Nosp2d", "Kdper", "Nmper", "Nojetra", "Idxsko", "Tglsp2d", "Kdtahap" };
            prop.LookupLabelQuery = "Sp2ddetkeg";

            if (Sp2dControl.ModeDraft(this))
            {
                prop.ModeGrid = (Utility49.IsSah(Tglvalid)) ? GridModes.ReadOnly : GridModes.AddDelete;
                prop.ModePage = (Utility49.IsSah(Tglvalid)) ? PageModes.EntryPage : PageModes.EntryGrid;
            }
            else
            {
                prop.ModePage = PageModes.ListItem;
                prop.ModeGrid = GridModes.ReadOnly;
            }

            return prop;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection result = new DataControlFieldCollection();

            // Kdper is a link field here, whereas the other two controls show it as plain text.
            result.Add(Fields.GetLinkBoundField("Kdper=Kode", typeof(string), 15));
            result.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            result.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));

            return result;
        }

        public Exception ValidateTotal(HttpContext page)
        {
            Exception result = null;

            return result;
        }

        public Exception ValidateValue(HttpContext page)
        {
            Exception result = null;

            return result;
        }
    }

    /// <summary>
    /// Mirrors Sp2ddetrkegControl, except that Nojetra is always "21" and ModeGrid is never set, so
    /// the grid mode stays as the base properties return it.
    /// </summary>
    [Serializable]
    public class Sp2ddetrmultikegControl : Sp2ddetrControl, IDataControlUI
    {
        public Sp2ddetrmultikegControl()
        {
            XMLName = "Sp2ddetr";
        }

        /// <summary>
        /// Nojetra is fixed at "21" whatever the session holds. If the base call throws, the catch
        /// skips that assignment.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            try
            {
                base.SetPageKey(HttpContext.Current);
                Nojetra = "21";
            }
            catch (Exception)
            {
            }
        }

        public new IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();

            prop.TitleList = "Rincian Rekening";
            prop.TitleLinks = new string[] { "Pembebanan" };
            prop.ReadOnlyFields = new string[] { "Unitkey", "Nosp2d", "Kdper", "Nmper", "Nojetra", "Idxsko", "Tglsp2d", "Kdtahap", "Kdkegunit" };
            prop.EntryStyle = EntryStyles.Simple;

            prop.LookupLabelQuery = "Sp2ddetrkeg";
            prop.RefreshParent = true;
            prop.Footers = new int[] { 0, 2, 1 };
            return prop;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection result = new DataControlFieldCollection();

            result.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            result.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            result.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));

            return result;
        }
    }
}
