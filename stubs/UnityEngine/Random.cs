// Stand-in for UnityEngine.Random: a seeded generator so runs repeat (EngineHost.Reset reseeds it).
namespace UnityEngine
{
	public static class Random
	{
		internal const int Seed = 12345;
		static System.Random rng = new System.Random(Seed);
		internal static void Reseed() { rng = new System.Random(Seed); }

		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}
}
