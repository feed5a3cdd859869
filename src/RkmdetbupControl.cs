/*
 * Fills this detail control's keys from the parent record on the page, sets the grid mode from the
 * record's validation state, and guards saves with a check computed by a stored procedure. Update
 * saves first, then runs ValidateTotal with a count of 1. When that check fails, Update takes
 * Nilai from the object held in session, saves again and rethrows. The one-argument ValidateTotal
 * passes 0 and so always returns null.
 */
using System;
using System.Data;
using System.Web;
using System.Collections;

using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

using Talteno.Valid49.Util;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class RkmdetbupControl : RkmdetbControl
    {
        public RkmdetbupControl()
        {
            this.XMLName = "Rkmdetb";
        }

        public IList View(string label)
        {
            IList rows = base.View(label);

            WebsetControl.GetValset(GetAdapter(), "rekup");

            return rows;
        }

        public void SetPageKey(HttpContext page)
        {
            base.SetPageKey(HttpContext.Current);
            try
            {
                Nojetra = "12";
            }
            catch (Exception ex)
            {
            }
        }

        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);

            // The request id picks which parent property holds the document number; Int64.Parse
            // throws if id is missing or not numeric.
            long transid = Int64.Parse(GetAdapter().Request["id"]);

            // For id 50501 the number comes from Nobuktikas, for 40204 and 50401 from Nobukti with
            // Jenis also copied, and for any other id from Nosts.
            if (transid == 50501)
            {
                Nosts = (String)bo.GetType().GetProperty("Nobuktikas").GetValue(bo, null);
            }
            else if (transid == 40204 || transid == 50401)
            {
                Nosts = (String)bo.GetType().GetProperty("Nobukti").GetValue(bo, null);
                Jenis = (String)bo.GetType().GetProperty("Jenis").GetValue(bo, null);
            }
            else
            {
                Nosts = (String)bo.GetType().GetProperty("Nosts").GetValue(bo, null);
            }

            // Values are read by reflection, so the parent must expose each name; a missing one
            // makes GetProperty return null and the GetValue call throw.
            Unitkey = (String)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            Kdtahap = TahapControl.GetTahapan(GetAdapter());
            Kdstatus = (String)bo.GetType().GetProperty("Kdstatus").GetValue(bo, null);

            Kdkegunit = (String)bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null);
            Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
            Tglsts = (DateTime)bo.GetType().GetProperty("Tglsts").GetValue(bo, null);

            // The parent must be a StsupControl; any other type makes this cast throw
            // InvalidCastException.
            StsupControl obj = (StsupControl)bo;
            Keybend = obj.Keybend;
        }

        public new IProperties GetProperties()
        {
            ViewListProperties props = (ViewListProperties)base.GetProperties();

            props.TitleLinks = new string[] { "Pembebanan" };
            props.ModePage = 0;

            // Grid mode 4 applies only in draft mode, or in PBB mode when the tglstskbl setting is
            // "Y", and then only while IsSah rejects Tglvalid; every other case gets 0.
            if (StsControl.ModeDraft(this) || (StsControl.ModePBB(this) && WebsetControl.GetValset(GetAdapter(), "tglstskbl").Equals("Y")))
            {
                props.ModeGrid = CommonMethods.IsSah(Tglvalid) ? 0 : 4;
            }
            else
            {
                props.ModeGrid = 0;
            }

            return props;
        }

        public Exception ValidateValue(HttpContext page)
        {
            Exception ret = null;

            return ret;
        }

        public Exception ValidateTotal(HttpContext page, int n)
        {
	        // A zero count or a super user skips the check, so only callers passing a nonzero
	        // count, such as Update, reach the procedure.
	        if (n == 0 || this.AllowSuperUser)
	        {
		        return null;
	        }
	
	        Exception ret = null;
	        try
	        {
		        RkmdetbupControl b = new RkmdetbupControl();
                b.Unitkey = Unitkey;
		        // The procedure is filtered by Unitkey and Keybend1.
		        b.Keybend = Keybend1;
		        IList rkmdetb_list = b.ExecSP("VALIDATIONSTS_UP");
		        if (rkmdetb_list == null)
		        {
			        return null;
		        }
		        // The first row holds nktotal, totalkasdibayar and nkref as decimals; a negative
		        // nkref produces the error, whose message shows totalkasdibayar and nkref. Any
		        // exception here, including an empty result list or a failed cast, leaves ret
		        // null.
		        object[] obj = (object[]) rkmdetb_list[0];
		        decimal nktotal = (decimal)obj[0];
		        decimal totalkasdibayar = (decimal)obj[1];
		        decimal nkref = (decimal)obj[2];
		        if (nkref < 0)
		        {
			        ret = new Exception("Total Nilai Pengembalian (" +
					        totalkasdibayar.ToString("#,##0.00") + ") melebihi Total Kas Bendahara  yang bisa disetor (" +
					        nkref.ToString("#,##0.00") + ")!");

		        }
	        }
	        catch (Exception e)
	        {
	        }
	        return ret;
        }

        public int Update(string label)
        {
	        int ret = 0;
	        Exception v1 = ValidateValue(GetAdapter());
	        if (v1 == null)
	        {
		        ret = base.Update(label);
		        Exception v2 = ValidateTotal(GetAdapter(), 1);
		        if (v2 != null)
		        {
			        // The replacement Nilai comes from the object stored in session under
			        // SESSION_CURRENT_OBJECT, and it is written by a second save before the error
			        // is thrown.
			        RkmdetbupControl h = (RkmdetbupControl) GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
			        Nilai = h.Nilai;
			        ret = base.Update(label);
			        throw v2;
		        }
	        }
	        else
	        {
		        throw v1;
	        }
	        return ret;
        }

        public Exception ValidateTotal(HttpContext page)
        {
            return ValidateTotal(page, 0);
        }
    }
}
