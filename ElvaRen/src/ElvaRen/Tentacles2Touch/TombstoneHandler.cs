/*
 * Tracks tombstones for level sections: the local player's own, saved in PlayerPrefs, and other
 * players' ones fetched from a web service. Awake restores the saved set and subscribes to
 * LemmyDeath and SprintDataLoaded messages. A LemmyDeath records a section-local position and
 * camera orientation, posts it to the service when online, and saves it locally. SprintDataLoaded
 * sends one load request per level, which fills the others' list. PlaceTombstones then spawns
 * prefab pickups into matching sections and tracks them by level, so that RemoveTombstone and the
 * next placement can find them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using ElvaRen.Framework;
using ElvaRen.LevelSections;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using ElvaRen.Messages.Tentacles2Touch.SectionMessages;
using Assets.Code.Framework.Social;
using JsonFx.Json;
using Lift.Infrastructure;
using UnityEngine;
using System.Linq;

namespace ElvaRen.Tentacles2Touch
{
    public class TombstoneHandler : MonoRSCSingleton<TombstoneHandler, TombstoneHandler.Creator>
    {
        /// <summary>
        /// Instantiated once per placed tombstone; the prefab must carry a TombstonePickup
        /// component, because PlaceTombstone uses the GetComponent result without checking it.
        /// </summary>
        public Transform TombstonePrefab;
        /// <summary>
        /// The local player's own tombstones, keyed by section name, so there is at most one per
        /// section. Only this collection is persisted.
        /// </summary>
        private readonly Dictionary<string, Tombstone> playerTombstones = new Dictionary<string, Tombstone>();
        /// <summary>
        /// Tombstones of other players loaded from the service. It is a list, so several can share
        /// a section, and it is never saved locally.
        /// </summary>
        private readonly List<Tombstone> othersTombstones = new List<Tombstone>();
        /// <summary>
        /// The pickup currently spawned for each level. Since the key is the level, a second
        /// placement in the same section replaces the tracked entry.
        /// </summary>
        private readonly Dictionary<string, TombstonePickup> placedTombstones = new Dictionary<string, TombstonePickup>();

        protected override void Awake()
        {
            base.Awake();

            OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(gameObject);
            MessageSystem.Register<LemmyDeath>(OnLemmyDeath, gameObject);
            MessageSystem.Register<SprintDataLoaded>(OnSprintDataLoaded, gameObject);

            // A missing key yields an empty string, which decodes to zero bytes and takes the
            // early return below.
            byte[] tombstoneDataBytes = Convert.FromBase64String(PlayerPrefs.GetString("Tombstones"));

            if (tombstoneDataBytes.Length == 0)
            {
                return;
            }

            try
            {
                var readerSettings = new JsonReaderSettings();
                readerSettings.AddTypeConverter(new ConverterHelper());

                var reader = new JsonReader(System.Text.Encoding.UTF8.GetString(tombstoneDataBytes, 0, tombstoneDataBytes.Length), readerSettings);
                // Entries with a null level are dropped. Each kept entry gets the local identity
                // as its Person, so later IsThisMe checks treat it as the player's own. An
                // exception anywhere in the parse is swallowed, and entries added before it stay
                // in place.
                var tombstones = reader.Deserialize<Dictionary<string, Tombstone>>();
                foreach (var pair in tombstones)
                {
                    if (pair.Value.level != null)
                    {
                        pair.Value.Person = MonoSingleton<IdentityHandler>.Instance.Me;
                        playerTombstones.Add(pair.Key, pair.Value);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void OnSprintDataLoaded(SprintDataLoaded signal)
        {
            // Tombstones are only loaded once the save game has been in the pitstop; OnLemmyDeath
            // applies the same gate.
            if (!MonoSingleton<SessionHandler>.Instance.SaveGame.HasBeenInPitstop)
            {
                return;
            }

            foreach (var level in signal.SprintData.entries)
            {
                // Level entries starting with "Signature" never get a tombstone request.
                if (level.StartsWith("Signature"))
                {
                    continue;
                }

                // This check sits inside the loop, so when offline the method stops at the first
                // non-Signature level and sends nothing.
                if (!SessionHandler.IsOnline)
                {
                    return;
                }

                ServiceRequest request = new ServiceRequest();
                request.CompletedCallback += LoadTombstonesOnComplete;
                var uri = new Uri(InfrastructureManager.Instance.VersionData.BaseUrl + "/2.0/tombstone/load");
                // The friend names are wrapped as {"xboxlive": [...]} and serialized to a string
                // first, so friendSeenNameList travels as a JSON string nested inside the outer
                // JSON body.
                var seen = Person.GetFriends(SocialAccount.XBoxLive).Select(p => p.Name).ToArray();
                var formData = new Dictionary<string, object>
                                   {
                                       {"PH_levelId", level},
                                       {"friendSeenNameList", JsonWriter.Serialize(new Dictionary<string, object> {{"xboxlive", seen}})}
                                   };
                string jsonFriendsData = JsonWriter.Serialize(formData);
                request.HttpPost2(uri, jsonFriendsData, InfrastructureManager.Instance.VersionData, InfrastructureManager.Instance.UserProfile);
            }
        }

        /// <summary>
        /// Handles every load request sent by OnSprintDataLoaded. Any status other than 200 is
        /// logged and ignored, so a failing level simply adds no tombstones.
        /// </summary>
        private void LoadTombstonesOnComplete(ServiceRequest request, ref bool logerror)
        {
            if ((int)request.StatusCode != 200)
            {
                Debug.LogError("Could not load tombstones: " + request.StatusDescrition);
                return;
            }

            var result = (Dictionary<string, object>)JsonReader.Deserialize(request.ResponseData);
            if (result.ContainsKey("PlayerInfoList"))
            {
                // PlayerInfoList is serialized again and deserialized a second time. Each value is
                // expected to be an array of player dictionaries; values of any other shape are
                // skipped.
                var playerInfoMap = (Dictionary<string, object>)JsonReader.Deserialize(result["PlayerInfoList"].ToString());

                foreach (var pair in playerInfoMap)
                {
                    var players = pair.Value as object[];
                    if (players != null)
                    {
                        for (int i = 0; i < players.Length; i++)
                        {
                            var player = (Dictionary<string, object>)players[i];
                            // EndState must look like "(x,y,z)#(x,y,z,w)", which is the format
                            // OnLemmyDeath writes. Anything that does not split into exactly two
                            // parts is skipped.
                            var endStates = player["EndState"].ToString().Split('#');
                            if (endStates.Length != 2)
                            {
                                continue;
                            }

                            // These tombstones carry only a PersonId and no Person.
                            // RemoveTombstone therefore falls back to the local identity's name
                            // when it builds the owner for them.
                            var tombstone = new Tombstone
                            {
                                Id = player["UniqueReference"].ToString(),
                                PersonId = player["FriendName"].ToString(),
                                level = player["LevelId"].ToString(),
                                position = ParseVector(endStates[0]),
                                orientation = ParseQuaternion(endStates[1])
                            };
                            AddTombstone(tombstone);

                            // If a pickup for this level is already spawned, it is re-initialized
                            // with the freshly loaded tombstone rather than spawning a new object.
                            if (placedTombstones.ContainsKey(tombstone.level))
                            {
                                placedTombstones[tombstone.level].Initialize(tombstone);
                            }
                        }
                    }
                }
            }
        }

        private Vector3 ParseVector(string rString)
        {
            // Drops the first and last characters (the parentheses) and splits on commas. For
            // example, "(1.50,-2.00,0.25)" gives (1.5, -2, 0.25). Invariant culture keeps '.' as
            // the decimal point whatever the device locale is. Extra parts are ignored, and fewer
            // than three throw IndexOutOfRangeException.
            string[] temp = rString.Substring(1, rString.Length - 2).Split(',');
            float x = float.Parse(temp[0], CultureInfo.InvariantCulture);
            float y = float.Parse(temp[1], CultureInfo.InvariantCulture);
            float z = float.Parse(temp[2], CultureInfo.InvariantCulture);
            return new Vector3(x, y, z);
        }

        Quaternion ParseQuaternion(string rString)
        {
            // Same parsing as ParseVector but with four parts in x, y, z, w order. For example,
            // "(0.00,0.71,0.00,0.71)" gives a quaternion with y = w = 0.71.
            string[] temp = rString.Substring(1, rString.Length - 2).Split(',');
            float x = float.Parse(temp[0], CultureInfo.InvariantCulture);
            float y = float.Parse(temp[1], CultureInfo.InvariantCulture);
            float z = float.Parse(temp[2], CultureInfo.InvariantCulture);
            float w = float.Parse(temp[3], CultureInfo.InvariantCulture);

            return new Quaternion(x, y, z, w);
        }

        public void PlaceTombstones(List<LevelSection> sections)
        {
            // Pickups from any earlier placement are destroyed first, so calling this again
            // rebuilds the set instead of stacking duplicates.
            ClearPlacedTombstones();

            for (int i = 0; i < sections.Count; i++)
            {
                var section = sections[i];

                // The player's own tombstone is looked up by section name. The others' list is
                // scanned in full for every section, so the cost grows with sections times other
                // tombstones.
                if (playerTombstones != null && playerTombstones.ContainsKey(section.name))
                {
                    PlaceTombstone(section, playerTombstones[section.name]);
                }

                for (int j = 0; j < othersTombstones.Count; j++)
                {
                    var tombstone = othersTombstones[j];
                    if (section.name == tombstone.level)
                    {
                        PlaceTombstone(section, tombstone);
                    }
                }
            }
        }

        private void PlaceTombstone(LevelSection section, Tombstone tombstone)
        {
            var tombstoneObject = Instantiate(TombstonePrefab) as Transform;
            // The instance is parented to the section, matching the section-local position and
            // orientation stored by OnLemmyDeath.
            tombstoneObject.parent = section.transform;

            var pickup = tombstoneObject.GetComponent<TombstonePickup>();
            pickup.Initialize(tombstone);

            placedTombstones[tombstone.level] = pickup;
        }

        public void RemoveTombstone(TombstonePickup pickup)
        {
            Tombstone tombstone = pickup.Tombstone;

            // Tombstones loaded from the service have no Person, so the owner name falls back to
            // the local identity's name.
            var tombstoneOwner = tombstone.Person == null ? MonoSingleton<IdentityHandler>.Instance.Me.Name : tombstone.Person.Name;
            // Tombstones created locally by OnLemmyDeath have no Id, so removing them sends no
            // update request. They are only dropped from local state.
            if (!string.IsNullOrEmpty(tombstoneOwner) && tombstone.Id != null && SessionHandler.IsOnline)
            {
                ServiceRequest request = new ServiceRequest();
                request.CompletedCallback += UpdateTombstonesOnComplete;
                var uri = new Uri(InfrastructureManager.Instance.VersionData.BaseUrl + "/2.0/tombstone/update");
                var formData = new Dictionary<string, object>
                                   {
                                       {"PH_levelId", tombstone.level},
                                       {"PH_uniqueReference", tombstone.Id},
                                       {"playHistoryLastSeen", DateTime.Now},
                                       {"friendSeenNameList", JsonWriter.Serialize(new Dictionary<string, object> {{"xboxlive", new[] {tombstoneOwner}}})}
                                   };
                string jsonFriendsData = JsonWriter.Serialize(formData);
                request.HttpPost2(uri, jsonFriendsData, InfrastructureManager.Instance.VersionData, InfrastructureManager.Instance.UserProfile);
            }

            // Own tombstones are removed by level and the save is rewritten immediately. Other
            // tombstones are removed from the list by reference.
            if (MonoSingleton<IdentityHandler>.Instance.IsThisMe(tombstone.Person))
            {
                playerTombstones.Remove(tombstone.level);
                LocalSaveTombstones();
            }
            else
            {
                othersTombstones.Remove(tombstone);
            }

            // Only the tracking entry is removed here; the pickup's game object is not destroyed
            // by this method.
            placedTombstones.Remove(tombstone.level);
        }

        private void UpdateTombstonesOnComplete(ServiceRequest request, ref bool logerror)
        {
        }

        private void ClearPlacedTombstones()
        {
            foreach (KeyValuePair<string, TombstonePickup> placedTombstone in placedTombstones)
            {
                TombstonePickup pickup = placedTombstone.Value;
                if (pickup != null)
                {
                    Destroy(pickup.gameObject);
                }
            }

            placedTombstones.Clear();
        }

        private void OnLemmyDeath(LemmyDeath message)
        {
            // The current section is read before the pitstop check and is dereferenced below
            // without a null check.
            var deathSection = LevelSection.CurrentSection;
            if (!MonoSingleton<SessionHandler>.Instance.SaveGame.HasBeenInPitstop)
            {
                return;
            }

            // The position is converted into the death section's local space. The orientation is
            // the gameplay camera's rotation relative to the section: inverse(section) * camera.
            // For example, a section turned 90° about Y with the camera also at 90° about Y gives
            // the identity.
            var tombstone = new Tombstone
            {
                Person = MonoSingleton<IdentityHandler>.Instance.Me,
                level = deathSection.name,
                position = deathSection.transform.InverseTransformPoint(Lemmy.Transform.position),
                orientation = Quaternion.Inverse(deathSection.transform.rotation) * MainCamera.Instance.GetGameplayCamTransform().rotation,
            };

            // Every component is written with two decimals, so 1.234 is sent as "1.23". The
            // "(...)#(...)" layout is what LoadTombstonesOnComplete and
            // ParseVector/ParseQuaternion read back.
            if (SessionHandler.IsOnline)
            {
                ServiceRequest request = new ServiceRequest();
                request.CompletedCallback += CreateTombstoneOnComplete;
                var uri = new Uri(InfrastructureManager.Instance.VersionData.BaseUrl + "/2.0/tombstone/create");
                // Send tombstone data as string to service
                var formData = new Dictionary<string, object>
                                   {
                                       {"PH_levelId", tombstone.level},
                                       {"playHistoryEndState", String.Format(
                                                "({0},{1},{2})#({3},{4},{5},{6})",
                                                tombstone.position.x.ToString("0.00", CultureInfo.InvariantCulture),
                                                tombstone.position.y.ToString("0.00", CultureInfo.InvariantCulture),
                                                tombstone.position.z.ToString("0.00", CultureInfo.InvariantCulture),
                                                tombstone.orientation.x.ToString("0.00", CultureInfo.InvariantCulture),
                                                tombstone.orientation.y.ToString("0.00", CultureInfo.InvariantCulture),
                                                tombstone.orientation.z.ToString("0.00", CultureInfo.InvariantCulture),
                                                tombstone.orientation.w.ToString("0.00", CultureInfo.InvariantCulture))}
                                   };
                string jsonFriendsData = JsonWriter.Serialize(formData);
                request.HttpPost2(uri, jsonFriendsData, InfrastructureManager.Instance.VersionData, InfrastructureManager.Instance.UserProfile);
            }

            // The tombstone is stored and saved locally whether or not the service request was
            // sent, so offline deaths still persist on the device.
            AddTombstone(tombstone);
            LocalSaveTombstones();
        }

        // ReSharper disable once UnusedParameter.Local
        private void CreateTombstoneOnComplete(ServiceRequest request, ref bool logError)
        {
        }

        /// <summary>
        /// Routes by owner. The local player's tombstone overwrites any earlier one for the same
        /// level. Any other tombstone is appended, so loading the same level twice adds it twice.
        /// </summary>
        private void AddTombstone(Tombstone tombstone)
        {
            if (MonoSingleton<IdentityHandler>.Instance.IsThisMe(tombstone.Person))
            {
                playerTombstones[tombstone.level] = tombstone;
            }
            else
            {
                othersTombstones.Add(tombstone);
            }
        }

        private void LocalSaveTombstones()
        {
            // This is the reverse of Awake: JSON, then UTF-8 bytes, then base64 under the
            // "Tombstones" key. PlayerPrefs.Save writes it out straight away instead of waiting
            // for the application to quit.
            var jsonTombstoneData = JsonWriter.Serialize(playerTombstones);
            // Store it as base64 encoded
            var rawTombstoneData = System.Text.Encoding.UTF8.GetBytes(jsonTombstoneData);
            PlayerPrefs.SetString("Tombstones", Convert.ToBase64String(rawTombstoneData));
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Lets the JSON reader rebuild Vector3 and Quaternion values, which appear in the saved
        /// data as objects with x, y, z and, for quaternions, w.
        /// </summary>
        private class ConverterHelper : JsonConverter
        {
            public override bool CanConvert(Type t)
            {
                return t == typeof(Vector3) || t == typeof(Quaternion);
            }

            public override Dictionary<string, object> WriteJson(Type type, object value)
            {
                return null;
            }

            public override object ReadJson(Type type, Dictionary<string, object> value)
            {
                // CanConvert only admits Vector3 and Quaternion, so any type that is not Vector3
                // reaches the quaternion branch below.
                if (type == typeof(Vector3))
                {
                    try
                    {
                        var x = Convert.ToSingle(value["x"]);
                        var y = Convert.ToSingle(value["y"]);
                        var z = Convert.ToSingle(value["z"]);
                        return new Vector3(x, y, z);
                    }
                    catch
                    {
                        // A missing key or an unconvertible value yields a zero vector instead of
                        // failing the whole load.
                        return default (Vector3);
                    }
                }

                try
                {
                    var x = Convert.ToSingle(value["x"]);
                    var y = Convert.ToSingle(value["y"]);
                    var z = Convert.ToSingle(value["z"]);
                    var w = Convert.ToSingle(value["w"]);
                    return new Quaternion(x, y, z, w);
                }
                catch
                {
                    // Same fallback for quaternions: any read failure yields default(Quaternion),
                    // with all four components zero.
                    return default (Quaternion);
                }
            }
        }

        /// <summary>
        /// Passed to the MonoRSCSingleton base as its Creator type argument; ResourcePath gives the
        /// resource path for the handler.
        /// </summary>
        public struct Creator : SingletonCreator
        {
            public string ResourcePath
            {
                get { return "Core/RSC_TombstoneHandler"; }
            }
        }
    }
}
