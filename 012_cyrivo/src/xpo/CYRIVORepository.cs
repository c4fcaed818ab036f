using System;
using drametro.helper.rob;
using cyrivo.fso.xml;

namespace cyrivo.xpo
{
	/// <summary>
	/// Muttermaterial eines Objekts: Optionen, als XML in den MetaDaten des Besitzers. Die Option-Bags
	/// (OptionBagMinister.PlugIn) und die Configuration lesen und schreiben denselben Text; jede
	/// Änderung macht das Repository (und damit den Besitzer) dirty, bis er gespeichert ist.
	/// </summary>
	public class CYRIVORepository : RepositoryOption, IDisposable
	{
		private readonly MetaDatenProvider _Provider;
		private bool _IsDirty;

		public CYRIVORepository(IWWWRepositoryProvider owner) : this(new MetaDatenProvider(owner)) { }

		private CYRIVORepository(MetaDatenProvider provider) : base(provider)
		{
			_Provider = provider;
			OptionBagChanged += (sender, e) => SetItemChanged(e.ConfigSection, e.ConfigSetting);
		}

		public IWWWRepositoryProvider Owner
		{
			get { return _Provider.Owner; }
		}

		public bool IsDirty
		{
			get { return _IsDirty; }
		}

		public void SetClean()
		{
			_IsDirty = false;
		}

		/// <summary>
		/// Schreibt die Configuration in die MetaDaten des Besitzers zurück.
		/// </summary>
		public void SetItemChanged(string configSection, string configSetting)
		{
			if (_Provider.Configuration != null)
				_Provider.Owner.MetaDaten = _Provider.Configuration.Xml;
			_IsDirty = true;
		}

		public XMLConfiguration Configuration
		{
			get
			{
				if (_Provider.Configuration == null)
					_Provider.Configuration = new XMLConfiguration(_Provider.Owner.MetaDaten);
				return _Provider.Configuration;
			}
		}

		public void Dispose()
		{
			_Provider.Configuration = null;
		}

		private sealed class MetaDatenProvider : IRepositoryOptionProvider
		{
			internal MetaDatenProvider(IWWWRepositoryProvider owner)
			{
				Owner = owner;
			}

			internal IWWWRepositoryProvider Owner { get; }

			internal XMLConfiguration Configuration { get; set; }

			public string RepositoryData
			{
				get { return Configuration != null ? Configuration.Xml : Owner.MetaDaten; }
				set
				{
					Owner.MetaDaten = value;
					if (Configuration != null)
						Configuration.Xml = value;
				}
			}
		}
	}
}
