/*
 * Feeds sample data to the reveal panel. On Start it builds five grade 1 Fire cards, each flagged
 * as new and each with equal illustration and unique IDs. It sends the list to
 * SelectedAnimationListIs on the same GameObject, a method defined on CustomAnimPanel. Because
 * every grade is 1, the panel background becomes grade3.
 */
using UnityEngine;
using System.Collections.Generic;


public class CustomScoutData : MonoBehaviour {
    void Start()
    {
      List<ResultScoutCard> list = new List<ResultScoutCard>();

      ResultScoutCard A = new ResultScoutCard()
      {
        cardIllustId = "11000020",
        attack = 5,
        grade = 1,
        cardAttribute = Type_Attribute.Fire,
        hp = 5,
        cardName = string.Empty,
        mpBonus = 50,
        uniqueCardId = "11000020",
        isNewMarkEnabled = true
      };
      ResultScoutCard B = new ResultScoutCard()
      {
        cardIllustId = "11000022",
        attack = 5,
        grade = 1,
        cardAttribute = Type_Attribute.Fire,
        hp = 5,
        cardName = string.Empty,
        mpBonus = 50,
        uniqueCardId = "11000022",
        isNewMarkEnabled = true
      }; ResultScoutCard C = new ResultScoutCard()
      {
        cardIllustId = "11000032",
        attack = 5,
        grade = 1,
        cardAttribute = Type_Attribute.Fire,
        hp = 5,
        cardName = string.Empty,
        mpBonus = 50,
        uniqueCardId = "11000032",
        isNewMarkEnabled = true
      }; ResultScoutCard D = new ResultScoutCard()
      {
        cardIllustId = "11000044",
        attack = 5,
        grade = 1,
        cardAttribute = Type_Attribute.Fire,
        hp = 5,
        cardName = string.Empty,
        mpBonus = 50,
        uniqueCardId = "11000044",
        isNewMarkEnabled = true
      }; ResultScoutCard E = new ResultScoutCard()
      {
        cardIllustId = "11000058",
        attack = 5,
        grade = 1,
        cardAttribute = Type_Attribute.Fire,
        hp = 5,
        cardName = string.Empty,
        mpBonus = 50,
        uniqueCardId = "11000058",
        isNewMarkEnabled = true
      };
      list.Add(A);
      list.Add(B);
      list.Add(C);
      list.Add(D);
      list.Add(E);
      // SendMessage defaults to RequireReceiver, so Unity logs an error if no component on this
      // object has SelectedAnimationListIs.
      gameObject.SendMessage("SelectedAnimationListIs", list);
    }
}
