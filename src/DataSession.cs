/*
 * Serializable holder for a menu string and a WebuserControl user, plus the constant string
 * SESION_BACKUP. The empty constructor leaves both properties null until they are set.
 */
using System;
using System.Web;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
namespace Talteno.Valid49.BO
{
	[Serializable()]
	public class DataSession
	{
		public const string SESION_BACKUP = "backupdatasession";
		
		#region private string _ Menu
		private string _Menu;
		public string Menu
		{
			set{ _Menu=value;}
			get{ return _Menu;}
		}
		#endregion
		
		#region private WebuserControl _ User
		private WebuserControl _User;
		public WebuserControl User
		{
			set{ _User=value;}
			get{ return _User;}
		}
		#endregion
		
		public DataSession()
		{
		}
	}
}
