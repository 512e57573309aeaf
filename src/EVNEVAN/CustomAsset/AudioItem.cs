/*
 * An asset holding a set of clips with volume and pitch ranges, played through an AudioSource the
 * caller passes in. Play without an index picks a random clip. Play with an index rejects an empty
 * set and stops the source. It then fires the clip as a one-shot at a random volume, or assigns it
 * as the source's clip with random volume and pitch and plays it.
 */
using UnityEngine;

namespace EVNEVAN.CustomAsset
{
    /// <summary>
    /// OYC音訊文檔。2014/7/10
    /// GameObject:AudioPlayer=>c# script
    /// GameObject's AudioSource Component
    /// </summary>
    public class AudioItem : ScriptableObject
    {
        /*音訊文檔*/
        public AudioClip[] audios;

        [HideInInspector]
        public Vector2 volume = new Vector2(1.0f,1.0f);
        [HideInInspector]
        public Vector2 pictch = new Vector2(1.0f,1.0f);
        /*是否為OnShot*/
        public bool isOneShot = true;
        virtual public void Play(AudioSource target)
        {
            // Int Range excludes its max, so 0..3n-1 modulo n gives each index equal odds; for n =
            // 2 it yields 0..5, three each of 0 and 1.
            this.Play(target, UnityEngine.Random.Range(0, audios.Length * 3) % audios.Length);
        }
        virtual public void Play(AudioSource target, int index)
        {
            if (audios.Length == 0)
            {
                string msg = "EVNEVAN_AudioItem({0})=> Target={1},audios.Length=0";
                msg = string.Format(msg, name, target.name);
                throw new System.Exception(msg);
            }

            // Stopping first cuts off whatever this source is playing before the new clip starts.
            if (target.isPlaying)
                target.Stop();
            if (isOneShot)
            {
                // PlayOneShot leaves the source's clip, volume and pitch as they are; only a
                // volume scale is drawn, and pitch is not applied.
                target.PlayOneShot(
                audios[index],
                Random.Range(volume.x, volume.y));
            }
            else
            {
                target.clip = audios[index];
                target.volume = Random.Range(volume.x, volume.y);
                target.pitch = Random.Range(pictch.x, pictch.y);
                target.Play();
            }
           
        }
    }
}
