/*
 * The detail kind that GetDetil picks for Jenis 1 and 8. Each operation forwards to the
 * RbmdetControl method with the same signature.
 */
using System;
using System.Web;
using CoreNET.Common.Base;

namespace Talteno.Valid49.BO
{
	[global::System.Serializable]
	public class RbmdetdControl : RbmdetControl, IDataControlUIEntry
	{
		public new BaseBO Load(string label)
		{
			return base.Load(label);
		}

		public new void Insert(string label)
		{
			base.Insert(label);
		}

		public new int Update(string label)
		{
			return base.Update(label);
		}

		public new int Delete(string label)
		{
			return base.Delete(label);
		}
	}
}
