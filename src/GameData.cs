/*
 * Holds game configuration: localized strings by id and, for each feature id, an ordered list of
 * upgrade tiers for engines, wheels, suspensions or spins. The tables are XML-serializable
 * dictionaries, and GetMaxFeatureLevel reads a feature's tier count from them.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LocalizedStrings
{
  public string string_id;
  public string string_ru;
  public string string_en;
}

[System.Serializable]
public class EngineData
{
    public float Frequency;
    public float HorsePower;
    public float FuelConsumption;
}

[System.Serializable]
public class SuspensionData
{
    public float Height;
    public float Damping;
    public float Frequency;
}

[System.Serializable]
public class WheelData
{
    public string WheelName;
    public float Scale;
}

[System.Serializable]
public class SpinData
{
    public float SpinForce;
}

[System.Serializable]
public class GameData
{
    /// <summary>
    /// Keyed by string id, each entry carrying that string's Russian and English text.
    /// </summary>
    public SerializableDictionary<string, LocalizedStrings> Strings = new SerializableDictionary<string, LocalizedStrings>();
    public SerializableDictionary<string, List<EngineData>> Engines = new SerializableDictionary<string, List<EngineData>>();
    public SerializableDictionary<string, List<WheelData>> Wheels = new SerializableDictionary<string, List<WheelData>>();
    public SerializableDictionary<string, List<SuspensionData>> Suspensions = new SerializableDictionary<string, List<SuspensionData>>();
    public SerializableDictionary<string, List<SpinData>> Spins = new SerializableDictionary<string, List<SpinData>>();

    /// <summary>
    /// Tables are checked in a fixed order (engines, wheels, suspensions, spins), so an id present
    /// in several reports the first table's count, and an unknown id gives 0. Example: an id mapped
    /// to three EngineData entries returns 3.
    /// </summary>
    public int GetMaxFeatureLevel(string id)
    {
        if (Engines.ContainsKey(id))
            return Engines[id].Count;
        if (Wheels.ContainsKey(id))
            return Wheels[id].Count;
        if (Suspensions.ContainsKey(id))
            return Suspensions[id].Count;
        if (Spins.ContainsKey(id))
            return Spins[id].Count;
        return 0;
    }
}
