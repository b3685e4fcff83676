// The host's part, as Unity does it for the game: each config asset is loaded into its ScriptableObject,
// then the game initialises the configs. It prints the console strings of the buildings, decks and extra cards.
// Usage: dotnet run --project example [assets folder]; the folder holds <TypeName>.json per asset.
using System;
using System.IO;
using System.Reflection;
using TerraScape.Configs;
using UnityEngine;

string assetsFolder = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "assets");
if (!Directory.Exists(assetsFolder))
{
    Console.Error.WriteLine($"No assets folder at {assetsFolder}");
    return 1;
}

Configurations configurations = ScriptableObject.CreateInstance<Configurations>();
foreach (FieldInfo field in typeof(Configurations).GetFields(BindingFlags.Public | BindingFlags.Instance))
{
    if (typeof(ScriptableObject).IsAssignableFrom(field.FieldType))
    {
        ScriptableObject asset = ScriptableObject.CreateInstance(field.FieldType);
        string assetFile = Path.Combine(assetsFolder, field.FieldType.Name + ".json");
        if (File.Exists(assetFile))
        {
            JsonUtility.FromJsonOverwrite(File.ReadAllText(assetFile), asset);
        }
        field.SetValue(configurations, asset);
    }
}

configurations.InitStaticConfigs();
configurations.InitData();

Console.WriteLine("Buildings");
foreach (Building building in configurations.buildings.GetAllBuildings())
{
    Console.WriteLine(building.ToConsoleString(1));
}
Console.WriteLine("Decks");
foreach (Deck deck in configurations.decks.GetAllDecks())
{
    Console.WriteLine(deck.ToConsoleString(1));
}
Console.WriteLine("Extra cards");
foreach (ExtraCard extraCard in configurations.extraCards.GetAllExtras())
{
    Console.WriteLine(extraCard.ToConsoleString(1));
}
return 0;
