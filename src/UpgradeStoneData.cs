/*
 * Holds one upgrade stone's class, name, attribute and introduction, and converts them to and from
 * a dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UpgradeStoneData : BaseData
{
	public Type_UpgradeStone Class {get;set;}
	public string Name {get;set;}
	public Type_Attribute Attribute {get;set;}
	public string Introduce {get;set;}

	public override void SetJson(Dictionary<string, object> json) {
		Index = Convert.ToInt32(json["index"]);
		// The class is stored as its integer value, while the attribute is stored by enum name.
		// SetJson therefore casts one and parses the other with Enum.Parse, which throws for an
		// unknown name.
		Class = (Type_UpgradeStone)Convert.ToInt32(json["class"]);
		Name = Convert.ToString(json["name"]);
		Attribute = (Type_Attribute)Enum.Parse(typeof(Type_Attribute),Convert.ToString(json["attribute"]));
		Introduce = Convert.ToString(json["introduce"]);
	}

	public override Dictionary<string, object> GetJsonData() {
		Dictionary<string, object> dic = new Dictionary<string, object>();
		dic.Add("index",Index);
		dic.Add("class",(int)Class);
		dic.Add("name",Name);
		dic.Add("attribute",Attribute.ToString());
		dic.Add("introduce",Introduce);
		return dic;
	}

}
