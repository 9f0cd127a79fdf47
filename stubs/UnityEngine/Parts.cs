// Stand-in for the Unity engine's components and assets (not available here). Nothing is drawn
// or heard: renderers, materials, cameras and sounds only keep the values the game sets.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class AudioClip : Object { }
	public class Mesh : Object { }

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material () { }
		public Material (Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor (string property) { Color c; return colors.TryGetValue(property, out c) ? c : new Color(1, 1, 1); }
		public void SetColor (string property, Color value) { colors[property] = value; }
		public void SetTexture (string property, Texture value) { textures[property] = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
	}

	public class Camera : Behaviour { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioSource : Component
	{
		public float volume = 1;
		// No sound device here: nothing is played.
		public void PlayOneShot (AudioClip clip) { }
	}

	// A sphere of the radius around the object's position.
	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class CharacterController : Collider
	{
		public void Move (Vector3 motion) { transform.position += motion; }
	}

	public class Collision
	{
		public Collider collider;
		public Collision (Collider other) { collider = other; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit
	{
		public Transform transform;
		public float distance;
	}

	public static class Physics
	{
		// The nearest collider the ray meets, leaving out the colliders that hold the origin.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			foreach (Collider c in Engine.Colliders()) {
				Vector3 toCentre = c.transform.position - origin;
				float along = Vector3.Dot(toCentre, d), r = c.radius;
				float aside = Vector3.Dot(toCentre, toCentre) - along * along;
				if (toCentre.magnitude <= r || along < 0 || aside > r * r) continue;
				float distance = along - (float) System.Math.Sqrt(r * r - aside);
				if (distance < hit.distance) hit = new RaycastHit { transform = c.transform, distance = distance };
			}
			return hit.transform;
		}
	}
}
