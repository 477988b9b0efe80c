// Stand-in for the Unity engine's legacy Animation component and its layers (UnityEngine), which
// can't be had here: only the members that the game's scripts and the host call.
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// Plays one clip at a time, looping: each frame moves the playing clip on by deltaTime times
	/// its speed, wrapping at its end.
	/// </summary>
	public class Animation : Behaviour {

		/// <summary>
		/// The clips, by name, with their lengths in seconds.
		/// </summary>
		public Dictionary<string, float> clips = new Dictionary<string, float> ();

		private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		private AnimationState playing;

		public AnimationState this[string name] {
			get {
				AnimationState state;
				if (!states.TryGetValue (name, out state)) {
					state = new AnimationState (clips [name]);
					states [name] = state;
				}
				return state;
			}
		}

		/// <summary>
		/// Starts the clip from its beginning; a clip that is already playing goes on from where it
		/// is.
		/// </summary>
		public bool Play(string name){
			AnimationState state = this [name];
			if (playing != state)
				state.time = 0;
			playing = state;
			return true;
		}

		void Update(){
			if (playing != null)
				playing.time = (playing.time + Time.deltaTime * playing.speed) % playing.length;
		}
	}

	public class AnimationState {

		public float speed = 1f;
		public float time;
		public float length;

		public AnimationState(float length){
			this.length = length;
		}

		public float normalizedTime {
			get { return time / length; }
		}
	}

	public static class LayerMask {

		/// <summary>
		/// The project's layers, by index, as its tag manager sets them.
		/// </summary>
		private static string[] layers = { "Default", "", "", "", "", "", "", "", "ActionShow" };

		public static int NameToLayer(string layerName){
			return layerName == "" ? -1 : System.Array.IndexOf (layers, layerName);
		}
	}
}
