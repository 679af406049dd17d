// The start: builds the scene, runs the frames and reads a user's typed commands.
using System;

public static class Program
{
	public static void Main()
	{
		SceneBuilder.Build();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				if (!Commands.Run(line)) break;
			}
			catch (Exception e)
			{
				Console.WriteLine("command failed: " + (e.InnerException ?? e).Message);
			}
		}
	}
}
