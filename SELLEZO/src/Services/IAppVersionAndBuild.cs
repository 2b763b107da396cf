/*
 * Returns the app's version number and build number, each as a string.
 */
namespace SELLEZO.Services
{
	public interface IAppVersionAndBuild
	{
		string GetVersionNumber ();

		string GetBuildNumber ();
	}
}
