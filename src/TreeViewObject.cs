/*
 * Keeps a registry of tree-capable controls keyed by short name, filled in the constructor. GetDao
 * builds a new control of the named kind by reflection. It composes an assembly-qualified type
 * name from the short name, with "Webrole" resolved from the CoreNET namespaces instead of the
 * application's own.
 */
using System;
using System.Collections;
using CoreNET.Common.BO;
using System.Web.UI;
using CoreNET.Common.Base;

namespace Talteno.Valid49.BO
{   
    public class TreeViewObject
    {
        /// <summary>
        /// Short name mapped to a control instance, one entry per tree page, all added in the
        /// constructor.
        /// </summary>
        private Hashtable TreeObjects = new Hashtable();
        public TreeViewObject()
        {
            TreeObjects.Add("Daftunit", new DaftunitControl());
            TreeObjects.Add("Jprioritas", new JprioritasControl());
            TreeObjects.Add("Kegunit", new KegunitControl());
            TreeObjects.Add("Pgrmunit", new PgrmunitControl());
            //rka
            TreeObjects.Add("Matangnrc", new MatangnrcControl());
            TreeObjects.Add("Matangd", new MatangdControl());
            TreeObjects.Add("Matangr", new MatangrControl());
            TreeObjects.Add("Matangb", new MatangbControl());
            //raperkdh
            TreeObjects.Add("Raskr", new RaskrControl());
            //rkalra
            TreeObjects.Add("Matangdlra", new MatangdlraControl());
            TreeObjects.Add("Matangrlra", new MatangrlraControl());
            TreeObjects.Add("Matangblra", new MatangblraControl());

            //rkalak
            TreeObjects.Add("Matangdlak", new MatangdlakControl());
            TreeObjects.Add("Matangrlak", new MatangrlakControl());
            TreeObjects.Add("Matangblak", new MatangblakControl());

            //user management
            TreeObjects.Add("Webrole", new CoreNET.Common.BO.WebroleControl());
           
        }

        /// <summary>
        /// Builds a fresh control by reflection instead of reusing the registered instance. For
        /// "Kegunit" the type name is "Talteno.Valid49.BO.KegunitControl,Talteno.Valid49".
        /// </summary>
        public IDataControl GetDao(string name)
        {
            string namespaceUI = "Talteno.Valid49";
            string namespaceBO = "Talteno.Valid49";
            // For "Webrole", the name becomes
            // "CoreNET.Common.BO.WebroleControl,CoreNET.Common.UI".
            if (name=="Webrole")
            {
                namespaceBO = "CoreNET.Common";
                namespaceUI = "CoreNET.Common.UI";
            }
            Type type = Type.GetType(namespaceBO + ".BO." + name + "Control," + namespaceUI);
            // If Type.GetType finds nothing it returns null, and CreateInstance then throws
            // ArgumentNullException. A type that doesn't implement IDataControl yields null.
            IDataControl c = Activator.CreateInstance(type) as IDataControl;
            return c;
        }
    }
}
