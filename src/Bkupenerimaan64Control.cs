/*
 * Reuses BkupenerimaanControl unchanged except for the page and list titles, which it swaps for
 * the Permen 64 journal wording.
 */
using System;

using CoreNET.Common.Base;
using CoreNET.Common;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;
using System.Web;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class Bkupenerimaan64Control : BkupenerimaanControl, IDataControlUIEntry, IDataControlUI, IDataControl
    {
        public Bkupenerimaan64Control()
            : base()
        {
            XMLName = "Bkupenerimaan";
        }


        #region IDataControlUIEntry Members

        /// <summary>
        /// Declared with new; because the class re-lists IDataControlUIEntry, interface calls map
        /// here, so the full base setup runs first and only the two titles change.
        /// </summary>
        public new IProperties GetProperties()
        {
            ViewListProperties rv = (ViewListProperties)base.GetProperties();

                rv.TitlePage = "Jurnal Penerimaan dan Penyetoran Permen 64";
                rv.TitleList = "Jurnal Penerimaan dan Penyetoran Permen 64";
            
            return rv;
        }


        #endregion
    }
}
