// Stand-in for Unity (UnityEngine): box colliders, layer masks and Physics2D.OverlapPoint, from the colliders' world boxes.
namespace UnityEngine {
	internal struct Rect {
		public float x0, y0, x1, y1;
		public bool Overlaps(Rect o){ return x0 < o.x1 && o.x0 < x1 && y0 < o.y1 && o.y0 < y1; }
		public bool Contains(Vector2 p){ return p.x >= x0 && p.x <= x1 && p.y >= y0 && p.y <= y1; }
	}

	public class Collider2D : Behaviour {
		public Vector2 offset;
		internal virtual Vector2 Size(){ return new Vector2(0, 0); }

		// The world box: offset and size through the scales; a box of size zero touches nothing
		internal Rect Box(){
			Vector3 p = transform.position, s = transform.lossyScale;
			Vector2 z = Size();
			float cx = p.x + offset.x * s.x, cy = p.y + offset.y * s.y;
			float hw = Mathf.Abs(z.x * s.x) / 2, hh = Mathf.Abs(z.y * s.y) / 2;
			if(hw == 0 || hh == 0) return new Rect { x0 = 1, x1 = 0, y0 = 1, y1 = 0 };
			return new Rect { x0 = cx - hw, y0 = cy - hh, x1 = cx + hw, y1 = cy + hh };
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 Size(){ return size; }
	}

	public struct LayerMask {
		public int value;
		public static implicit operator int(LayerMask m){ return m.value; }
		public static implicit operator LayerMask(int v){ return new LayerMask { value = v }; }
	}

	public static class Physics2D {
		// The collider laid out last is on top
		public static Collider2D OverlapPoint(Vector2 point, int layerMask = -1){
			Collider2D hit = null;
			foreach(GameObject go in Engine.objects)
				if(go.activeInHierarchy && ((1 << go.layer) & layerMask) != 0)
					foreach(Component c in go.components)
						if(c is Collider2D col && col.enabled && col.Box().Contains(point)) hit = col;
			return hit;
		}
	}
}
