// Stand-in for GameFramework's sound (UnityGameFramework.Runtime.SoundComponent): sound groups by name, PlaySound hands out serial ids and keeps the "playing" ones; nothing is heard.
using System.Collections.Generic;
using GameFramework;

namespace UnityGameFramework.Runtime
{
    public sealed class SoundComponent : GameFrameworkComponent
    {
        private readonly HashSet<string> m_SoundGroups = new HashSet<string>();
        private readonly Dictionary<int, string> m_PlayingSounds = new Dictionary<int, string>();
        private int m_Serial = 0;

        public bool HasSoundGroup(string soundGroupName)
        {
            return m_SoundGroups.Contains(soundGroupName);
        }

        public bool AddSoundGroup(string soundGroupName, int soundAgentHelperCount)
        {
            return m_SoundGroups.Add(soundGroupName);
        }

        /// <summary>
        /// Returns the serial id of the (silent) sound; the group must have been added.
        /// </summary>
        public int PlaySound(string soundAssetName, string soundGroupName)
        {
            if (!HasSoundGroup(soundGroupName))
            {
                throw new GameFrameworkException(Utility.Text.Format("Sound group '{0}' is not exist.", soundGroupName));
            }

            int serialId = ++m_Serial;
            m_PlayingSounds.Add(serialId, soundAssetName);
            return serialId;
        }

        public bool StopSound(int serialId)
        {
            return m_PlayingSounds.Remove(serialId);
        }

        public void StopAllLoadedSounds()
        {
            m_PlayingSounds.Clear();
        }

        /// <summary>
        /// Sounds are never loading here.
        /// </summary>
        public void StopAllLoadingSounds()
        {
        }
    }
}
