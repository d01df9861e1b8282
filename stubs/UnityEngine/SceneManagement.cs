// Stand-in for the Unity engine, not Unity. Only GameManager's using names this namespace; nothing
// in the scripts calls into it, so it holds this one type.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
