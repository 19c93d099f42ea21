// Stand-in for Unity's SceneManager: a load completes on the next frame, from the builder that the
// host registered with Engine under that name, matched case-insensitively.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Engine.Load(sceneName);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			return Engine.Load(sceneName);
		}
	}
}
