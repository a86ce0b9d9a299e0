using System.Collections;
using StandIn;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class EngineTests
{
	class Receiver : MonoBehaviour
	{
		public int pings;

		void Ping()
		{
			pings++;
		}
	}

	class Waiter : MonoBehaviour
	{
		public bool done;

		IEnumerator Start()
		{
			yield return new WaitForSeconds(1f);
			done = true;
		}
	}

	class SelfDestroyer : MonoBehaviour
	{
		public bool lateUpdateRan;

		void Update()
		{
			Destroy(gameObject);
		}

		void LateUpdate()
		{
			lateUpdateRan = true;
		}
	}

	[Fact]
	public void BroadcastMessageReachesDisabledScriptsButSkipsInactiveObjects()
	{
		Host.Reset();
		GameObject root = new GameObject("Root");
		GameObject shown = new GameObject("Shown");
		GameObject hidden = new GameObject("Hidden");
		shown.transform.parent = root.transform;
		hidden.transform.parent = root.transform;
		Receiver disabled = shown.AddComponent<Receiver>();
		disabled.enabled = false;
		Receiver inactive = hidden.AddComponent<Receiver>();
		hidden.SetActive(false);

		shown.transform.root.BroadcastMessage("Ping", SendMessageOptions.DontRequireReceiver);

		Assert.Equal(1, disabled.pings);
		Assert.Equal(0, inactive.pings);
	}

	[Fact]
	public void WaitForSecondsWaitsScaledTime()
	{
		Host.Reset();
		Time.timeScale = 0.5f;
		Waiter waiter = new GameObject("Waiter").AddComponent<Waiter>();

		for (int i = 0; i < 20; i++)
		{
			Host.Step(0.1f);
		}
		Assert.False(waiter.done);
		Host.Step(0.1f);
		Host.Step(0.1f);
		Assert.True(waiter.done);
	}

	[Fact]
	public void DestroyHappensAtFrameEndAndTheObjectThenEqualsNull()
	{
		Host.Reset();
		SelfDestroyer script = new GameObject("Doomed").AddComponent<SelfDestroyer>();
		GameObject go = script.gameObject;

		Host.Step(0.1f);

		Assert.True(script.lateUpdateRan);
		Assert.True(go == null);
		Assert.False(go);
		Assert.Null(GameObject.Find("Doomed"));
	}
}
