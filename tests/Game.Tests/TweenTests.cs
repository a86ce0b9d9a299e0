using System.Collections.Generic;
using DG.Tweening;
using PathologicalGames;
using StandIn;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class TweenTests
{
	[Fact]
	public void DOTweenToReachesItsEndAndCallsBackAndSetUpdateTrueIgnoresTimeScale()
	{
		Host.Reset();
		float value = -1f;
		bool done = false;
		DOTween.To(x => value = x, 0f, 10f, 1f).OnComplete(() => done = true);

		Host.Step(0.5f);
		Assert.Equal(7.5f, value, 3);
		Assert.False(done);
		Host.Step(0.6f);
		Assert.Equal(10f, value);
		Assert.True(done);

		Time.timeScale = 0f;
		float scaled = -1f;
		float unscaled = -1f;
		bool unscaledDone = false;
		DOTween.To(x => scaled = x, 0f, 1f, 0.5f);
		DOTween.To(x => unscaled = x, 0f, 1f, 0.5f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(() => unscaledDone = true);
		Host.Step(0.25f);
		Assert.Equal(0.5f, unscaled, 3);
		Host.Step(0.3f);
		Assert.Equal(1f, unscaled);
		Assert.True(unscaledDone);
		Assert.Equal(0f, scaled);
	}

	[Fact]
	public void SpawnPoolReusesADespawnedInstance()
	{
		Host.Reset();
		GameObject owner = new GameObject("ResourceManager");
		SpawnPool pool = PoolManager.Pools.Create("Effects", owner);
		pool.CreatePrefabPool(new PrefabPool(new GameObject("Spark").transform) { cullDespawned = true });

		Transform first = pool.Spawn("Spark");
		Assert.Same(pool, PoolManager.Pools["Effects"]);
		Assert.Same(owner.transform, first.parent);
		pool.Despawn(first, 0.5f);
		Host.Step(0.3f);
		Assert.True(first.gameObject.activeSelf);
		Host.Step(0.3f);
		Assert.False(first.gameObject.activeSelf);

		Assert.Same(first, pool.Spawn("Spark"));
		Assert.True(first.gameObject.activeSelf);
		Assert.NotSame(first, pool.Spawn("Spark"));
	}

	[Fact]
	public void SpineAnimationFiresItsEventHalfwayThenEnd()
	{
		Host.Reset();
		SkeletonAnimation skeleton = new GameObject("Hero").AddComponent<SkeletonAnimation>();
		List<string> seen = new List<string>();
		skeleton.state.Event += (state, track, e) => seen.Add(e + " in " + state);
		skeleton.state.End += (state, track) => seen.Add("end of " + state);

		skeleton.state.SetAnimation(0, "Attack", false);
		Host.Step(0.2f);
		Assert.Empty(seen);
		Host.Step(0.1f);
		Assert.Equal(new[] { "attack in Attack" }, seen);
		Host.Step(0.3f);
		Assert.Equal(new[] { "attack in Attack", "end of Attack" }, seen);
		Assert.Equal("<none>", skeleton.state.ToString());
	}
}
