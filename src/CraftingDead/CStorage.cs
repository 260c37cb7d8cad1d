namespace CraftingDead
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using UnityEngine;

    /// <summary>
    /// The saved worlds on disk: a folder for each save under Saves/ and each map under Maps/ in
    /// Application.persistentDataPath.
    /// </summary>
    public class CStorage
    {
        public struct SFileInfo
        {
            public string name;
            public bool isSave;
            public DateTime lastModified;
        }

        public static string GetWorldsPath(bool pIsSave)
        {
            return Path.Combine(Application.persistentDataPath, pIsSave ? "Saves" : "Maps");
        }

        /// <summary>
        /// The saves and the maps, each with the time its newest file was written (an empty
        /// folder's own time).
        /// </summary>
        public List<SFileInfo> GetSavedWorlds()
        {
            var worlds = new List<SFileInfo>();
            foreach (bool isSave in new[] { true, false })
            {
                string path = GetWorldsPath(isSave);
                if (!Directory.Exists(path))
                {
                    continue;
                }
                foreach (string folder in Directory.GetDirectories(path))
                {
                    string[] files = Directory.GetFiles(folder, "*", SearchOption.AllDirectories);
                    DateTime newest = files.Length == 0 ? Directory.GetLastWriteTimeUtc(folder) : DateTime.MinValue;
                    foreach (string file in files)
                    {
                        DateTime written = File.GetLastWriteTimeUtc(file);
                        if (written > newest)
                        {
                            newest = written;
                        }
                    }
                    worlds.Add(new SFileInfo { name = Path.GetFileName(folder), isSave = isSave, lastModified = newest });
                }
            }
            return worlds;
        }

        public void DeleteWorld(string pName, bool pIsSave)
        {
            string path = Path.Combine(GetWorldsPath(pIsSave), pName);
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }
    }
}
