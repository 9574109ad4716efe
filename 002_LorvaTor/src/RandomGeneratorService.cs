/*
 * Holds a synchronized and a local random generator; seeding gives both the same seed, and copying
 * replaces both with Clone() results of the source's generators.
 */
using System;

public class RandomGeneratorService
{
	public Random SynchronizedRandom { get; private set; }
	public Random LocalRandom { get; private set; }
	
	public RandomGeneratorService() { }

	public RandomGeneratorService(RandomGeneratorService aSource)
	{
		DeepCopy(aSource);
	}

	public RandomGeneratorService(int aSeed)
	{
		SynchronizedRandom = new Random(aSeed);
		LocalRandom = new Random(aSeed);
	}
	
	public void DeepCopy(RandomGeneratorService aSource)
	{
		SynchronizedRandom = aSource.SynchronizedRandom.Clone();
		LocalRandom = aSource.LocalRandom.Clone();
	}
}
