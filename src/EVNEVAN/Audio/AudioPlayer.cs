/*
 * Plays named sound assets through the AudioSource of whichever AudioPlayer in the scene holds
 * them. Both PlaySound overloads search every loaded AudioPlayer and its sounds array in order.
 * They play only the first item whose asset name matches, either at a given clip index or at a
 * random clip that the item picks. On a player flagged to play at start, Start plays the first
 * non-one-shot item found across all players, which need not be one of its own.
 */
using UnityEngine;

namespace EVNEVAN.Audio
{
    [RequireComponent(typeof(AudioSource))]
    public class AudioPlayer : MonoBehaviour
    {
        /*音樂播放器*/
        public CustomAsset.AudioItem[] sounds;
        public bool isPlayWhenStart = false;//是否播放初始音樂

        /// <summary>
        /// Nothing plays if no player holds the name; when several do, the one met first in
        /// FindObjectsOfType order wins.
        /// </summary>
        static public void PlaySound(string assetname,int index)
        {
            AudioPlayer[] audioPlayers = GameObject.FindObjectsOfType<AudioPlayer>(); //所有AudioPlayer物件
            for (int i = 0; i < audioPlayers.Length; i++)
            {
                AudioPlayer player = audioPlayers[i];
                for (int j = 0; j < player.sounds.Length; j++)
                {
                    CustomAsset.AudioItem item_audio = player.sounds[j];
                    if (item_audio.name == assetname)
                    {
                        // The index goes straight to AudioItem.Play, which uses it on its clip
                        // array without a range check.
                        item_audio.Play(player.GetComponent<AudioSource>(), index);
                        return;
                    }
                }
            }
        }
        static public void PlaySound(string assetname)
        {
            AudioPlayer[] audioPlayers = GameObject.FindObjectsOfType<AudioPlayer>(); //所有AudioPlayer物件
            for (int i = 0; i < audioPlayers.Length; i++)
            {
                AudioPlayer player = audioPlayers[i];
                for (int j = 0; j < player.sounds.Length; j++)
                {
                    CustomAsset.AudioItem item_audio = player.sounds[j];
                    if (item_audio.name == assetname)
                    {
                        item_audio.Play(player.GetComponent<AudioSource>());
                        return;
                    }
                }
            }
        }

        // Use this for initialization
        void Start()
        {
            if (isPlayWhenStart)
            {
                AudioPlayer[] audioPlayers = GameObject.FindObjectsOfType<AudioPlayer>(); //所有AudioPlayer物件
                for (int i = 0; i < audioPlayers.Length; i++)
                {
                    AudioPlayer player = audioPlayers[i];
                    for (int j = 0; j < player.sounds.Length; j++)
                    {
                        CustomAsset.AudioItem item_audio = player.sounds[j];
                        // Only items that assign the source's clip qualify, and the return stops
                        // after the first one, so a single track starts.
                        if (!item_audio.isOneShot)
                        {
                            item_audio.Play(player.GetComponent<AudioSource>());
                            return;
                        }
                    }
                }
            }
        }
    }
}
