// Stand-in for the LoginPro asset: Manager.ExecuteOnServer, which runs one of the game's server
// actions. There is no network: the "server" keeps each user's uploads in memory and answers from
// them only. Answers are delivered on the next frame (as a reply from a web server would come later),
// by a small component on an object of its own that is kept through scene loads.
//
// Actions (data and answers as the game's GameAccountManager and GameServerConnect use them):
// - "SavePlayerProfile": data[0..3] = base64 profiles of Swordsman, Mage, Necromancer, Rogue
//   Assassin (null or empty slots are left as they are); answers [message].
// - "SavePlayerAccountFiles": data[0..2] = base64 pet profiles, game time info, survival mode
//   profile (null or empty slots are left as they are); answers [message].
// - "CheckIfAccountIsOnServer": success [message] when the user has uploaded at least one character
//   profile, otherwise the error callback.
// - "GetPlayerAccount": [key, base64, key, base64, ...] for the seven keys below, "Empty" for a value
//   never uploaded.
// Any other action, or no signed-in user, calls the error callback. LoginPro_Achievement keeps its
// percent in the same per-user record.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LoginPro
{
    public static class Manager
    {
        private static readonly string[] ProfileKeys = { "SwordsmanProfile", "MageProfile", "NecromancerProfile", "RogueAssassinProfile" };
        private static readonly string[] AccountFileKeys = { "PetProfiles", "GameTimeInfo", "SurvivalModeProfile" };
        private const string EmptyValue = "Empty";

        // user name -> (key -> base64 value)
        private static readonly Dictionary<string, Dictionary<string, string>> UserFiles = new Dictionary<string, Dictionary<string, string>>();

        private static ServerReplyQueue replyQueue;

        static Manager()
        {
            UnityEngine.StandInPlayer.Resetting += delegate { UserFiles.Clear(); replyQueue = null; };
        }

        public static void ExecuteOnServer(string action, Action<string[]> onSuccess, Action<string> onError, string[] data)
        {
            if (!Session.LoggedIn)
            {
                Reply(delegate { onError("Not logged in."); });
                return;
            }
            Dictionary<string, string> files = FilesOf(Session.Username);
            switch (action)
            {
                case "SavePlayerProfile":
                    Store(files, ProfileKeys, data);
                    Reply(delegate { onSuccess(new string[] { "Player profile saved." }); });
                    break;
                case "SavePlayerAccountFiles":
                    Store(files, AccountFileKeys, data);
                    Reply(delegate { onSuccess(new string[] { "Player account files saved." }); });
                    break;
                case "CheckIfAccountIsOnServer":
                    bool hasProfile = false;
                    foreach (string key in ProfileKeys)
                    {
                        hasProfile |= files.ContainsKey(key);
                    }
                    if (hasProfile)
                    {
                        Reply(delegate { onSuccess(new string[] { "Account found on the server." }); });
                    }
                    else
                    {
                        Reply(delegate { onError("No account on the server."); });
                    }
                    break;
                case "GetPlayerAccount":
                    List<string> answer = new List<string>();
                    foreach (string key in ProfileKeys)
                    {
                        answer.Add(key);
                        answer.Add(files.ContainsKey(key) ? files[key] : EmptyValue);
                    }
                    foreach (string key in AccountFileKeys)
                    {
                        answer.Add(key);
                        answer.Add(files.ContainsKey(key) ? files[key] : EmptyValue);
                    }
                    string[] datas = answer.ToArray();
                    Reply(delegate { onSuccess(datas); });
                    break;
                default:
                    Reply(delegate { onError("Unknown action: " + action); });
                    break;
            }
        }

        /// <summary>The in-memory record of a user's uploads (created empty on first use).</summary>
        internal static Dictionary<string, string> FilesOf(string username)
        {
            Dictionary<string, string> files;
            if (!UserFiles.TryGetValue(username, out files))
            {
                files = new Dictionary<string, string>();
                UserFiles[username] = files;
            }
            return files;
        }

        private static void Store(Dictionary<string, string> files, string[] keys, string[] data)
        {
            if (data == null)
            {
                return;
            }
            for (int i = 0; i < keys.Length && i < data.Length; i++)
            {
                if (!string.IsNullOrEmpty(data[i]))
                {
                    files[keys[i]] = data[i];
                }
            }
        }

        private static void Reply(Action answer)
        {
            if (replyQueue == null)
            {
                GameObject holder = new GameObject("LoginPro Server Replies");
                UnityEngine.Object.DontDestroyOnLoad(holder);
                replyQueue = holder.AddComponent<ServerReplyQueue>();
            }
            replyQueue.Add(answer);
        }
    }

    /// <summary>Runs each of the server's answers on the first frame after the request's frame.</summary>
    internal class ServerReplyQueue : MonoBehaviour
    {
        private readonly List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();

        internal void Add(Action answer)
        {
            pending.Add(new KeyValuePair<int, Action>(Time.frameCount, answer));
        }

        private void Update()
        {
            List<Action> due = new List<Action>();
            for (int i = 0; i < pending.Count; i++)
            {
                if (pending[i].Key < Time.frameCount)
                {
                    due.Add(pending[i].Value);
                    pending.RemoveAt(i);
                    i--;
                }
            }
            foreach (Action answer in due)
            {
                answer();
            }
        }
    }
}
