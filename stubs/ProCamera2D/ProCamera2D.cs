// Stand-in for ProCamera2D, the 2D camera library: while enabled the camera follows the centre of
// its targets; rooms hold their dimensions and the numeric boundaries can be switched off.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2D : MonoBehaviour
    {
        static ProCamera2D s_Instance;
        public List<Transform> CameraTargets = new List<Transform>();

        public static ProCamera2D Instance
        {
            get
            {
                if (!s_Instance) s_Instance = FindObjectOfType(typeof(ProCamera2D)) as ProCamera2D;
                return s_Instance;
            }
        }

        public Vector2 ScreenSizeInWorldCoordinates { get; private set; }

        /// <summary>
        /// Only the transform is kept; the influences, duration and offset are ignored, unlike
        /// ProCamera2D, which weights and eases its targets by them.
        /// </summary>
        public void AddCameraTarget(Transform targetTransform, float targetInfluenceH = 1f, float targetInfluenceV = 1f, float duration = 0f, Vector2 targetOffset = default(Vector2))
        {
            if (!CameraTargets.Contains(targetTransform)) CameraTargets.Add(targetTransform);
        }

        public void RemoveCameraTarget(Transform targetTransform, float duration = 0f)
        {
            CameraTargets.Remove(targetTransform);
        }

        public void CalculateScreenSize()
        {
            var cam = GetComponent<Camera>();
            float h = cam == null ? 0f : cam.orthographicSize * 2f;
            ScreenSizeInWorldCoordinates = new Vector2(h * Engine.s_ScreenWidth / Engine.s_ScreenHeight, h);
        }

        /// <summary>
        /// Moves the camera to the plain average of its targets at once each frame, with no
        /// smoothing.
        /// </summary>
        void Update()
        {
            var targets = CameraTargets.Where(t => t != null).ToList();
            if (targets.Count == 0) return;
            float x = targets.Average(t => t.position.x), y = targets.Average(t => t.position.y);
            transform.position = new Vector3(x, y, transform.position.z);
        }
    }

    public class ProCamera2DNumericBoundaries : MonoBehaviour
    {
        public bool UseNumericBoundaries = true;
    }

    public class Room
    {
        public string ID;
        public Rect Dimensions;
    }

    public class ProCamera2DRooms : MonoBehaviour
    {
        public List<Room> Rooms = new List<Room>();

        public Room GetRoom(string roomID) { return Rooms.FirstOrDefault(r => r.ID == roomID); }
    }
}
