/*
 * Guild battle side of the UI. On Start it asks for battle point data, and it turns the three
 * point costs into a list broadcast to child components. On an enemy attack message it creates the
 * character-select popup and hands it the selection data.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildBattleDataReceiver : MonoBehaviour {

		public GameObject ReceiverObject;
		public GameObject prayAnim;
		public GameObject supportAnim;

		public GameObject root;

		/// <summary>
		/// Payload type that GuildBattleComboMessage receives after a successful pray.
		/// </summary>
		public class GuildPrayData {
				public int UserGp;
				public int UserCp;
				public int GuildCp;
				public int PrayerCount;
				public int PrayerExpire;
				public int ComboCount;	
		}//GuildPrayData

		public class GuildSupportData {
				public int UserGp;
				public int UserCp;
				public int GuildCp;
				public int CheerCount;
				public int ComboCount;
		}//GuildSupportData

		void Start() {
				transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestGuildBattlePointData.ToString());
		}//Start

		void EnemyGuildAttack(SelectData data) {

				// Loads the popup prefab from Resources and parents it under root. It resets scale
				// and position so the popup sits at the parent's origin, then passes the data to
				// the popup's dataReceiver.
				GameObject CharacterSelectPopup_guildBattle = (GameObject)Instantiate(Resources.Load<GameObject>("UI/Prefab/CharacterSelectPopup_guildBattle"));
				CharacterSelectPopup_guildBattle.transform.parent = root.transform;
				CharacterSelectPopup_guildBattle.transform.localScale = Vector3.one;
				CharacterSelectPopup_guildBattle.transform.localPosition = Vector3.zero;
				CharacterSelectPopup_guildBattle.SendMessage("dataReceiver", data);
		}//EnemyGuildAttack

		private void SetGuildBattlePointData(Dictionary<int, BaseData> pointData) {
				List<int> pointList = new List<int>();
				// Expects entries with keys 1, 2 and 3 that are GuildBattleActionPointData. A
				// missing key throws KeyNotFoundException, and an entry of another type fails the
				// cast.
				var pointBase = (GuildBattleActionPointData)pointData[1];
				pointList.Add(pointBase.Cost_gp);
				pointBase = (GuildBattleActionPointData)pointData[2];
				pointList.Add(pointBase.Cost_gp);
				pointBase = (GuildBattleActionPointData)pointData[3];
				pointList.Add(pointBase.Cost_gp);

				// The list holds the costs for keys 1, 2 and 3 in that order.
				BroadcastMessage("SetPointConsumeData", pointList);
		}//SetGuildBattlePointData

}//class
