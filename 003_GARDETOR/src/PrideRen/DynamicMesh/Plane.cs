/*
 * Builds a flat rectangle mesh in the XZ plane on a GameObject and adds a MeshRenderer and a
 * MeshFilter for it. Every constructor forwards to Build, using a zero offset or the whole 0..1
 * texture area when none is given.
 */
using UnityEngine;

namespace PrideRen.DynamicMesh
{
	public class Plane
	{
		public Mesh mesh;
		public MeshFilter meshFilter;
		/// <summary>
		/// Covers the whole texture. Field initializers run before constructor bodies, so the
		/// constructors can pass it on.
		/// </summary>
		public Rect defaultRect = new Rect(0, 0, 1, 1);

		public Plane(GameObject gameObject, float width, float height)
		{
			Build(gameObject, width, height, Vector3.zero, defaultRect);
		}

		public Plane(GameObject gameObject, float width, float height, Rect textureRect)
		{
			Build(gameObject, width, height, Vector3.zero, textureRect);
		}

		public Plane(GameObject gameObject, float width, float height, Vector3 offest)
		{
			Build(gameObject, width, height, offest, defaultRect);
		}

		public Plane(GameObject gameObject, float width, float height, Vector3 offest, Rect textureRect)
		{
			Build(gameObject, width, height, offest, textureRect);
		}

		private void Build(GameObject gameObject, float width, float height, Vector3 offest, Rect textureRect)
		{
			gameObject.AddComponent<MeshRenderer>();
			this.meshFilter = gameObject.AddComponent<MeshFilter>();
			this.mesh = new Mesh();

			// Corners lie half the size each way from offest, all at height offest.y. For example,
			// width 2, height 4 and offest (0,1,0) give x of ±1, z of ±2 and y of 1.
			float halfWidth = width * 0.5f;
			float halfHeight = height * 0.5f;

			mesh.vertices = new Vector3[] {
				new Vector3(offest.x - halfWidth, offest.y, offest.z - halfHeight),
				new Vector3(offest.x + halfWidth, offest.y, offest.z - halfHeight),
				new Vector3(offest.x + halfWidth, offest.y, offest.z + halfHeight),
				new Vector3(offest.x - halfWidth, offest.y, offest.z + halfHeight)
			};
			// Each UV corner maps to the vertex at the same index, so the texture rectangle
			// stretches over the quad.
			mesh.uv = new Vector2[] {
				new Vector2(textureRect.x, textureRect.y),
				new Vector2(textureRect.xMax, textureRect.y),
				new Vector2(textureRect.xMax, textureRect.yMax),
				new Vector2(textureRect.x, textureRect.yMax)
			};
			// Two triangles split the quad along its diagonal from corner 0 to corner 2.
			mesh.triangles = new int[] { 0, 2, 1, 0, 3, 2 };
            mesh.RecalculateNormals();

            meshFilter.mesh = mesh;
		}
	}
}
