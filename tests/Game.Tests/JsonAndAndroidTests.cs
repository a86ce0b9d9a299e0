using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class JsonAndAndroidTests
{
	// The shape of PacketLogin's reply (src/PacketBase.cs, src/PacketLogin.cs), which is not in the
	// build yet: a protected-set property, a list field, a nested class, a list of lists.
	public class RecvDataBase
	{
		public int Result { get; protected set; }
	}

	public class LoginRecv : RecvDataBase
	{
		public List<int> Consts;
		public Account UserInfo { get; set; }
		public uint UserData { get; set; }
		public object Data;
	}

	public class Account
	{
		public string Name;
		public long Gold;
		public List<List<int>> PartyList = new List<List<int>> { new List<int> { 9 } };
	}

	public class AndroidManager : MonoBehaviour
	{
		public List<string> answers = new List<string>();

		public void ResponsePruchase(string recvData)
		{
			answers.Add(recvData);
		}
	}

	[Fact]
	public void APacketReplyFillsFieldsPropertiesAndNestedListsAndWritesBackTheSame()
	{
		string json = "{\"Result\":3,\"Consts\":[5,6,7],\"UserInfo\":{\"Name\":\"Ann\",\"Gold\":12345678901,\"PartyList\":[[1,2],[3]],\"Extra\":1},\"UserData\":1,\"Data\":{\"MsgId\":110}}";

		LoginRecv recv = (LoginRecv)JsonReader.Deserialize(json, typeof(LoginRecv));

		Assert.Equal(3, recv.Result);
		Assert.Equal(new List<int> { 5, 6, 7 }, recv.Consts);
		Assert.Equal("Ann", recv.UserInfo.Name);
		Assert.Equal(12345678901L, recv.UserInfo.Gold);
		Assert.Equal(2, recv.UserInfo.PartyList.Count);
		Assert.Equal(110, ((Dictionary<string, object>)recv.Data)["MsgId"]);
		Dictionary<string, object> written = (Dictionary<string, object>)JsonReader.Deserialize(JsonWriter.Serialize(recv));
		Assert.Equal(new string[] { "Consts", "Data", "Result", "UserData", "UserInfo" }, new SortedSet<string>(written.Keys));
		Assert.Equal(12345678901L, ((Dictionary<string, object>)written["UserInfo"])["Gold"]);
	}

	[Fact]
	public void UntypedReadsGiveDictionariesAndArraysTypedByTheirItems()
	{
		JsonReader reader = new JsonReader("{\"data\":[{\"index\":1,\"list\":[\"a\",\"b\"],\"drop\":[[1,2],[3]],\"big\":3000000000,\"rate\":0.5,\"none\":[]}]}");

		Dictionary<string, object> table = (Dictionary<string, object>)reader.Deserialize();
		Dictionary<string, object>[] rows = (Dictionary<string, object>[])table["data"];

		Assert.Equal(1, rows[0]["index"]);
		Assert.Equal(new string[] { "a", "b" }, (string[])rows[0]["list"]);
		Assert.Equal(new int[][] { new int[] { 1, 2 }, new int[] { 3 } }, rows[0]["drop"] as int[][]);
		Assert.Equal(3000000000L, rows[0]["big"]);
		Assert.Equal(0.5, rows[0]["rate"]);
		Assert.IsType<object[]>(rows[0]["none"]);
	}

	[Fact]
	public void APurchaseAnswersUnpaidAFrameLater()
	{
		StandIn.Host.Reset();
		AndroidManager manager = new GameObject("AndroidManager").AddComponent<AndroidManager>();
		AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");

		activity.Call("Purchase", new object[] { "S1", "7", "11461" });
		Assert.Empty(manager.answers);
		StandIn.Host.Step(0.033f);

		Assert.Equal(new List<string> { "cancelled" }, manager.answers);
		StandIn.Host.Reset();
	}
}
