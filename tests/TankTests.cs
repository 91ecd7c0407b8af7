/*
 * Runs the RetroTank scene through scripted commands and checks the tank's forward drive and trail
 * offset, that two Space presses leave one projectile which moves and then disappears, and that A
 * and D shift the tank sideways by 2 with its trail points.
 */
using System.Linq;
using PigeonCoopToolkit.Effects.Trails;
using Retro.ThirdPersonCharacter;
using Retro.UFOCharacter;
using UnityEngine;
using Xunit;

public class TankTests
{
	[Fact]
	public void TheTankDrivesFiresAndShiftsWithItsTrails()
	{
		Play.Run("RetroTank", "wait 1");
		var tank = Play.Find("Tank").transform;
		var trail = tank.GetComponent<TankAlwaysForward>().TrailMaterial;
		Assert.Equal(5f, tank.position.z, 3);
		Assert.Equal(0.5f, trail.mainTextureOffset.x, 3);

		Play.Then("key Space", "key Space");
		var shots = Engine.Objects.Where(g => g.GetComponent<TankProjectile>() != null).ToList();
		Assert.Single(shots);
		float z = shots[0].transform.position.z;
		Play.Then("wait 0.5");
		// A rise of 10 in 0.5 seconds means 20 units per second.
		Assert.Equal(z + 10, shots[0].transform.position.z, 1);
		Play.Then("key Space");
		Assert.Equal(2, Engine.Objects.Count(g => g.GetComponent<TankProjectile>() != null));
		Play.Then("wait 1");
		// A destroyed Unity object converts to false, so this passes once the first shot is gone.
		Assert.False(shots[0]);

		var trails = tank.GetComponentsInChildren<TrailRenderer_Base>();
		float laid = trails[0].points[0].x;
		Play.Then("key A");
		Assert.Equal(2f, tank.position.x, 3);
		// The first trail point moves by the same 2 as the tank.
		Assert.Equal(laid + 2, trails[0].points[0].x, 3);
		Play.Then("key D", "key D");
		Assert.Equal(-2f, tank.position.x, 3);
		Assert.Equal(laid - 2, trails[0].points[0].x, 3);
	}
}
