/*
 * Loads stage background animation settings from two JSON text assets and answers, per object
 * name, which animations apply to it. The first asset maps an animation id to typed parameters
 * chosen by its "type" field. The second maps an animation id to the object names that use it, and
 * Load inverts this into object name to animation ids. GetAnimationData joins the two maps and
 * does not call Load, so Load must run first or every lookup returns null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

public class StageBackgroundManager
{
    public class AniDataBase
    {
        /// <summary>
        /// Set by Load from the parsed "type" value after the subclass is built, so it always
        /// matches the concrete class.
        /// </summary>
        public Type Type;
    }

    public class AniDataSprite : AniDataBase
    {
        public int Count;
        public int StartPos;
        public float Delay;
        public bool Pingpong;

        public bool IsRandom;
    }

    public class AniDataRotate : AniDataBase
    {
        public Vector3 RotationValue;
    }

    public class AniDataBlink : AniDataBase
    {
        public float AlphaFrom;
        public float AlphaTo;
        public float Duration;
        public float Delay;

        public bool IsRandom;
    }

    public class AniDataMove : AniDataBase
    {
        public string  AniType;
        public float MinDuration;
        public float MaxDuration;
    }

    public enum Type
    {
        Sprite = 1,
        Rotate = 2,
        Blink = 3,
        Move = 4,
    }

    public static readonly StageBackgroundManager Instance = new StageBackgroundManager();

    /// <summary>
    /// Animation id mapped to its parameters.
    /// </summary>
    Dictionary<string, AniDataBase> _animationDataDic = new Dictionary<string, AniDataBase>();
    /// <summary>
    /// Object name mapped to the ids of the animations that use it, in the order the ids appear in
    /// the JSON.
    /// </summary>
    Dictionary<string, List<string>> _animationObjectDic = new Dictionary<string, List<string>>();
    bool _loaded = false;
    public void Load()
    {
        if (_loaded) { return; }

        var spritesheeet_json = Singleton<ResourceManager>.Instance.GetTextAsset(ResourceType.TextAsset.StageData, "StageAnimationData");
        var reader = new JsonReader(spritesheeet_json.text);

        AniDataBase data = null;
        Type temp_type;
        var json_data = (Dictionary<string, object>)reader.Deserialize();

        foreach (var pair in json_data)
        {
            data = null;

            var obj = (Dictionary<string, object>)pair.Value;
            // Enum.Parse accepts a name such as "Sprite" or a number such as "1". A number with no
            // named value, such as "7", still parses, falls to default and leaves the entry out.
            temp_type = (Type)System.Enum.Parse(typeof(Type), System.Convert.ToString(obj["type"]));

            switch (temp_type)
            {
                case Type.Sprite:
                    {
                        data = new AniDataSprite()
                        {
                            Count = System.Convert.ToInt32(obj["count"]),
                            Delay = System.Convert.ToSingle(obj["delay"]),
                            Pingpong = System.Convert.ToBoolean(obj["pingpong"]),
                            StartPos = System.Convert.ToInt32(obj["startPos"]),
                            IsRandom = System.Convert.ToBoolean(obj["isRandom"])
                        };
                    }
                    break;
                case Type.Rotate:
                    {
                        var rotate = new AniDataRotate();
                        // RotationValue is a Vector3 field, not a property, so its components can
                        // be set in place on the new object.
                        rotate.RotationValue.x = System.Convert.ToSingle(obj["x"]);
                        rotate.RotationValue.y = System.Convert.ToSingle(obj["y"]);
                        rotate.RotationValue.z = System.Convert.ToSingle(obj["z"]);
                        data = rotate;
                    }
                    break;
                case Type.Blink:
                    {
                        data = new AniDataBlink()
                        {
                            AlphaFrom = System.Convert.ToSingle(obj["alphaFrom"]),
                            AlphaTo = System.Convert.ToSingle(obj["alphaTo"]),
                            Duration = System.Convert.ToSingle(obj["duration"]),
                            Delay = System.Convert.ToSingle(obj["delay"]),
                            IsRandom = System.Convert.ToBoolean(obj["isRandom"])
                        };
                    }
                    break;
                case Type.Move:
                    {
                        data = new AniDataMove()
                        {
                            AniType = System.Convert.ToString(obj["ani_type"]),
                            MinDuration = System.Convert.ToSingle(obj["min_duration"]),
                            MaxDuration = System.Convert.ToSingle(obj["max_duration"])
                        };
                    }
                    break;
                default:
                    break;
            }
            if (data != null)
            {
                data.Type = temp_type;
                _animationDataDic.Add(pair.Key, data);
            }
        }

        var object_json = Singleton<ResourceManager>.Instance.GetTextAsset(ResourceType.TextAsset.StageData, "StageAnimationObjects");
        var reader2 = new JsonReader(object_json.text);
        var json_data2 = (Dictionary<string, object>)reader2.Deserialize();

        List<string> obj_list = null;
        foreach (var pair in json_data2)
        {
            // Each value is cast to a string array of object names, so any other value type throws
            // here.
            var string_list = (string[])pair.Value;
            for (int i = 0; i < string_list.Length; i++)
            {
                obj_list = null;
                if (!_animationObjectDic.TryGetValue(string_list[i], out obj_list))
                {
                    obj_list = new List<string>();
                    _animationObjectDic.Add(string_list[i], obj_list);
                }
                // Inverts the mapping: {"cloud": ["bg1", "bg2"]} adds "cloud" to the lists for
                // both bg1 and bg2.
                obj_list.Add(pair.Key);
            }
        }
        // Set only after both assets are read, so a call that throws partway does not count as
        // loaded.
        _loaded = true;
    }

    /// <summary>
    /// Returns null, not an empty list, when the name is unknown or none of its ids has data. Ids
    /// without data are skipped, so the result can be shorter than the id list.
    /// </summary>
    public List<AniDataBase> GetAnimationData(string name)
    {
        List<AniDataBase> ret = null;
        List<string> anis = null;
        if (_animationObjectDic.TryGetValue(name, out anis))
        {
            for (int i = 0; i < anis.Count; i++)
            {
                AniDataBase data = null;
                if (_animationDataDic.TryGetValue(anis[i], out data))
                {
                    if (ret == null)
                    {
                        ret = new List<AniDataBase>();
                    }
                    ret.Add(data);
                }
            }
        }
        return ret;
    }
}
