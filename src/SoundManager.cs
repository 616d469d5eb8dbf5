/*
 * Loads the XACT audio engine, wave bank and sound bank from fixed content paths, then plays named
 * cues from the sound bank. Load must run before Play, and Game1.LoadContent calls it.
 */
using System;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace EVRIRA
{
    public class SoundManager
    {
        public static AudioEngine audioEngine;
        public static WaveBank waveBank;
        public static SoundBank soundBank;

        public static void Load()
        {
            audioEngine = new AudioEngine("Content/Sound.xgs");
            waveBank = new WaveBank(audioEngine, "Content/Wave Bank.xwb");
            soundBank = new SoundBank(audioEngine, "Content/Sound Bank.xsb");
        }

        /// <summary>
        /// Gets a fresh cue from the sound bank each call and starts it, so repeated calls overlap.
        /// The cue is returned so the caller can control it.
        /// </summary>
        public static Cue Play( String Name )
        {
            Cue NewSound = soundBank.GetCue(Name);
            NewSound.Play();
            return NewSound;
        }
    }
}
