// The start: does Unity's part for this game (builds the scenes, runs frames, reads typed commands).
using System;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Console.WriteLine("Host: not written yet");
			return 0;
		}
	}
}
