// Stand-in for the GameAnalytics service: design events are written to the log instead of sent.
using UnityEngine;

public class GA
{
	public class GA_Design
	{
		public void NewEvent(string eventName)
		{
			Debug.Log("[GA] " + eventName);
		}

		public void NewEvent(string eventName, float eventValue)
		{
			Debug.Log("[GA] " + eventName + " " + eventValue);
		}
	}

	public class GA_API
	{
		public GA_Design Design = new GA_Design();
	}

	public static GA_API API = new GA_API();
}
