/*
 * Reuses SetrlraControl entirely and only replaces the page, list and filter titles after its
 * GetProperties has set everything else, including Opsi and the entry style.
 */
using System;
using Talteno.Valid49.Util;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable()]
    public class Setblra64Control : SetrlraControl, IDataControlUIEntry
    {
        public new IProperties GetProperties()
        {
            ViewListProperties Properties = (ViewListProperties)base.GetProperties();
            Properties.TitlePage = "POKOK - Pembiayaan";
            Properties.TitleList = "BAS APBD";
            Properties.TitleFilter = "BAS APBD";

            return Properties;
        }
    }
}
