// Stand-in for the Unity engine: camera, screen, sprites and renderers. Nothing is drawn; a sprite
// only has its size in pixels, which the scripts and Physics2D read.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; }
        public static int height { get; internal set; }
    }

    /// <summary>An orthographic camera at (0, 0, -10).</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// This stays 1 unless a script sets it, whereas Unity derives aspect from the screen size.
        /// </summary>
        public float aspect = 1;
        public float orthographicSize = 5;

        /// <summary>
        /// This takes any enabled camera, whereas Unity requires the MainCamera tag.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Objects)
                    if (go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float height = 2 * orthographicSize, width = height * aspect;
            return new Vector3(transform.position.x + (position.x / Screen.width - 0.5f) * width,
                transform.position.y + (position.y / Screen.height - 0.5f) * height, transform.position.z + position.z);
        }
    }

    public class Sprite : Object
    {
        public Rect rect;
        public Sprite(string name, float width, float height)
        {
            this.name = name;
            rect = new Rect(0, 0, width, height);
        }
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Renderer : Component
    {
        Material own;
        public bool enabled { get; set; } = true;
        public Material material => own ??= new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }
}
