// Stands in for the UnbiasedTime clock plugin (cheat-proof device time): here the plain local clock.
using System;

public class UnbiasedTime
{
	static UnbiasedTime instance;
	public static UnbiasedTime Instance => instance ??= new UnbiasedTime();
	public DateTime Now() => DateTime.Now;
}
