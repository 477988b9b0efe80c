// Stand-in for the Unity engine's particle systems, bounds and device facts (UnityEngine), which
// can't be had here: only the members that the game's scripts and the host call.
namespace UnityEngine {

	public class ParticleSystem : Component {

		public bool isPlaying { get; private set; }

		public void Play(){
			isPlaying = true;
		}

		public void Stop(){
			isPlaying = false;
		}
	}

	public struct Bounds {
	}

	public static class SystemInfo {

		/// <summary>
		/// The device's memory in megabytes: this machine's, unless the host sets the device it
		/// stands for.
		/// </summary>
		public static int systemMemorySize { get; set; } = (int)(System.GC.GetGCMemoryInfo ().TotalAvailableMemoryBytes >> 20);
	}
}
