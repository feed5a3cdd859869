/*
 * Hands the view, load, insert, update and delete calls on to the inherited BKU logic, under the
 * XML name "Bkupajak".
 */
namespace Talteno.Valid49.BO
{
    using CoreNET.Common.Base;
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;

    [Serializable]
    public class BkupajakControl : BkupengeluaranControl, IDataControlUIEntry, IDataControlUI, IDataControl
    {
        public BkupajakControl() : base()
        {
            base.XMLName = "Bkupajak";
        }

        public new IList View(string label)
        {
            return base.View(label);
        }

        public new BaseBO Load(string label)
        {
            return base.Load(label);
        }

        /// <summary>
        /// Insert, Update and Delete use the two-argument base overloads and pass XMLName. View and
        /// Load pass only the label.
        /// </summary>
        public new void Insert(string label)
        {
            base.Insert(XMLName, label);
        }

        public new int Update(string label)
        {
            return base.Update(XMLName, label);
        }

        public new int Delete(string label)
        {
            return base.Delete(XMLName, label);
        }
    }
}
