// Stand-in for the Unity 4 engine's Camera. Nothing is drawn; the projection maths are real: points go between world,
// viewport and screen space from the camera's transform, field of view (or orthographic size), clip planes, viewport
// rect and the stand-in Screen size.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public int eventMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 0.02f);
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        // The camera being drawn: none, as nothing is drawn.
        public static Camera current { get { return null; } }

        // The first enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in allCameras)
                    if (c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        // The enabled cameras of active objects, by depth.
        public static Camera[] allCameras
        {
            get
            {
                System.Collections.Generic.List<Camera> list = new System.Collections.Generic.List<Camera>();
                foreach (Camera c in FindObjectsOfType<Camera>()) if (c.enabled) list.Add(c);
                list.Sort((a, b) => a.depth.CompareTo(b.depth));
                return list.ToArray();
            }
        }

        public Rect pixelRect
        {
            get
            {
                Rect r = rect;
                return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height);
            }
        }

        // Width over height of the camera's part of the screen.
        public float aspect
        {
            get { Rect r = pixelRect; return r.height > 0f ? r.width / r.height : 1f; }
        }

        // World to camera space: the camera looks down its -z axis.
        public Matrix4x4 worldToCameraMatrix
        {
            get { return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse; }
        }

        public Matrix4x4 projectionMatrix
        {
            get
            {
                float near = nearClipPlane, far = farClipPlane;
                Matrix4x4 m = new Matrix4x4();
                if (orthographic)
                {
                    m.m00 = 1f / (orthographicSize * aspect);
                    m.m11 = 1f / orthographicSize;
                    m.m22 = -2f / (far - near);
                    m.m23 = -(far + near) / (far - near);
                    m.m33 = 1f;
                }
                else
                {
                    float f = 1f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                    m.m00 = f / aspect;
                    m.m11 = f;
                    m.m22 = (far + near) / (near - far);
                    m.m23 = 2f * far * near / (near - far);
                    m.m32 = -1f;
                }
                return m;
            }
        }

        // Half extents of the view at distance 1 (perspective) or at any distance (orthographic).
        private Vector2 HalfExtents(float distance)
        {
            float halfH = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
            return new Vector2(halfH * aspect, halfH);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfExtents(orthographic ? 1f : local.z);
            float nx = half.x != 0f ? local.x / half.x : 0f;
            float ny = half.y != 0f ? local.y / half.y : 0f;
            return new Vector3((nx + 1f) * 0.5f, (ny + 1f) * 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfExtents(position.z);
            Vector3 local = new Vector3((position.x * 2f - 1f) * half.x, (position.y * 2f - 1f) * half.y, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.width != 0f ? (position.x - r.x) / r.width : 0f, r.height != 0f ? (position.y - r.y) / r.height : 0f, position.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        // The ray starts on the near plane and goes through the point.
        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 direction = orthographic ? transform.rotation * Vector3.forward : origin - transform.position;
            return new Ray(origin, direction);
        }

        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
    }
}
