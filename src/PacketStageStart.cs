using System.Collections.Generic;

/// <summary>
/// Starts a stage with the chosen cards. The reply fixes everything the run uses in advance:
/// stamina, rewards, mob waves, fever flags and drops.
/// </summary>
public class PacketStageStart : PacketBase
{
    public PacketStageStart()
    {
        sendData = new SendData();
        recvData = new RecvData();

        // Routes the request to the stage start handler.
        PacketId = PacketID.StageStart;
    }

    #region SendData / RecvData

    public SendData Send
    {
        get { return sendData as SendData; }
    }

    public RecvData Recv
    {
        get { return recvData as RecvData; }
    }

    public class SendData : SendDataBase
    {
        public int StageIndex { get; set; }

        /// <summary>
        /// Card indices for the party. An empty or null list is sent as is.
        /// </summary>
        public List<int> CardIndexList { get; set; }
    }

    public class RecvData : RecvDataBase
    {
        public int UserBp { get; set; }

        //보호 스킬 발동으로 쓰는 유저 골드
        public int UserGp { get; set; }

        /// <summary>
        /// Read by the client as part of the run setup.
        /// </summary>
        public int Boss { get; set; }

        //범법 스킬 발동으로 차감된 UserBp 원복용
        public int ChargeBp { get; set; }

        /// <summary>
		/// 스테이지 시작 시 보상 받는 골드 정보 (0 : Gold 1 : BonusGold 2 : BuffGold)
		/// </summary>
		public List<int> StageGoldList { get; set; }

        /// <summary>
		/// 스테이지 시작 시 보상 받는 길드재화 정보 (0 : GuildStuff 1 : BonusGuildStuff 2 : BuffGuildStuff)
		/// </summary>
		public List<int> StageGuildStuffList { get; set; }

        /// <summary>
		/// 생성되는 몹의 정보 (0 : MobIndex 1 : MobLevel 2 : MobCount)
		/// </summary>
		public List<List<List<int>>> StageMonsterList { get; set; }

        /// <summary>
		/// 투입된 전투력에 대비한 Fever 여부 (0 : 비 Fever 1 : Fever)
		/// </summary>
		public List<int> StageFeverList { get; set; }

        /// <summary>
        /// The drops are decided at start, so clear and sweep replies confirm them rather than roll
        /// them again.
        /// </summary>
        public List<int> DropMonster { get; set; }

        public List<int> DropRune { get; set; }

        public List<List<int>> DropUpgradeStoneList { get; set; }
    }
    #endregion
}
