/*
 * Extension methods on SoundComponent that play sounds by number. All sounds go through one shared
 * group, created on first use with four agents. A map remembers the latest serial id for each
 * sound number. With that map, single-mode playback reuses a running sound, and StopSound stops
 * the last play of a number and forgets it.
 */
using System.Collections.Generic;
using UnityGameFramework.Runtime;

namespace EvdeRia
{
    /// <summary>
    /// 按声音编号播放声音。声音资源为 AssetUtility.GetSoundAsset(编号)，都在 "Sound" 声音组里播放。
    /// </summary>
    public static class SoundExtension
    {
        private const string SoundGroupName = "Sound";
        private const int SoundAgentHelperCount = 4;

        /// <summary>
        /// 声音编号 -> 最近一次播放的声音序列编号，用于单个播放和按编号停止。
        /// </summary>
        private static readonly Dictionary<int, int> s_PlayingSerialIds = new Dictionary<int, int>();

        public static int? PlaySound(this SoundComponent soundComponent, SoundId soundId)
        {
            return PlaySound(soundComponent, (int)soundId);
        }

        /// <summary>
        /// 音效关闭（Game.IsSoundOn 为 false）时不播放，返回 null。
        /// single 为 true 时同一编号的声音在停止前只播放一个，再次播放返回正在播放的序列编号。
        /// </summary>
        public static int? PlaySound(this SoundComponent soundComponent, int soundId, bool single = false)
        {
            // When no Game instance exists yet, sound still plays; only an existing game with
            // sound turned off suppresses it.
            if (Game.instance != null && !Game.instance.IsSoundOn)
            {
                return null;
            }

            int playingSerialId;
            // Only StopSound removes entries. So a number played in single mode keeps returning
            // its stored serial id until StopSound is called for that number.
            if (single && s_PlayingSerialIds.TryGetValue(soundId, out playingSerialId))
            {
                return playingSerialId;
            }

            if (!soundComponent.HasSoundGroup(SoundGroupName))
            {
                soundComponent.AddSoundGroup(SoundGroupName, SoundAgentHelperCount);
            }

            int serialId = soundComponent.PlaySound(AssetUtility.GetSoundAsset(soundId), SoundGroupName);
            // Plays that are not single also overwrite the entry, so a later StopSound stops only
            // the newest play of that number.
            s_PlayingSerialIds[soundId] = serialId;
            return serialId;
        }

        /// <summary>
        /// 停止该编号最近一次播放的声音（离开触发区时调用）。
        /// </summary>
        public static void StopSound(this SoundComponent soundComponent, int soundId, bool single)
        {
            int serialId;
            if (!s_PlayingSerialIds.TryGetValue(soundId, out serialId))
            {
                return;
            }

            s_PlayingSerialIds.Remove(soundId);
            soundComponent.StopSound(serialId);
        }
    }
}
