/*
 * Holds per-user settings and also acts as a repository option provider, exposing its Repository
 * string through the interface.
 */
using drametro.helper.rob;
using System;

namespace drametro.scheduler
{
	public class UserSetting : DbUserSetting, IRepositoryOptionProvider
	{
		public RepositoryOption RepositoryOption
		{
			get
			{
				// Created once on first access and reused afterwards, wrapping this instance.
				if (_repository == null)
				{
					_repository = new RepositoryUserSetting(this);
				}
				return _repository;
			}
		}

		private RepositoryOption _repository = null;

		string IRepositoryOptionProvider.RepositoryData
		{
			get { return Repository; }
			set { Repository = value; }
		}

		#region constructors

		public UserSetting()
		{
		}

		public UserSetting(Guid userGuid)
		{
			UserGuid = userGuid;
			Repository = String.Empty;
		}

		#endregion
	}
}
