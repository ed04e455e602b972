/*
 * Serializable fog settings: fogStart and fogEnd floats plus a fog Color, which Unity can store
 * and show in the inspector.
 */
using UnityEngine;
using DG.Tweening;

namespace AssemblyCSharp
{
	[System.Serializable]
	public struct FogParams
	{
		public float fogStart;
		public float fogEnd;
		public Color fogColor;
	}
}
