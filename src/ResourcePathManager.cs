/*
 * Maps a stage-file name to a path string for each of three stage times, read from three JSON text
 * assets the first time one is needed. GetPath calls Load itself, so callers need no setup step. A
 * name or stage time with no entry gives an empty string, never null.
 */
using System.Collections.Generic;
using JsonFx.Json;

public class ResourcePathManager
{
    public static readonly ResourcePathManager Instance = new ResourcePathManager();

    /// <summary>
    /// Null until Load runs; once it is non-null, loading counts as done and Load returns at once.
    /// </summary>
    Dictionary<Type_StageTime, Dictionary<string,string>> _resourcePaths;

    public void Load()
    {
        if (_resourcePaths != null)
        {
            return;
        }
        _resourcePaths = new Dictionary<Type_StageTime, Dictionary<string, string>>();
        _resourcePaths.Add(Type_StageTime.Morning, new Dictionary<string, string>());
        _resourcePaths.Add(Type_StageTime.Afternoon, new Dictionary<string, string>());
        _resourcePaths.Add(Type_StageTime.Night, new Dictionary<string, string>());
        var json_m = Singleton<ResourceManager>.Instance.GetTextAsset(ResourceType.TextAsset.StageData, "StageFileNames_m");
        _resourcePaths[Type_StageTime.Morning] = JsonReader.Deserialize<Dictionary<string, string>>(json_m.text);
        var json_a = Singleton<ResourceManager>.Instance.GetTextAsset(ResourceType.TextAsset.StageData, "StageFileNames_a");
        _resourcePaths[Type_StageTime.Afternoon] = JsonReader.Deserialize<Dictionary<string, string>>(json_a.text);
        var json_n = Singleton<ResourceManager>.Instance.GetTextAsset(ResourceType.TextAsset.StageData, "StageFileNames_n");
        _resourcePaths[Type_StageTime.Night] = JsonReader.Deserialize<Dictionary<string, string>>(json_n.text);
    }

    public string GetPath(string name, Type_StageTime type)
    {
        Load();

        string ret = string.Empty;
        Dictionary<string, string> data = null;
        if (_resourcePaths.TryGetValue(type, out data))
        {
            data.TryGetValue(name, out ret);
        }

        // When the name is missing, TryGetValue writes null into ret and replaces the string.Empty
        // set above, so null is turned back into an empty string here.
        return ret == null ? string.Empty : ret;
    }
}
