// Stand-in for the Unity engine: Movement imports this namespace and calls nothing in it.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
}
