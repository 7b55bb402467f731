// Stand-in for the Unity engine: 2D colliders and the raycast. A collider's shape is its object's
// sprite box: the sprite's rect at 100 pixels per unit, times localScale, centred on the position.
namespace UnityEngine
{
    public class Collider2D : Behaviour { }

    public class PolygonCollider2D : Collider2D { }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>The front-most collider whose box holds the point; no hit otherwise.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            RaycastHit2D hit = new RaycastHit2D();
            foreach (GameObject go in Engine.Objects)
            {
                Collider2D collider = go.GetComponent<Collider2D>();
                Sprite sprite = go.GetComponent<SpriteRenderer>()?.sprite;
                if (collider == null || !collider.enabled || sprite == null) continue;
                Transform t = go.transform;
                float halfWidth = sprite.rect.width / 200 * Mathf.Abs(t.localScale.x);
                float halfHeight = sprite.rect.height / 200 * Mathf.Abs(t.localScale.y);
                if (Mathf.Abs(origin.x - t.position.x) <= halfWidth && Mathf.Abs(origin.y - t.position.y) <= halfHeight
                    && (hit.collider == null || t.position.z < hit.transform.position.z))
                    hit.collider = collider;
            }
            return hit;
        }
    }
}
