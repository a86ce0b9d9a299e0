/*
 * Holds four inspector-assigned colors named after occupancy thresholds; it has no behavior.
 */
using UnityEngine;

public class ChatRoomVacancyStatColorContainer : MonoBehaviour {

    public Color LessThan50;
    public Color LessThan90;
    public Color LessThan99;
    public Color Full;

    public ChatRoomVacancyStatColorContainer() { }
}
