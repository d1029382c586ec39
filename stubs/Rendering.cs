// Stand-in for the engine: cameras, raycasts against box colliders and plain holders for rendering,
// particles, animation and audio. Nothing is drawn, played or simulated; what is set is kept.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public sealed class Camera : Behaviour {
		public float fieldOfView = 60f;

		public static Camera main {
			get {
				foreach (GameObject go in Engine.objects) {
					if (go.destroyed || go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public int pixelWidth { get { return Screen.width; } }
		float Tan { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		float Aspect { get { return (float)pixelWidth / Screen.height; } }

		// Perspective projection: screen (0,0) is bottom left, z is the depth along the view.
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float z = v.z == 0 ? 1e-5f : v.z;
			float nx = v.x / (z * Tan * Aspect), ny = v.y / (z * Tan);
			return new Vector3((nx + 1) / 2 * pixelWidth, (ny + 1) / 2 * Screen.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s) {
			float nx = s.x / pixelWidth * 2 - 1, ny = s.y / Screen.height * 2 - 1;
			Vector3 v = new Vector3(nx * Tan * Aspect * s.z, ny * Tan * s.z, s.z);
			return transform.position + transform.rotation * v;
		}

		public Vector3 ViewportToWorldPoint(Vector3 v) { return ScreenToWorldPoint(new Vector3(v.x * pixelWidth, v.y * Screen.height, v.z)); }
		public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / pixelWidth, s.y / Screen.height, s.z); }

		public Ray ScreenPointToRay(Vector3 s) {
			Vector3 near = ScreenToWorldPoint(new Vector3(s.x, s.y, 0.3f));
			return new Ray(near, near - transform.position);
		}
	}

	public struct RaycastHit {
		public Vector3 point;
		public Collider collider;
	}

	// Rays hit the enabled BoxColliders of active objects, each an axis-aligned box at the object's
	// position plus its centre, its size times the object's scale (rotation is left out). A ray that
	// starts inside a box does not hit it. Hits come nearest first; nothing else is simulated.
	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			RaycastHit[] hits = RaycastAll(ray.origin, ray.direction, float.PositiveInfinity, ~0);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) {
			Vector3 d = direction.normalized;
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (GameObject go in Engine.objects) {
				if (go.destroyed || !go.activeInHierarchy || (layerMask & 1 << go.layer) == 0) continue;
				foreach (Component c in go.components) {
					BoxCollider box = c as BoxCollider;
					if (box == null || box.destroyed || !box.enabled) continue;
					Vector3 mid = go.transform.position + box.center, half = Vector3.Scale(box.size, go.transform.lossyScale) / 2;
					float[] o = { origin.x - mid.x, origin.y - mid.y, origin.z - mid.z }, dir = { d.x, d.y, d.z }, h = { half.x, half.y, half.z };
					// Slabs: the ray is inside the box between the largest entry and the smallest exit.
					float near = float.NegativeInfinity, far = maxDistance;
					for (int i = 0; i < 3; i++) {
						float lo = -h[i] - o[i], hi = h[i] - o[i];
						if (dir[i] == 0) { if (lo > 0 || hi < 0) far = float.NegativeInfinity; continue; }
						near = Math.Max(near, Math.Min(lo / dir[i], hi / dir[i]));
						far = Math.Min(far, Math.Max(lo / dir[i], hi / dir[i]));
					}
					if (near >= 0 && near <= far) hits.Add(new RaycastHit { point = origin + d * near, collider = box });
				}
			}
			hits.Sort((x, y) => (x.point - origin).sqrMagnitude.CompareTo((y.point - origin).sqrMagnitude));
			return hits.ToArray();
		}
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public sealed class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public sealed class Material : Object {
		public Color color = Color.white;
		public Material() {}
		public Material(Material source) { color = source.color; name = source.name; }
	}

	public class Renderer : Component {
		[SerializeField] Material mat;
		[NonSerialized] bool instanced;

		// Like the engine, reading material first gives this renderer its own copy of it.
		public Material material {
			get {
				if (!instanced) { mat = mat == null ? new Material() : new Material(mat); mat.name += " (Instance)"; instanced = true; }
				return mat;
			}
			set { mat = value; instanced = false; }
		}
	}

	public sealed class MeshRenderer : Renderer {}

	public sealed class SkinnedMeshRenderer : Renderer {
		public Transform[] bones = new Transform[0];
		public Mesh sharedMesh;
	}

	public sealed class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public Matrix4x4[] bindposes = new Matrix4x4[0];
		public BoneWeight[] boneWeights = new BoneWeight[0];
	}

	public sealed class MeshFilter : Component {
		public Mesh mesh;
	}

	public sealed class Light : Behaviour {}

	public sealed class LineRenderer : Renderer {
		[NonSerialized] Vector3[] positions = new Vector3[0];
		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public sealed class TextMesh : Component {
		public string text = "";
		public Color color = Color.white;
	}

	public sealed class Sprite : Object {}

	public sealed class ParticleSystem : Component {
		public bool enableEmission = true;
		public void Play() {}
		public void Stop() {}
	}

	public struct Particle {
		public Vector3 position;
		public float energy;
	}

	public class ParticleEmitter : Component {
		public bool emit = true;
		public float maxEnergy = 3;
		[NonSerialized] Particle[] list = new Particle[0];

		public int particleCount { get { return list.Length; } }
		// A copy comes back; assigning writes back, and particles without energy are gone.
		public Particle[] particles {
			get { return (Particle[])list.Clone(); }
			set { list = Array.FindAll(value, p => p.energy > 0); }
		}
	}

	public sealed class EllipsoidParticleEmitter : ParticleEmitter {}

	public sealed class Animator : Behaviour {
		public void Play(string stateName) {}
	}

	public struct Keyframe {
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public sealed class AnimationCurve {
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		// Linear between the keys, clamped at the ends.
		public float Evaluate(float time) {
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time) {
					Keyframe a = keys[i - 1], b = keys[i];
					return Mathf.Lerp(a.value, b.value, (time - a.time) / (b.time - a.time));
				}
			return keys[keys.Length - 1].value;
		}
	}

	public sealed class AudioClip : Object {}

	public sealed class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1;
		public float volume = 1;
		public void Play() {}
		public void Stop() {}
	}
}
