/*
 * Loads an entity config from inline JSON and checks how entity data is resolved per building or
 * merged building, with overrides falling back to the default humanoid and animal data. It also
 * covers cached lookups by numeric ID, quality amounts, animations and global entities. Click
 * actions that play sounds or spawn particles are observed through the scene: OneShot finds the
 * AudioSource holding a given clip, and spawned particles are found by their "(Clone)" name. Every
 * fact therefore uses its own clip or particle object, and xUnit's fresh instance per fact gives
 * new field objects each time.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using TerraScape.Utilities;
using UnityEngine;
using Xunit;

namespace TerraScape.Configs.Tests
{
    // Entities and their click actions.
    public class EntityTests
    {
        private readonly GameObject human = new GameObject("Human");
        private readonly GameObject animal = new GameObject("Animal");
        private readonly GameObject worker = new GameObject("Worker");
        private readonly GameObject sheep = new GameObject("Sheep");
        private readonly GameObject deer = new GameObject("Deer");
        private readonly AudioClip bleat = new AudioClip();

        /// <summary>
        /// Building type 11 (Lumberjack) overrides only the humanoid, 55 (Sheep) only the animal,
        /// and merged type 11 (ForestSettlement) only the animal. The global entities include an
        /// empty ID, a duplicated "dup" and a "fixed" entry. An entityClickChance of 1 lets every
        /// click act.
        /// </summary>
        private Entities Load()
        {
            return Host.Load<Entities>($$"""
            {
              "entityClickChance": 1,
              "defaultEntityClickActions": [ { "action": 0, "audioClip": {{Host.Ref(bleat)}}, "volume": 0.4 } ],
              "amountSettings": [ { "level": 1, "amount": 10 }, { "level": 2, "amount": 25 } ],
              "defaultHumanoidConfigData": { "entityPrefab": {{Host.Ref(human)}} },
              "defaultAnimalConfigData": { "entityPrefab": {{Host.Ref(animal)}} },
              "entityBuildingOverrides": [
                {
                  "buildingType": 11,
                  "humanoids": [ {
                    "entityPrefab": {{Host.Ref(worker)}}, "moveSpeed": { "x": 2, "y": 3 },
                    "animations": [ { "behaviorType": 22, "trigger": "chop", "stateName": "Chop", "duration": { "x": 1, "y": 2 } } ]
                  } ]
                },
                { "buildingType": 55, "animals": [ { "entityPrefab": {{Host.Ref(sheep)}} } ] }
              ],
              "entityMergedBuildingOverrides": [ { "mergedBuildingType": 11, "animals": [ { "entityPrefab": {{Host.Ref(deer)}} } ] } ],
              "globalEntities": [ { "id": "", "entityPrefab": {{Host.Ref(sheep)}} }, { "id": "dup" }, { "id": "dup" }, { "id": "fixed", "entityPrefab": {{Host.Ref(deer)}} } ]
            }
            """);
        }

        [Fact]
        public void EntityConfigByBuildingWithOverridesAndDefaults()
        {
            Entities entities = Load();

            // Lumberjack's humanoid comes from its override, but with no animal override the
            // animal request falls back to the default animal. Sheep is the mirror case, and Well,
            // with no override at all, gets both defaults.
            Assert.Same(worker, entities.GetEntityDataByBuildingType(BuildingType.Lumberjack).GetPrefab);
            Assert.Same(animal, entities.GetEntityDataByBuildingType(BuildingType.Lumberjack, true).GetPrefab);
            Assert.Same(sheep, entities.GetEntityDataByBuildingType(BuildingType.Sheep, true).GetPrefab);
            Assert.Same(human, entities.GetEntityDataByBuildingType(BuildingType.Sheep).GetPrefab);
            Assert.Same(human, entities.GetEntityDataByBuildingType(BuildingType.Well).GetPrefab);
            Assert.Same(deer, entities.GetEntityDataByMergedBuildingType(MergedBuildingType.ForestSettlement, true).GetPrefab);
            Assert.Same(human, entities.GetEntityDataByMergedBuildingType(MergedBuildingType.ForestSettlement).GetPrefab);
            Assert.Same(animal, entities.GetEntityDataByMergedBuildingType(MergedBuildingType.Citadel, true).GetPrefab);
            Assert.Same(human, entities.GetDefaultConfigData.GetPrefab);
        }

        [Fact]
        public void LookupsByIdAndTypeThroughTheCache()
        {
            Entities entities = Load();
            entities.CreateCache();

            // The second argument picks the kind of ID: 0 for a building type, 1 for a merged
            // building type. Lumberjack and ForestSettlement are both 11, so (11, 0) yields the
            // worker while (11, 1) yields the default human. An unrecognised kind such as 2 also
            // ends at the default human.
            Assert.Same(worker, entities.GetEntityConfigDataByID((int)BuildingType.Lumberjack, 0).GetPrefab);
            Assert.Same(sheep, entities.GetEntityConfigDataByID((int)BuildingType.Sheep, 0, true).GetPrefab);
            Assert.Same(deer, entities.GetEntityConfigDataByID((int)MergedBuildingType.ForestSettlement, 1, true).GetPrefab);
            Assert.Same(human, entities.GetEntityConfigDataByID((int)MergedBuildingType.ForestSettlement, 1).GetPrefab);
            Assert.Same(animal, entities.GetEntityConfigDataByID((int)BuildingType.Well, 0, true).GetPrefab);
            Assert.Same(human, entities.GetEntityConfigDataByID((int)BuildingType.Lumberjack, 2).GetPrefab);
        }

        [Fact]
        public void TheCacheIsBuiltOnFirstLookup()
        {
            // No CreateCache call precedes this lookup, yet the merged-building override is still
            // found.
            Assert.Same(deer, Load().GetEntityConfigDataByID((int)MergedBuildingType.ForestSettlement, 1, true).GetPrefab);
        }

        [Fact]
        public void AmountsAnimationsAndGlobalEntitiesWithFallback()
        {
            Entities entities = Load();
            EntityConfigData lumberjack = entities.GetEntityDataByBuildingType(BuildingType.Lumberjack);

            // Level 2 maps to 25, and a level with no entry yields 0.
            Assert.Equal(25, entities.GetAmountByQualityLevel(2));
            Assert.Equal(0, entities.GetAmountByQualityLevel(5));
            Assert.Equal("Chop", lumberjack.GetEntityAnimationData(NodeBehaviorType.AnimationWork1).StateName);
            // Duration and MoveSpeed are drawn from the x..y ranges in the JSON, 1 to 2 and 2 to
            // 3, so only the range can be checked.
            Assert.InRange(lumberjack.GetEntityAnimationData(NodeBehaviorType.AnimationWork1).Duration, 1f, 2f);
            // Only behaviour 22 (AnimationWork1) is configured, so any other behaviour gives null.
            Assert.Null(lumberjack.GetEntityAnimationData(NodeBehaviorType.AnimationSit));
            Assert.InRange(lumberjack.MoveSpeed, 2f, 3f);

            Assert.Same(deer, entities.GetGlobalEntityByID("fixed").GetPrefab);
            // An unknown ID returns the entry at index 0, whose prefab is the sheep. So do an
            // index past the end (4 of four entries) and a negative index.
            Assert.Same(sheep, entities.GetGlobalEntityByID("unknown").GetPrefab);
            Assert.Equal(3, entities.FindGlobalEntityIndexByID("fixed"));
            Assert.Same(deer, entities.GetGlobalEntityByIndex(3).GetPrefab);
            Assert.Same(sheep, entities.GetGlobalEntityByIndex(4).GetPrefab);
            Assert.Same(sheep, entities.GetGlobalEntityByIndex(-1).GetPrefab);
        }

        [Fact]
        public void OnValidateGivesEveryGlobalEntityAUniqueIdAndNamesTheConfigs()
        {
            Entities entities = Load();
            // Validation keeps IDs that are already unique ("dup" at index 1, "fixed" at index 3).
            // It replaces the empty ID and the second "dup", leaving four distinct non-empty IDs.
            Host.Validate(entities);

            var ids = entities.GetGlobalEntities().Select(e => e.ID).ToList();
            Assert.Equal(4, ids.Distinct().Count());
            Assert.DoesNotContain("", ids);
            Assert.Equal("dup", ids[1]);
            Assert.Equal("fixed", ids[3]);
            // Configs are named after their prefab, and a global entity without one is named
            // "EMPTY".
            Assert.Equal("Sheep", entities.GetGlobalEntities()[0].name);
            Assert.Equal("EMPTY", entities.GetGlobalEntities()[1].name);
            Assert.Equal("Worker", entities.GetEntityDataByBuildingType(BuildingType.Lumberjack).name);
            Assert.Equal("Animal", entities.GetEntityDataByBuildingType(BuildingType.Well, true).name);
        }

        /// <summary>
        /// Single throws unless exactly one AudioSource in the scene holds the clip, which is why
        /// each sound fact brings its own clip.
        /// </summary>
        private static AudioSource OneShot(AudioClip clip) => UnityEngine.Object.FindObjectsOfType<AudioSource>().Single(source => source.clip == clip);

        [Fact]
        public void ARandomClickActionPlaysItsSoundThroughTheAudioSystem()
        {
            // Action 0 carries only a sound, and it is the only action configured. Its clip must
            // play at the clicked position with volume 0.4.
            Load().PlayerRandomEntityClickAction(new Vector3(1f, 2f, 3f));

            AudioSource played = OneShot(bleat);
            Assert.True(played.isPlaying);
            Assert.Equal(0.4f, played.volume);
            Assert.Equal(new Vector3(1f, 2f, 3f), played.transform.position);
        }

        [Fact]
        public void AClickActionSpawnsItsParticleWithALifetime()
        {
            GameObject sparks = new GameObject("Sparks");
            sparks.AddComponent<ParticleSystem>();
            // Action 1 has a particle prefab, a 0.05 second lifetime and triggerParticle set. It
            // sits on the default humanoid itself rather than in the shared default list.
            EntityConfigData data = Host.Load<Entities>($$"""
            {
              "entityClickChance": 1,
              "defaultHumanoidConfigData": {
                "entityClickActions": [ { "action": 1, "particle": {{Host.Ref(sparks)}}, "particleLifeTime": 0.05, "triggerParticle": true } ]
              }
            }
            """).GetDefaultConfigData;

            // PlayClickAction returns true because this config has a click action of its own.
            Assert.True(data.PlayClickAction(new Vector3(4f, 0f, 1f)));

            // Only the instantiated copy plays and carries DestroyAfterTime with the configured
            // lifetime; the prefab is left untouched.
            GameObject copy = UnityEngine.Object.FindObjectsOfType<GameObject>().Single(g => g.name == "Sparks(Clone)");
            Assert.True(copy.GetComponent<ParticleSystem>().isPlaying);
            Assert.False(sparks.GetComponent<ParticleSystem>().isPlaying);
            Assert.Equal(0.05f, copy.GetComponent<DestroyAfterTime>().LifeTime);
            Assert.Null(sparks.GetComponent<DestroyAfterTime>());
            Assert.Equal(new Vector3(4f, 0f, 1f), copy.transform.position);

            // Polls every 10 ms, for up to five seconds, until the copy's 0.05 second lifetime has
            // removed it from the scene. The prefab must still be present afterwards.
            Stopwatch waited = Stopwatch.StartNew();
            while (UnityEngine.Object.FindObjectsOfType<GameObject>().Contains(copy) && waited.Elapsed < TimeSpan.FromSeconds(5))
            {
                Thread.Sleep(10);
            }
            Assert.DoesNotContain(copy, UnityEngine.Object.FindObjectsOfType<GameObject>());
            Assert.Contains(sparks, UnityEngine.Object.FindObjectsOfType<GameObject>());
        }

        [Fact]
        public void AClickActionWithBothPlaysItsSoundAndSpawnsItsParticle()
        {
            AudioClip chirp = new AudioClip();
            GameObject feathers = new GameObject("Feathers");
            // Action 2 combines both effects, so the clip and the particle copy must both appear
            // at the same point.
            Host.Load<Entities>($$"""
            { "entityClickChance": 1, "defaultEntityClickActions": [ { "action": 2, "audioClip": {{Host.Ref(chirp)}}, "particle": {{Host.Ref(feathers)}} } ] }
            """).PlayerRandomEntityClickAction(new Vector3(2f, 0f, 2f));

            Assert.Equal(new Vector3(2f, 0f, 2f), OneShot(chirp).transform.position);
            Assert.Equal(new Vector3(2f, 0f, 2f), UnityEngine.Object.FindObjectsOfType<GameObject>().Single(g => g.name == "Feathers(Clone)").transform.position);
        }

        [Fact]
        public void NoClickActionsPlayNothing()
        {
            // The Lumberjack override has no click actions of its own. PlayClickAction returns
            // false even though the config lists default click actions.
            Assert.False(Load().GetEntityDataByBuildingType(BuildingType.Lumberjack).PlayClickAction(Vector3.zero));
        }

        [Fact]
        public void AnEntityClickActionPlaysItsClipAtThePosition()
        {
            AudioClip moo = new AudioClip();
            EntityClickAction action = new EntityClickAction();
            // FromJsonOverwrite fills an existing instance, so a single EntityClickAction can be
            // built and played outside any Entities config.
            JsonUtility.FromJsonOverwrite($$"""{ "action": 0, "audioClip": {{Host.Ref(moo)}}, "volume": 0.8 }""", action);

            action.Play(new Vector3(0f, 1f, 0f));

            Assert.Equal(0.8f, OneShot(moo).volume);
            Assert.Equal(new Vector3(0f, 1f, 0f), OneShot(moo).transform.position);
        }
    }
}
