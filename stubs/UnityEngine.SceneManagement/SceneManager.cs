// Stand-in for UnityEngine.SceneManagement (Unity engine): the scripts only name the namespace;
// scenes load through Application.LoadLevel.

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
