// Stand-in for Unity's Random (UnityEngine): a seeded System.Random (the same sequence on every run until InitState).
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random(0);
		static int m_seed;
		static readonly object gate = new object();

		public static void InitState(int seed) { lock (gate) { m_seed = seed; rng = new System.Random(seed); } }

		// min inclusive, max exclusive (min when max <= min)
		public static int Range(int min, int max) { lock (gate) return max <= min ? min : rng.Next(min, max); }
		// min and max inclusive
		public static float Range(float min, float max) { lock (gate) return min + (float)(rng.NextDouble() * (max - min)); }
	}
}
