/*
 * Adapts a UserSetting to a RepositoryOption by handing it to the base constructor.
 */
using drametro.helper.rob;

namespace drametro.scheduler
{
	internal class RepositoryUserSetting : RepositoryOption
	{
		internal RepositoryUserSetting(UserSetting user) : base(user)
		{
		}
	}
}
