// Stand-in for UnityEngine.SceneManagement and UnityEngine.EventSystems (the scene loader and the
// pointer handler interfaces); scenes are the builders the host part registers.
using UnityEngine.EventSystems;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        // The scene loads at the end of the current frame, as in Unity.
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            Engine.LoadScene(sceneName, op);
            return op;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }

    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
