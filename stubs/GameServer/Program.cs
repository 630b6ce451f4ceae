// Stand-in of the game's backend server (not rebuilt): a small HTTP program on 127.0.0.1.
using System;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Console.WriteLine("GameServer: not written yet");
			return 0;
		}
	}
}
