using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SelbeRix.Utils
{
    /// <summary>
    /// The game's music and sounds, played on AudioSources of one object kept across scenes, with
    /// clips loaded from Resources by name. Volumes and mutes hold for what plays later. A mute is
    /// kept per group (the game uses "game"): music or sound stays muted while any group mutes it.
    /// </summary>
    public static class AudioUtils
    {
        private static AudioUtilsHost s_host;
        private static AudioSource s_music;
        private static AudioSource s_sound;
        private static AudioSource s_longSound;

        public static float MusicVolume { get; private set; } = 1f;
        public static float SoundVolume { get; private set; } = 1f;

        public static void PlayMusic(string name, bool loop)
        {
            EnsureSources();
            s_host.StopAllCoroutines();
            s_music.clip = Resources.Load<AudioClip>(name);
            s_music.loop = loop;
            s_music.volume = MusicVolume;
            s_music.Play();
        }

        /// <summary>Plays the music from silence up to the music volume over fadeInSeconds.</summary>
        public static void PlayMusicFadein(string name, bool loop, float fadeInSeconds)
        {
            PlayMusic(name, loop);
            s_music.volume = 0f;
            s_host.StartCoroutine(FadeIn(fadeInSeconds));
        }

        public static void PlaySound(string name)
        {
            EnsureSources();
            s_sound.PlayOneShot(Resources.Load<AudioClip>(name));
        }

        /// <summary>A sound on its own source, so that it can loop; it replaces the last one.</summary>
        public static void PlayLongSound(string name, bool loop)
        {
            EnsureSources();
            s_longSound.clip = Resources.Load<AudioClip>(name);
            s_longSound.loop = loop;
            s_longSound.Play();
        }

        public static void SetMusicVolume(float volume)
        {
            MusicVolume = volume;
            ApplySettings();
        }

        public static void SetSoundVolume(float volume)
        {
            SoundVolume = volume;
            ApplySettings();
        }

        public static void SetMusicMute(bool mute, string group)
        {
            EnsureSources();
            SetGroupMute(s_host.musicMuteGroups, mute, group);
        }

        public static void SetSoundMute(bool mute, string group)
        {
            EnsureSources();
            SetGroupMute(s_host.soundMuteGroups, mute, group);
        }

        private static void SetGroupMute(HashSet<string> groups, bool mute, string group)
        {
            if (mute)
            {
                groups.Add(group);
            }
            else
            {
                groups.Remove(group);
            }
            ApplySettings();
        }

        private static IEnumerator FadeIn(float seconds)
        {
            for (float t = 0f; t < seconds; t += Time.deltaTime)
            {
                s_music.volume = MusicVolume * t / seconds;
                yield return null;
            }
            s_music.volume = MusicVolume;
        }

        private static void ApplySettings()
        {
            if (s_host == null)
            {
                return;
            }
            s_music.volume = MusicVolume;
            s_music.mute = s_host.musicMuteGroups.Count > 0;
            s_sound.volume = SoundVolume;
            s_sound.mute = s_host.soundMuteGroups.Count > 0;
            s_longSound.volume = SoundVolume;
            s_longSound.mute = s_host.soundMuteGroups.Count > 0;
        }

        /// <summary>Makes the sources again once their object is gone (a new engine run).</summary>
        private static void EnsureSources()
        {
            if (s_host != null)
            {
                return;
            }
            GameObject go = new GameObject("AudioUtils");
            Object.DontDestroyOnLoad(go);
            s_host = go.AddComponent<AudioUtilsHost>();
            s_music = go.AddComponent<AudioSource>();
            s_sound = go.AddComponent<AudioSource>();
            s_longSound = go.AddComponent<AudioSource>();
            ApplySettings();
        }
    }

    /// <summary>Runs AudioUtils' fades on the sources' object and keeps their mutes.</summary>
    internal class AudioUtilsHost : MonoBehaviour
    {
        public readonly HashSet<string> musicMuteGroups = new HashSet<string>();
        public readonly HashSet<string> soundMuteGroups = new HashSet<string>();
    }
}
