/// <summary>
/// Donates an int amount of guild stuff to the facility chosen by the codes listed on Facility,
/// using the GuildFacilityUpgrade packet id. The reply returns the user's remaining stuff and the
/// stuff totals for the altar, clinic, gym and canteen. Codes 0 and 5 have no matching total field
/// in the reply.
/// </summary>
public class PacketGuildFacilityDonate : PacketBase
{
	public PacketGuildFacilityDonate()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GuildFacilityUpgrade;
	}

	public new SendData Send { get { return sendData as SendData; } }
	public new RecvData Recv { get { return recvData as RecvData; } }

	public class SendData : PacketBase.SendDataBase
	{
		public int Facility = 0;                                             // 시설 (대상(0), 제단(1), 진료소(2), 체육관(3), 식당(4), 기원(5))
		public int DonationStuff = 0;                                        // 기부 식료품
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public int UserGuildStuff = 0;                                       // 변경된 식료품
		public int AltarStuff = 0;                                           // 제단 식료품
		public int ClinicStuff = 0;                                          // 진료소 식료품
		public int GymStuff = 0;                                             // 체육관 식료품
		public int CanteenStuff = 0;                                         // 식당 식료품
	}
}
