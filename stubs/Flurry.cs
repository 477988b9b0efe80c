// Stand-in for the Flurry analytics service, which can't be had here: it records each event it is
// sent.
using System.Collections.Generic;

public class FlurryAgent {

	public static List<string> events = new List<string> ();

	public static void logEvent(string eventName, string value){
		events.Add (eventName + " " + value);
	}
}
