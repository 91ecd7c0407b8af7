// Stand-in for the trail renderer package (PigeonCoopToolkit.Effects.Trails): there is no renderer, so a trail is
// the line of points it has laid, and Translate shifts them with its object.
using System.Collections.Generic;
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
	public class TrailRenderer_Base : MonoBehaviour
	{
		public List<Vector3> points = new List<Vector3>();

		void Update()
		{
			points.Add(transform.position);
		}

		public void Translate(Vector3 t)
		{
			for (int i = 0; i < points.Count; i++) points[i] += t;
		}
	}
}
