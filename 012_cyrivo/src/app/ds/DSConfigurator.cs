/*
 * Base for the data-store choices offered at setup. Each subclass wraps one provider's
 * DBConfiguration and supplies a display name, an information text and any warnings, and says
 * whether it can be set up here. A caller picks a configurator, assigns DSFolder, then calls
 * CreateConfiguration. That call checks the preconditions, runs the subclass's Configure hook and
 * hands the configuration to DSConfiguration to be saved.
 */
using System;
using DevExpress.Xpo.DB;
using cyrivo.fso;
using cyrivo.helper;
using cyrivo.helper.list;
namespace cyrivo.app.ds
{
	//*******************
	public abstract class DSConfigurator
	{		
	    public static readonly ProviderType DefaultProviderType = ProviderType.ProviderTypeMSAccess;
		private IDBConfiguration _DBConfiguration;
		private string _DSSystemName;
		/// <summary>
		/// Filled by subclass constructors; empty for configurators that add no warning.
		/// </summary>
		private JoinListSingleLine<string> _Warnings = new JoinListSingleLine<string>();

		internal DSConfigurator(IDBConfiguration dbConfiguration)
		{
			this._DBConfiguration = dbConfiguration;
		}
		internal IDBConfiguration DBConfiguration
		{
			get{return _DBConfiguration;}
		}
		public abstract string Information{get;}
		public ProviderType ProviderType
		{
			get {return _DBConfiguration.ProviderType;}
		}
		public bool IsServer
		{
			get {return _DBConfiguration.IsServer;}
		}
		public string DSSystemName
		{
			get{return _DSSystemName;}
			protected set{_DSSystemName = value;}
		}
		public string FileExtension
		{
			// The extension of the provider's default file name, e.g. taken from Therapie.mdb for
			// MS Access.
			get {return new File(DBFileName).Extension;}
		}

		protected string DBFileName
		{
			get
			{
				return _DBConfiguration.DBFileName;
			}
		}
		public Folder DSFolder
		{
			get
			{
				// Reads straight through to the wrapped configuration's path; an empty path means
				// no folder.
				if (string.IsNullOrEmpty(_DBConfiguration.DSFolderPath))
				{
					return null;
				}
				else
				{
					return new Folder(_DBConfiguration.DSFolderPath);
				}			
			}
			set
			{
				if (value == null)
				{
					_DBConfiguration.DSFolderPath = "";
					return;
				}
				Folder dsDefault = DSConfiguration.DSDefaultFolder;
			
				if (value.FullPath == dsDefault.FullPath || value.IsSubFolderOf(dsDefault))
				{
					_DBConfiguration.DSFolderPath = dsDefault.FullPath;
				}
				// Climbs out of folders named DS, then appends DS once. C:\Data, C:\Data\DS and
				// C:\Data\DS\DS all yield C:\Data\DS. A root is kept and gives <root>\DS.
				while(value != null && !value.IsRoot && value.Name == DSConfiguration.DSFolderName)
				{
					value = value.Parent;
				}
				if (value != null)
				{
					_DBConfiguration.DSFolderPath = value.SubFolders(DSConfiguration.DSFolderName).FullPath;
				}
				else
				{
					_DBConfiguration.DSFolderPath = "";
				}
			}
		}
		public string DBFileFullQualifiedPath
		{
			get
			{
				return _DBConfiguration.DBFileFullQualifiedPath;
			}
		}
		public JoinListSingleLine<string> Warnings
		{
			get{return _Warnings;}
		}

		/// <summary>
		/// Defaults to false, so only subclasses that override it can pass validation; the three
		/// server configurators don't override it.
		/// </summary>
		public virtual bool Accessible
		{
			get
			{
				return false;
			}
		}

		public bool CreateConfiguration()
		{
			if (!pValidateConfiguration())
			{
				return false;
			}
			return DSConfiguration.CreateConfiguration(_DBConfiguration);
		}


		/// <summary>
		/// Order decides which message the user sees: an existing store is reported before
		/// inaccessibility, and that before a missing folder. Configure runs only when all three
		/// checks pass.
		/// </summary>
		private bool pValidateConfiguration()
		{
			if (DSConfiguration.IsConfigured)
			{
				throw new DSConfigurationException("Datastore bereits konfiguriert!");
			}
			if (!Accessible)
			{
				throw new DSConfigurationException("Not Accessible!");
			}
			if (DSFolder == null)
			{
				throw new DSConfigurationException("Kein DatenOrdner!");
			}
			return Configure();
		}
		/// <summary>
		/// Hook for provider-specific setup. Returning false makes CreateConfiguration return false
		/// without saving anything.
		/// </summary>
		protected virtual bool Configure()
		{
			return true;
		}
		public override string ToString()
		{
			return cyrivo.helper.String.IfNull(DSSystemName);
		}
	}
	//*******************
}
