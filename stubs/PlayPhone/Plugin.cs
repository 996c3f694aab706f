// Stand-in for the PlayPhone platform plugin: Init succeeds at once and says so.
using System;

namespace PlayPhone
{
	public static class Plugin
	{
		public static event Action OnInit;
		public static event Action<string> OnInitError;

		public static void Init()
		{
			if(OnInit != null)
				OnInit();
		}
	}
}
